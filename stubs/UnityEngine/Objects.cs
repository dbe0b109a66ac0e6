// Part of the Unity engine stand-in: stands in for UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, ScriptableObject, Transform and RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns. A destroyed object compares equal to null and is false.
    /// </summary>
    public class Object
    {
        private static int lastInstanceId;
        private int instanceId;
        private string objectName = string.Empty;
        internal bool destroyed;

        public Object()
        {
            instanceId = ++lastInstanceId;
        }

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return objectName;
        }

        internal virtual void SetName(string value)
        {
            objectName = value ?? string.Empty;
        }

        public int GetInstanceID()
        {
            return instanceId;
        }

        internal static bool IsAlive(Object target)
        {
            return !ReferenceEquals(target, null) && !target.destroyed;
        }

        public static implicit operator bool(Object target)
        {
            return IsAlive(target);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aAlive = IsAlive(a);
            bool bAlive = IsAlive(b);
            if (!aAlive || !bAlive)
            {
                return aAlive == bAlive;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            Object target = other as Object;
            if (other != null && ReferenceEquals(target, null))
            {
                return false;
            }
            return this == target;
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        /// <summary>A copy with a new identity, for objects that are neither scene objects nor assets with fields.</summary>
        internal Object CloneRaw()
        {
            Object copy = (Object)MemberwiseClone();
            copy.instanceId = ++lastInstanceId;
            copy.destroyed = false;
            return copy;
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Instantiate(original, null);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Instantiate(original, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // The rotation argument is ignored in this stub and the copy gets only the position,
            // whereas Unity applies both the position and the rotation to the new object.
            return (T)Cloner.Instantiate(original, position);
        }

        /// <summary>Destroys the object at the end of the current frame.</summary>
        public static void Destroy(Object obj)
        {
            EngineHost.QueueDestroy(obj);
        }

        /// <summary>Keeps the object's root GameObject when another scene is loaded.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject;
            if (ReferenceEquals(gameObject, null) && target is Component)
            {
                gameObject = ((Component)target).gameObject;
            }
            if (!IsAlive(gameObject))
            {
                return;
            }
            gameObject.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : class
        {
            return FindObjectOfType(typeof(T)) as T;
        }

        /// <summary>The first active scene object (GameObject or component) of the type, in creation order.</summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject gameObject in EngineHost.AllObjects())
            {
                if (gameObject.destroyed || gameObject.IsPrefabPart || !gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(gameObject))
                {
                    return gameObject;
                }
                foreach (Component component in gameObject.components)
                {
                    if (!component.destroyed && type.IsInstanceOfType(component))
                    {
                        return component;
                    }
                }
            }
            return null;
        }
    }

    /// <summary>
    /// A scene object: a list of components, the first always its RectTransform.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly int creationIndex;
        internal bool pending;
        internal bool isPrefabRoot;
        internal bool dontDestroyOnLoad;
        private readonly RectTransform rectTransform;
        private bool active = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool prefabRoot)
        {
            this.name = name;
            isPrefabRoot = prefabRoot;
            creationIndex = EngineHost.Register(this);
            // Every GameObject here gets a RectTransform as its transform, unlike Unity, where an
            // ordinary GameObject gets a plain Transform and only UI objects carry a
            // RectTransform.
            rectTransform = new RectTransform();
            Attach(rectTransform);
        }

        public Transform transform
        {
            get { return rectTransform; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform current = rectTransform; !ReferenceEquals(current, null); current = current.parent)
                {
                    if (!current.gameObject.active)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>True when the object sits under a prefab root (or is one): such objects never run.</summary>
        internal bool IsPrefabPart
        {
            get { return transform.root.gameObject.isPrefabRoot; }
        }

        /// <summary>True when the object's components get messages: alive, built, not a prefab, active.</summary>
        internal bool IsRunning
        {
            get { return !destroyed && !pending && activeInHierarchy && !IsPrefabPart; }
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            EngineHost.SyncTree(this);
        }

        internal void SetActiveFlag(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == null)
            {
                throw new ArgumentNullException("componentType");
            }
            if (!typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type " + componentType.FullName);
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                return transform;
            }
            foreach (RequireComponent requirement in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type required in new[] { requirement.m_Type0, requirement.m_Type1, requirement.m_Type2 })
                {
                    if (required != null && GetComponent(required) == null)
                    {
                        AddComponent(required);
                    }
                }
            }
            Component component = Cloner.CreateComponent(componentType);
            if (component == null)
            {
                return null;
            }
            Attach(component);
            return component;
        }

        /// <summary>Adds a made component; it wakes at once unless its object is still being built.</summary>
        internal void Attach(Component component)
        {
            component.owner = this;
            components.Add(component);
            if (pending || EngineHost.Deferring)
            {
                component.pending = true;
                EngineHost.AddDeferred(this);
            }
            else
            {
                EngineHost.Sync(component);
            }
        }

        public T GetComponent<T>()
        {
            return GetComponent(typeof(T)) is T found ? found : default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in components)
            {
                if (!component.destroyed && type.IsInstanceOfType(component))
                {
                    return component;
                }
            }
            return null;
        }

        /// <summary>Looks on this object first, then on each parent up to the root.</summary>
        public T GetComponentInParent<T>()
        {
            for (Transform current = transform; !ReferenceEquals(current, null); current = current.parent)
            {
                Component found = current.gameObject.GetComponent(typeof(T));
                if (found != null)
                {
                    return found is T typed ? typed : default(T);
                }
            }
            return default(T);
        }

        /// <summary>Calls the named method (any visibility, no parameters) on every script of the object.</summary>
        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (Component component in components.ToArray())
            {
                MonoBehaviour script = component as MonoBehaviour;
                if (script == null || script.destroyed)
                {
                    continue;
                }
                if (EngineHost.SendMessage(script, methodName, null))
                {
                    received = true;
                }
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }
    }

    /// <summary>
    /// A part of a GameObject.
    /// </summary>
    public class Component : Object
    {
        internal GameObject owner;
        internal bool pending;
        internal bool awoken;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        internal override string GetName()
        {
            return ReferenceEquals(owner, null) ? base.GetName() : owner.name;
        }

        internal override void SetName(string value)
        {
            if (ReferenceEquals(owner, null))
            {
                base.SetName(value);
            }
            else
            {
                owner.name = value;
            }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return owner.GetComponent(type);
        }

        public T GetComponentInParent<T>()
        {
            return owner.GetComponentInParent<T>();
        }

        /// <summary>Copies the engine-held state of a component of the same type (used by Instantiate).</summary>
        internal virtual void CopyStateFrom(Component source, Func<Object, Object> remap)
        {
        }
    }

    /// <summary>
    /// A component that can be switched on and off.
    /// </summary>
    public class Behaviour : Component
    {
        private bool enabledFlag = true;

        /// <summary>True between the OnEnable and the OnDisable the engine sent.</summary>
        internal bool enabledState;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value)
                {
                    return;
                }
                enabledFlag = value;
                EngineHost.Sync(this);
            }
        }

        public bool isActiveAndEnabled
        {
            get
            {
                if (this is MonoBehaviour)
                {
                    return enabledState && !destroyed;
                }
                return enabledFlag && !destroyed && !ReferenceEquals(owner, null) && owner.IsRunning;
            }
        }

        internal override void CopyStateFrom(Component source, Func<Object, Object> remap)
        {
            enabledFlag = ((Behaviour)source).enabledFlag;
        }
    }

    /// <summary>
    /// The base of game scripts: gets messages by name and runs coroutines.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineHost.StartCoroutine(this, routine, true);
        }

        public void StopAllCoroutines()
        {
            EngineHost.StopCoroutines(this);
        }
    }

    /// <summary>
    /// A data asset. Not part of any scene; gets no messages here.
    /// </summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("Instance of " + (type == null ? "null" : type.FullName) + " couldn't be created.");
                return null;
            }
            // The instance is only constructed; unlike Unity, which calls Awake and OnEnable on a
            // new ScriptableObject, this stub sends it no messages.
            return (ScriptableObject)Activator.CreateInstance(type, true);
        }
    }

    /// <summary>
    /// Position and hierarchy. The world position is the sum of the local positions up the parents.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        private Vector3 local;

        internal Transform()
        {
        }

        public Vector3 localPosition
        {
            get { return local; }
            set { local = value; }
        }

        public Vector3 position
        {
            get
            {
                // Only the parents' local positions are added, so parent rotation and scale have
                // no effect, unlike Unity, where the world position passes through each parent's
                // rotation and scale; with parents at (1,0,0) and (2,0,0) and a local (0,1,0) this
                // gives (3,1,0).
                Vector3 result = local;
                for (Transform current = parentTransform; !ReferenceEquals(current, null); current = current.parentTransform)
                {
                    result += current.local;
                }
                return result;
            }
            set
            {
                // Setting works the same way in reverse, subtracting the parents' summed position
                // without undoing any rotation or scale, as Unity would.
                local = ReferenceEquals(parentTransform, null) ? value : value - parentTransform.position;
            }
        }

        public Transform parent
        {
            get { return parentTransform; }
            // Assigning parent keeps the local position, as SetParent below does, while in Unity
            // assigning parent keeps the world position.
            set { SetParent(value); }
        }

        internal Transform root
        {
            get
            {
                Transform current = this;
                while (!ReferenceEquals(current.parentTransform, null))
                {
                    current = current.parentTransform;
                }
                return current;
            }
        }

        /// <summary>Moves this object under another (or to the root with null); the local position is kept.</summary>
        public void SetParent(Transform newParent)
        {
            if (ReferenceEquals(newParent, parentTransform))
            {
                return;
            }
            for (Transform current = newParent; !ReferenceEquals(current, null); current = current.parentTransform)
            {
                if (ReferenceEquals(current, this))
                {
                    Debug.LogError("Cannot make '" + name + "' a child of itself or of its own child.");
                    return;
                }
            }
            if (!ReferenceEquals(parentTransform, null))
            {
                parentTransform.children.Remove(this);
            }
            // The local position is left as it was, so the world position jumps by the new
            // parents' offset; Unity's SetParent with one argument keeps the world position
            // instead and changes the local one.
            parentTransform = newParent;
            if (!ReferenceEquals(newParent, null))
            {
                newParent.children.Add(this);
            }
            EngineHost.SyncTree(gameObject);
        }

        internal void Detach()
        {
            if (!ReferenceEquals(parentTransform, null))
            {
                parentTransform.children.Remove(this);
                parentTransform = null;
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count)
            {
                throw new ArgumentOutOfRangeException("index", "Transform child out of bounds");
            }
            return children[index];
        }
    }

    /// <summary>
    /// A transform with a size; its rect is centred on its position.
    /// </summary>
    public sealed class RectTransform : Transform
    {
        internal RectTransform()
        {
        }

        public Vector2 sizeDelta { get; set; }

        public Rect rect
        {
            // Unity works the rect out from the pivot and anchors; this stub has neither, so a
            // sizeDelta of (100, 40) always gives x -50, y -20, width 100, height 40, which Unity
            // gives only with a centred pivot and anchors that meet at one point.
            get { return new Rect(-sizeDelta.x * 0.5f, -sizeDelta.y * 0.5f, sizeDelta.x, sizeDelta.y); }
        }
    }
}
