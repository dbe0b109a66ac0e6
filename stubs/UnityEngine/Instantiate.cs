// Part of the Unity engine stand-in: stands in for Object.Instantiate's copying - a new hierarchy, new
// components, and the serialized fields copied the way Unity's serializer copies them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const int MaxDepth = 10;

        private static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static Object Instantiate(Object original, Vector3? position)
        {
            if (!Object.IsAlive(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            if (original is GameObject)
            {
                return CloneHierarchy((GameObject)original, position, null);
            }
            if (original is Component)
            {
                Component component = (Component)original;
                return CloneHierarchy(component.gameObject, position, component);
            }
            if (original is ScriptableObject)
            {
                ScriptableObject copy = ScriptableObject.CreateInstance(original.GetType());
                // The copy keeps the original's name unchanged, while Unity appends "(Clone)" to
                // the name of an instantiated object.
                copy.name = original.name;
                CopyFields(original, copy, new Dictionary<Object, Object>(ObjectComparer.Instance), 0);
                return copy;
            }
            return original.CloneRaw();
        }

        internal static Component CreateComponent(Type type)
        {
            try
            {
                return (Component)Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        /// <summary>
        /// Copies a GameObject and its children; the copy wakes when done (or when the enclosing Build ends).
        /// Returns the copy's root, or the copy of the given component.
        /// </summary>
        private static Object CloneHierarchy(GameObject original, Vector3? position, Component wanted)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ObjectComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root;
            EngineHost.BeginDeferred();
            try
            {
                root = CloneObject(original, null, map, pairs);
                if (position.HasValue)
                {
                    root.transform.localPosition = position.Value;
                }
                Func<Object, Object> remap = x => Remap(x, map);
                foreach (KeyValuePair<Component, Component> pair in pairs)
                {
                    pair.Value.CopyStateFrom(pair.Key, remap);
                    CopyFields(pair.Key, pair.Value, map, 0);
                }
            }
            finally
            {
                EngineHost.EndDeferred();
            }
            if (wanted == null)
            {
                return root;
            }
            Object copy;
            return map.TryGetValue(wanted, out copy) ? copy : null;
        }

        private static GameObject CloneObject(GameObject original, Transform parent, Dictionary<Object, Object> map,
            List<KeyValuePair<Component, Component>> pairs)
        {
            // Every object keeps its exact name here, while Unity adds "(Clone)" to the name of
            // the root of an instantiated hierarchy.
            GameObject copy = new GameObject(original.name);
            copy.SetActiveFlag(original.activeSelf);
            RectTransform sourceTransform = (RectTransform)original.transform;
            RectTransform copyTransform = (RectTransform)copy.transform;
            // Only the local position and size delta reach the copy, while Unity copies the whole
            // transform, including rotation and scale.
            copyTransform.localPosition = sourceTransform.localPosition;
            copyTransform.sizeDelta = sourceTransform.sizeDelta;
            map[original] = copy;
            map[sourceTransform] = copyTransform;
            if (!ReferenceEquals(parent, null))
            {
                copyTransform.SetParent(parent);
            }
            foreach (Component component in original.components.ToArray())
            {
                if (component is Transform || component.destroyed)
                {
                    continue;
                }
                Component made = CreateComponent(component.GetType());
                if (made == null)
                {
                    continue;
                }
                copy.Attach(made);
                map[component] = made;
                pairs.Add(new KeyValuePair<Component, Component>(component, made));
            }
            foreach (Transform child in sourceTransform.children.ToArray())
            {
                CloneObject(child.gameObject, copyTransform, map, pairs);
            }
            return copy;
        }

        private static Object Remap(Object target, Dictionary<Object, Object> map)
        {
            Object copy;
            if (!ReferenceEquals(target, null) && map.TryGetValue(target, out copy))
            {
                return copy;
            }
            return target;
        }

        /// <summary>Copies the serialized fields of a script, asset or [Serializable] object, base classes included.</summary>
        private static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo field in SerializedFields(source.GetType()))
            {
                field.SetValue(target, CopyValue(field.GetValue(source), map, depth));
            }
        }

        /// <summary>
        /// Public or [SerializeField] instance fields, not [NonSerialized], readonly, const or delegates,
        /// of a type Unity can serialize; the engine's own classes are left to CopyStateFrom.
        /// </summary>
        private static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] result;
            if (fieldCache.TryGetValue(type, out result))
            {
                return result;
            }
            List<FieldInfo> fields = new List<FieldInfo>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                                       BindingFlags.DeclaredOnly;
            for (Type current = type; current != null && current != typeof(object); current = current.BaseType)
            {
                if (typeof(Object).IsAssignableFrom(current) && current.Assembly == typeof(Object).Assembly)
                {
                    break;
                }
                foreach (FieldInfo field in current.GetFields(flags))
                {
                    if (field.IsInitOnly || field.IsLiteral || field.IsNotSerialized)
                    {
                        continue;
                    }
                    if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), false))
                    {
                        continue;
                    }
                    if (!IsSerializableType(field.FieldType, true))
                    {
                        continue;
                    }
                    fields.Add(field);
                }
            }
            result = fields.ToArray();
            fieldCache.Add(type, result);
            return result;
        }

        private static bool IsSerializableType(Type type, bool allowCollection)
        {
            if (typeof(Delegate).IsAssignableFrom(type))
            {
                return false;
            }
            // Every value type passes here, including custom structs without [Serializable], while
            // Unity serializes a custom struct only when it is marked [Serializable].
            if (typeof(Object).IsAssignableFrom(type) || type.IsPrimitive || type.IsEnum || type == typeof(string) ||
                type.IsValueType)
            {
                return true;
            }
            if (type.IsArray)
            {
                return allowCollection && type.GetArrayRank() == 1 && IsSerializableType(type.GetElementType(), false);
            }
            if (IsList(type))
            {
                return allowCollection && IsSerializableType(type.GetGenericArguments()[0], false);
            }
            return IsPlainSerializable(type);
        }

        private static bool IsPlainSerializable(Type type)
        {
            if (!type.IsClass || type.IsAbstract || !type.IsDefined(typeof(SerializableAttribute), false))
            {
                return false;
            }
            string space = type.Namespace ?? string.Empty;
            return space != "System" && !space.StartsWith("System.", StringComparison.Ordinal);
        }

        private static bool IsList(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
        }

        /// <summary>
        /// Engine objects inside the copied hierarchy become their copies, others stay; values and structs
        /// are kept; arrays, lists and [Serializable] classes are copied anew.
        /// </summary>
        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            // A null field stays null in the copy, while Unity's serializer gives a null field of
            // a [Serializable] class a new default instance.
            if (value == null)
            {
                return null;
            }
            Object engineObject = value as Object;
            if (!ReferenceEquals(engineObject, null))
            {
                return Remap(engineObject, map);
            }
            Type type = value.GetType();
            if (type.IsValueType || value is string)
            {
                return value;
            }
            if (depth >= MaxDepth)
            {
                return null;
            }
            if (type.IsArray)
            {
                Array source = (Array)value;
                Array copy = Array.CreateInstance(type.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    copy.SetValue(CopyValue(source.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            if (IsList(type))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    copy.Add(CopyValue(item, map, depth + 1));
                }
                return copy;
            }
            if (IsPlainSerializable(type))
            {
                object copy = CreatePlain(type);
                CopyFields(value, copy, map, depth + 1);
                return copy;
            }
            return value;
        }

        private static object CreatePlain(Type type)
        {
            ConstructorInfo constructor = type.GetConstructor(
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return constructor != null ? constructor.Invoke(null) : FormatterServices.GetUninitializedObject(type);
        }

        internal sealed class ObjectComparer : IEqualityComparer<Object>
        {
            public static readonly ObjectComparer Instance = new ObjectComparer();

            public bool Equals(Object x, Object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(Object obj)
            {
                return RuntimeHelpers.GetHashCode(obj);
            }
        }
    }
}
