// Part of the Unity engine stand-in: stands in for the engine's player loop - object registry, messages,
// scene building and loading, frames, coroutines and deferred destruction - driven by the host program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// What the host program calls to build scenes, run frames and feed the device.
    /// </summary>
    public static class EngineHost
    {
        /// <summary>
        /// Each Step advances the clock by this fixed amount, unless the host sets deltaTime: 0.05
        /// gives 20 Steps per second of game time. Unity instead sets Time.deltaTime to the
        /// measured length of the previous frame.
        /// </summary>
        internal const float DefaultDeltaTime = 0.05f;
        private const float ScenePreparedProgress = 0.9f;
        /// <summary>
        /// A queued scene load climbs by this much per Step and stops at 0.9. The first Step takes
        /// it from 0 to 0.45 and the second to 0.9. The third activates it if allowSceneActivation
        /// is true. In Unity, progress follows the real loading work instead.
        /// </summary>
        private const float SceneProgressPerFrame = 0.45f;

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        private static readonly List<AsyncOperation> sceneOperations = new List<AsyncOperation>();
        private static readonly List<AnimationEvent> animationEvents = new List<AnimationEvent>();
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messageCache =
            new Dictionary<Type, Dictionary<string, MethodInfo>>();
        private static List<GameObject> deferred = new List<GameObject>();
        private static HashSet<GameObject> deferredSet = new HashSet<GameObject>(Cloner.ObjectComparer.Instance);
        private static int deferDepth;
        private static int creationCounter;

        /// <summary>The number of the frame being run, or of the last one run between frames.</summary>
        internal static int frame;

        /// <summary>Time.time, kept in double so waits add up without drift.</summary>
        internal static double clock;

        static EngineHost()
        {
            deltaTime = DefaultDeltaTime;
        }

        /// <summary>Seconds per frame for Step; Time.deltaTime takes this value each frame.</summary>
        public static float deltaTime { get; set; }

        /// <summary>Set by Application.Quit: the host stops after the frame.</summary>
        public static bool quitRequested { get; internal set; }

        /// <summary>Non-prefab, not destroyed GameObjects (active or not) in creation order.</summary>
        public static IEnumerable<GameObject> liveObjects
        {
            get { return objects.Where(x => !x.destroyed && !x.IsPrefabPart).ToArray(); }
        }

        internal static bool Deferring
        {
            get { return deferDepth > 0; }
        }

        #region Building

        /// <summary>
        /// Runs build with Awake/OnEnable held back; afterwards every object made inside (not under a
        /// prefab root, active) is woken in creation order, component order within each.
        /// </summary>
        public static void Build(Action build)
        {
            BeginDeferred();
            try
            {
                // Unity calls Awake for an active object as Instantiate or AddComponent creates
                // it. Here, anything created inside build waits until the outermost Build ends, so
                // its scripts can already see objects created later in the same build.
                build();
            }
            finally
            {
                EndDeferred();
            }
        }

        /// <summary>Makes a prefab root: it and everything put under it never runs.</summary>
        public static GameObject CreatePrefab(string name)
        {
            return new GameObject(name, true);
        }

        internal static void BeginDeferred()
        {
            deferDepth++;
        }

        internal static void EndDeferred()
        {
            deferDepth--;
            if (deferDepth > 0)
            {
                return;
            }
            List<GameObject> built = deferred;
            deferred = new List<GameObject>();
            deferredSet.Clear();
            foreach (GameObject gameObject in built)
            {
                gameObject.pending = false;
                foreach (Component component in gameObject.components)
                {
                    component.pending = false;
                }
            }
            built.Sort((a, b) => a.creationIndex.CompareTo(b.creationIndex));
            foreach (GameObject gameObject in built)
            {
                foreach (Component component in gameObject.components.ToArray())
                {
                    Sync(component);
                }
            }
        }

        internal static void AddDeferred(GameObject gameObject)
        {
            if (deferredSet.Add(gameObject))
            {
                deferred.Add(gameObject);
            }
        }

        internal static int Register(GameObject gameObject)
        {
            objects.Add(gameObject);
            if (Deferring)
            {
                gameObject.pending = true;
                AddDeferred(gameObject);
            }
            return ++creationCounter;
        }

        internal static GameObject[] AllObjects()
        {
            return objects.ToArray();
        }

        #endregion

        #region Messages

        /// <summary>
        /// Brings a component in line with its object: Awake and OnEnable once it runs, OnDisable when
        /// it stops (or is switched off), coroutines stopped when its object goes inactive.
        /// </summary>
        internal static void Sync(Component component)
        {
            GameObject gameObject = component.owner;
            if (component.pending || component.destroyed || ReferenceEquals(gameObject, null) || gameObject.pending)
            {
                return;
            }
            Behaviour behaviour = component as Behaviour;
            if (gameObject.IsRunning)
            {
                if (!component.awoken)
                {
                    component.awoken = true;
                    Message(component, "Awake");
                    if (component.destroyed || !gameObject.IsRunning)
                    {
                        return;
                    }
                }
                if (behaviour == null)
                {
                    return;
                }
                if (behaviour.enabled && !behaviour.enabledState)
                {
                    behaviour.enabledState = true;
                    Message(component, "OnEnable");
                }
                else if (!behaviour.enabled && behaviour.enabledState)
                {
                    behaviour.enabledState = false;
                    Message(component, "OnDisable");
                }
            }
            else
            {
                if (behaviour != null && behaviour.enabledState)
                {
                    behaviour.enabledState = false;
                    Message(component, "OnDisable");
                }
                if (component is MonoBehaviour && !gameObject.activeInHierarchy)
                {
                    StopCoroutines((MonoBehaviour)component);
                }
            }
        }

        /// <summary>Sync for an object and everything under it, parents first.</summary>
        internal static void SyncTree(GameObject gameObject)
        {
            if (gameObject.pending || gameObject.destroyed)
            {
                return;
            }
            foreach (Component component in gameObject.components.ToArray())
            {
                Sync(component);
            }
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                SyncTree(child.gameObject);
            }
        }

        /// <summary>Calls a message method if the script has one; returns whether it had.</summary>
        internal static bool SendMessage(Component target, string methodName, object[] arguments)
        {
            MethodInfo method = FindMessage(target.GetType(), methodName, arguments == null ? 0 : arguments.Length);
            if (method == null)
            {
                return false;
            }
            Invoke(target, method, arguments);
            return true;
        }

        private static object Message(Component target, string methodName)
        {
            MethodInfo method = FindMessage(target.GetType(), methodName, 0);
            return method == null ? null : Invoke(target, method, null);
        }

        /// <summary>
        /// Finds a message method the way Unity does: by name and parameter count, any visibility,
        /// from the most derived class up; the first found wins. Only scripts have messages.
        /// </summary>
        internal static MethodInfo FindMessage(Type type, string methodName, int parameterCount)
        {
            if (!typeof(MonoBehaviour).IsAssignableFrom(type))
            {
                return null;
            }
            Dictionary<string, MethodInfo> methods;
            if (!messageCache.TryGetValue(type, out methods))
            {
                methods = new Dictionary<string, MethodInfo>();
                messageCache.Add(type, methods);
            }
            string key = methodName + "/" + parameterCount;
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
            {
                return found;
            }
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                                       BindingFlags.DeclaredOnly;
            for (Type current = type; found == null && current != null && current != typeof(MonoBehaviour);
                 current = current.BaseType)
            {
                found = current.GetMethods(flags).FirstOrDefault(x => x.Name == methodName &&
                    !x.IsGenericMethodDefinition && x.GetParameters().Length == parameterCount);
            }
            methods.Add(key, found);
            return found;
        }

        private static object Invoke(object target, MethodInfo method, object[] arguments)
        {
            try
            {
                return method.Invoke(target, arguments);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        /// <summary>Sends a message to the scripts of every running object, in creation order.</summary>
        private static void Broadcast(string methodName, object[] arguments, bool enabledOnly)
        {
            // Scripts get each message in object creation order, then in component order within
            // each object. Unity guarantees no such order between scripts unless script execution
            // order is configured.
            foreach (GameObject gameObject in AllObjects())
            {
                foreach (Component component in gameObject.components.ToArray())
                {
                    MonoBehaviour script = component as MonoBehaviour;
                    if (script == null || script.destroyed || !script.awoken || !gameObject.IsRunning)
                    {
                        continue;
                    }
                    if (enabledOnly && (!script.enabledState || !script.started))
                    {
                        continue;
                    }
                    MethodInfo method = FindMessage(script.GetType(), methodName,
                        arguments == null ? 0 : arguments.Length);
                    if (method != null)
                    {
                        Invoke(script, method, arguments);
                    }
                }
            }
        }

        private static void RunStarts()
        {
            foreach (GameObject gameObject in AllObjects())
            {
                foreach (Component component in gameObject.components.ToArray())
                {
                    MonoBehaviour script = component as MonoBehaviour;
                    if (script == null || script.started || script.destroyed || !script.enabledState ||
                        !gameObject.IsRunning)
                    {
                        continue;
                    }
                    script.started = true;
                    IEnumerator routine = Message(script, "Start") as IEnumerator;
                    if (routine != null && gameObject.IsRunning)
                    {
                        StartCoroutine(script, routine, true);
                    }
                }
            }
        }

        #endregion

        #region Frames

        /// <summary>
        /// Runs one frame: time, scene activation, Starts, FixedUpdate, Update, coroutines, animation
        /// events, destroys; then the one-frame input is cleared.
        /// </summary>
        public static void Step()
        {
            frame++;
            Time.deltaTime = deltaTime;
            clock += deltaTime;
            ProcessSceneOperations();
            RunStarts();
            // FixedUpdate runs exactly once per Step, before Update and with the same deltaTime.
            // Unity runs it zero or more times per frame on its own fixed timestep.
            Broadcast("FixedUpdate", null, true);
            Broadcast("Update", null, true);
            RunCoroutines();
            DeliverAnimationEvents();
            ProcessDestroys();
            Input.EndFrame();
        }

        /// <summary>Sends OnApplicationQuit to every running script, then saves PlayerPrefs.</summary>
        public static void Quit()
        {
            Broadcast("OnApplicationQuit", null, false);
            PlayerPrefs.Save();
        }

        /// <summary>Sends OnApplicationPause(paused) to every running script.</summary>
        public static void ApplicationPause(bool paused)
        {
            Broadcast("OnApplicationPause", new object[] { paused }, false);
        }

        /// <summary>
        /// Forgets every object, scene, coroutine, the time, the input and PlayerPrefs held in memory
        /// (the PlayerPrefs file stays and is read again on the next use).
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject gameObject in objects)
            {
                gameObject.destroyed = true;
                foreach (Component component in gameObject.components)
                {
                    component.destroyed = true;
                }
            }
            objects.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            scenes.Clear();
            sceneOperations.Clear();
            animationEvents.Clear();
            deferred = new List<GameObject>();
            deferredSet.Clear();
            deferDepth = 0;
            frame = 0;
            clock = 0;
            deltaTime = DefaultDeltaTime;
            Time.deltaTime = DefaultDeltaTime;
            quitRequested = false;
            Input.Clear();
            PlayerPrefs.Forget();
            Resources.Forget();
            EventSystem.Forget();
            SceneManager.Forget();
        }

        #endregion

        #region Destroying

        internal static void QueueDestroy(Object target)
        {
            if (!Object.IsAlive(target))
            {
                return;
            }
            destroyQueue.Add(target);
        }

        private static void ProcessDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object target in batch)
                {
                    DestroyNow(target);
                }
            }
        }

        private static void DestroyNow(Object target)
        {
            if (target.destroyed)
            {
                return;
            }
            if (target is GameObject)
            {
                DestroyGameObject((GameObject)target);
            }
            else if (target is Component)
            {
                DestroyComponent((Component)target);
            }
            else
            {
                target.destroyed = true;
            }
        }

        /// <summary>OnDisable on the whole hierarchy, then OnDestroy on what was awake; then it is gone.</summary>
        private static void DestroyGameObject(GameObject root)
        {
            List<GameObject> hierarchy = new List<GameObject>();
            CollectHierarchy(root, hierarchy);
            foreach (GameObject gameObject in hierarchy)
            {
                foreach (Component component in gameObject.components.ToArray())
                {
                    Behaviour behaviour = component as Behaviour;
                    if (behaviour != null && behaviour.enabledState)
                    {
                        behaviour.enabledState = false;
                        Message(component, "OnDisable");
                    }
                }
            }
            foreach (GameObject gameObject in hierarchy)
            {
                foreach (Component component in gameObject.components.ToArray())
                {
                    if (component.awoken && !component.destroyed)
                    {
                        Message(component, "OnDestroy");
                    }
                }
            }
            foreach (GameObject gameObject in hierarchy)
            {
                foreach (Component component in gameObject.components)
                {
                    component.destroyed = true;
                    if (component is MonoBehaviour)
                    {
                        StopCoroutines((MonoBehaviour)component);
                    }
                }
                gameObject.destroyed = true;
                objects.Remove(gameObject);
            }
            root.transform.Detach();
        }

        private static void CollectHierarchy(GameObject gameObject, List<GameObject> result)
        {
            result.Add(gameObject);
            foreach (Transform child in gameObject.transform.children)
            {
                CollectHierarchy(child.gameObject, result);
            }
        }

        private static void DestroyComponent(Component component)
        {
            if (component is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + component.name +
                               "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
                return;
            }
            Behaviour behaviour = component as Behaviour;
            if (behaviour != null && behaviour.enabledState)
            {
                behaviour.enabledState = false;
                Message(component, "OnDisable");
            }
            if (component.awoken)
            {
                Message(component, "OnDestroy");
            }
            if (component is MonoBehaviour)
            {
                StopCoroutines((MonoBehaviour)component);
            }
            component.destroyed = true;
            if (!ReferenceEquals(component.owner, null))
            {
                component.owner.components.Remove(component);
            }
        }

        #endregion

        #region Coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, bool checkActive)
        {
            if (routine == null)
            {
                throw new ArgumentNullException("routine");
            }
            if (checkActive && (!Object.IsAlive(owner) || !owner.gameObject.activeInHierarchy))
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name +
                               "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(owner, routine);
            coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine coroutine in coroutines)
            {
                if (ReferenceEquals(coroutine.owner, owner))
                {
                    coroutine.done = true;
                }
            }
        }

        /// <summary>Runs a coroutine up to its next wait.</summary>
        private static void Advance(Coroutine coroutine)
        {
            coroutine.lastFrame = frame;
            while (!coroutine.done)
            {
                bool more;
                try
                {
                    more = coroutine.routine.MoveNext();
                }
                catch (Exception e)
                {
                    coroutine.done = true;
                    Debug.LogException(e);
                    return;
                }
                if (!more)
                {
                    coroutine.done = true;
                    ResumeWaiters(coroutine);
                }
                if (coroutine.done)
                {
                    return;
                }
                object yielded = coroutine.routine.Current;
                coroutine.waitSeconds = null;
                coroutine.waitRoutine = null;
                coroutine.waitOperation = null;
                if (yielded is WaitForSeconds)
                {
                    coroutine.waitSeconds = clock + ((WaitForSeconds)yielded).seconds;
                    return;
                }
                Coroutine child = yielded as Coroutine;
                if (yielded is IEnumerator)
                {
                    child = StartCoroutine(coroutine.owner, (IEnumerator)yielded, false);
                }
                if (child != null)
                {
                    if (child.done)
                    {
                        continue;
                    }
                    coroutine.waitRoutine = child;
                    return;
                }
                AsyncOperation operation = yielded as AsyncOperation;
                if (operation != null)
                {
                    if (operation.isDone)
                    {
                        continue;
                    }
                    coroutine.waitOperation = operation;
                }
                return;
            }
        }

        /// <summary>A coroutine that waited for one that just ended goes on in the same frame.</summary>
        private static void ResumeWaiters(Coroutine finished)
        {
            foreach (Coroutine waiter in coroutines.ToArray())
            {
                if (ReferenceEquals(waiter.waitRoutine, finished) && !waiter.done && waiter.lastFrame < frame &&
                    Object.IsAlive(waiter.owner) && waiter.owner.gameObject.IsRunning)
                {
                    Advance(waiter);
                }
            }
        }

        private static bool IsReady(Coroutine coroutine)
        {
            if (coroutine.waitSeconds.HasValue)
            {
                return clock + 1e-6 >= coroutine.waitSeconds.Value;
            }
            if (coroutine.waitRoutine != null)
            {
                return coroutine.waitRoutine.done;
            }
            if (coroutine.waitOperation != null)
            {
                return coroutine.waitOperation.isDone;
            }
            return true;
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.done)
                {
                    continue;
                }
                MonoBehaviour owner = coroutine.owner;
                if (!Object.IsAlive(owner) || !owner.gameObject.activeInHierarchy || owner.gameObject.destroyed)
                {
                    coroutine.done = true;
                    continue;
                }
                if (!owner.gameObject.IsRunning || coroutine.lastFrame >= frame || !IsReady(coroutine))
                {
                    continue;
                }
                Advance(coroutine);
            }
            coroutines.RemoveAll(x => x.done);
        }

        #endregion

        #region Animation events

        internal static void QueueAnimationEvent(Animator animator, string message)
        {
            animationEvents.Add(new AnimationEvent(animator, message, frame));
        }

        /// <summary>Delivers the events raised before this frame, in the order they were raised.</summary>
        private static void DeliverAnimationEvents()
        {
            // Unlike Unity, which fires animation events from clip keyframes during its animation
            // update, events here come from Animator parameter changes and arrive one Step after
            // they were raised. An event queued during frame 5 carries frame 5 and is delivered in
            // Step 6, whose frame is 6. Events queued during this Step's own earlier phases stay
            // queued.
            List<AnimationEvent> due = animationEvents.Where(x => x.frame < frame).ToList();
            animationEvents.RemoveAll(x => x.frame < frame);
            foreach (AnimationEvent animationEvent in due)
            {
                Animator animator = animationEvent.animator;
                if (Object.IsAlive(animator) && animator.isActiveAndEnabled)
                {
                    animator.gameObject.SendMessage(animationEvent.message);
                }
            }
        }

        private struct AnimationEvent
        {
            public readonly Animator animator;
            public readonly string message;
            public readonly int frame;

            public AnimationEvent(Animator animator, string message, int frame)
            {
                this.animator = animator;
                this.message = message;
                this.frame = frame;
            }
        }

        #endregion

        #region Scenes

        /// <summary>Adds a scene to the build list; its index is its place in the order of registration.</summary>
        public static void RegisterScene(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        /// <summary>Loads a registered scene at once, as a single scene.</summary>
        public static void LoadScene(string name)
        {
            int index = SceneIndex(name);
            if (index < 0)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            LoadSceneNow(index);
        }

        internal static int SceneIndex(string name)
        {
            return scenes.FindIndex(x => x.Key == name);
        }

        internal static int SceneCount
        {
            get { return scenes.Count; }
        }

        internal static AsyncOperation QueueSceneLoad(int index)
        {
            AsyncOperation operation = new AsyncOperation(index);
            sceneOperations.Add(operation);
            return operation;
        }

        private static void ProcessSceneOperations()
        {
            foreach (AsyncOperation operation in sceneOperations.ToArray())
            {
                if (operation.progress >= ScenePreparedProgress && operation.allowSceneActivation)
                {
                    sceneOperations.Remove(operation);
                    LoadSceneNow(operation.sceneIndex);
                    operation.progress = 1;
                    operation.isDone = true;
                }
                else if (operation.progress < ScenePreparedProgress)
                {
                    float next = operation.progress + SceneProgressPerFrame;
                    operation.progress = next >= ScenePreparedProgress ? ScenePreparedProgress : next;
                }
            }
        }

        /// <summary>Destroys the old scene's roots (not DontDestroyOnLoad ones), builds the new one, tells sceneLoaded.</summary>
        private static void LoadSceneNow(int index)
        {
            foreach (GameObject gameObject in AllObjects())
            {
                if (!gameObject.destroyed && ReferenceEquals(gameObject.transform.parent, null) &&
                    !gameObject.dontDestroyOnLoad && !gameObject.isPrefabRoot)
                {
                    DestroyGameObject(gameObject);
                }
            }
            KeyValuePair<string, Action> scene = scenes[index];
            Build(scene.Value);
            SceneManager.RaiseSceneLoaded(new Scene(scene.Key, index), LoadSceneMode.Single);
        }

        #endregion

        #region Input

        /// <summary>The key counts as pressed down during the next Step only.</summary>
        public static void KeyDown(KeyCode key)
        {
            Input.keysDown.Add(key);
        }

        /// <summary>The key counts as released during the next Step only.</summary>
        public static void KeyUp(KeyCode key)
        {
            Input.keysUp.Add(key);
        }

        /// <summary>Mouse button 0 down and one touch (Began, finger 0) at the point, for the next Step only.</summary>
        public static void Tap(Vector2 screenPosition)
        {
            Input.Tap(screenPosition);
        }

        #endregion
    }

    /// <summary>
    /// Base of the things a coroutine can wait for.
    /// </summary>
    public class YieldInstruction
    {
    }

    /// <summary>
    /// Waits until Time.time reaches the time of the yield plus the seconds.
    /// </summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// A running coroutine; yielding it waits until it ends.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        internal int lastFrame;
        internal double? waitSeconds;
        internal Coroutine waitRoutine;
        internal AsyncOperation waitOperation;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    /// <summary>
    /// A scene load in progress: progress climbs to 0.9 while the scene is prepared; it is activated
    /// once allowSceneActivation is true, then progress is 1 and isDone true.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal readonly int sceneIndex;

        internal AsyncOperation(int sceneIndex)
        {
            this.sceneIndex = sceneIndex;
            allowSceneActivation = true;
        }

        public float progress { get; internal set; }

        public bool isDone { get; internal set; }

        public bool allowSceneActivation { get; set; }
    }
}
