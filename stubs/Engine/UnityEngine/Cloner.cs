// Part of the Unity engine stand-in: Instantiate. A GameObject hierarchy is copied with fresh
// components whose serialized fields (public or [SerializeField], inherited too) are copied, with
// references into the original hierarchy pointed at the copy; then the clone comes alive (Awake,
// OnEnable). Serialization also tells which fields and types Unity would serialize.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

// Unity's own notion of serialization rests on the [Serializable] / [NonSerialized] flags.
#pragma warning disable SYSLIB0050

namespace UnityEngine
{
    internal static class Serialization
    {
        private static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        // Serialized instance fields of a type and its bases (not UnityEngine.Object's own), base first.
        internal static FieldInfo[] Fields(Type type)
        {
            lock (fieldCache)
            {
                FieldInfo[] cached;
                if (fieldCache.TryGetValue(type, out cached))
                {
                    return cached;
                }
            }
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            List<FieldInfo> list = new List<FieldInfo>();
            foreach (Type t in chain)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool marked = f.IsPublic ? !f.IsNotSerialized : f.IsDefined(typeof(SerializeField), true);
                    if (marked && !f.IsInitOnly && IsSerializable(f.FieldType))
                    {
                        list.Add(f);
                    }
                }
            }
            FieldInfo[] result = list.ToArray();
            lock (fieldCache)
            {
                fieldCache[type] = result;
            }
            return result;
        }

        // What Unity serializes: primitives, enums, strings, UnityEngine.Object references, [Serializable]
        // classes and structs outside the base library, and one-level arrays and List<T> of those.
        internal static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && IsElement(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsElement(t.GetGenericArguments()[0]);
            }
            return IsPlainSerializable(t);
        }

        private static bool IsElement(Type t)
        {
            return !t.IsArray && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) && IsSerializable(t);
        }

        // A [Serializable] class or struct of the game or the engine (not delegates, not generic).
        internal static bool IsPlainSerializable(Type t)
        {
            if (typeof(Events.UnityEventBase).IsAssignableFrom(t))
            {
                return true;
            }
            return (t.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Delegate).IsAssignableFrom(t)
                && !t.IsGenericTypeDefinition && !t.IsInterface && t.Assembly != typeof(object).Assembly;
        }

        // Runs the type's parameterless constructor (any access level); what it throws is not wrapped.
        internal static object Construct(Type t)
        {
            return Activator.CreateInstance(t, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        internal static object NewInstance(Type t)
        {
            try
            {
                return Construct(t);
            }
            catch (MissingMethodException)
            {
                return RuntimeHelpers.GetUninitializedObject(t);
            }
        }
    }

    internal static class Cloner
    {
        /// <summary>
        /// Plain nested objects deeper than this many levels become null in the copy. Unity's
        /// serializer stops at a depth of 10.
        /// </summary>
        private const int MaxDepth = 8;

        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(original, null) || original.destroyed)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject;
            if (source == null && original is Component component)
            {
                source = component.gameObject;
            }
            if (source == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CopyTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map, 0);
                }
            }
            clone.name = source.name + "(Clone)";
            if (parent != null)
            {
                Vector3 world = source.transform.position;
                clone.transform.SetParent(parent, false);
                // Only the world position is kept here, while Unity also keeps the world rotation
                // and scale when reparenting.
                if (worldPositionStays)
                {
                    clone.transform.position = world;
                }
            }
            if (parent == null || parent.gameObject.live)
            {
                foreach (GameObject g in EngineHost.Subtree(clone))
                {
                    g.live = true;
                    EngineHost.RegisterLive(g);
                    foreach (Component c in g.components)
                    {
                        EngineHost.RegisterComponent(c);
                    }
                }
                EngineHost.SyncHierarchy(clone);
            }
            return map[original];
        }

        // New GameObjects (not live yet) with fresh components of the same types, children in order.
        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false);
            copy.placeholder = source.placeholder;
            copy.prefabRoot = source.prefabRoot;
            copy.toggleHandler = source.toggleHandler;
            copy.toggleRow = source.toggleRow;
            copy.SetActiveRaw(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component fresh = (Component)Serialization.Construct(c.GetType());
                fresh.Attach(copy);
                copy.components.Add(fresh);
                map[c] = fresh;
            }
            foreach (Transform child in source.transform.children)
            {
                if (child.gameObject.destroyed)
                {
                    continue;
                }
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.parentInternal = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        private static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in Serialization.Fields(source.GetType()))
            {
                f.SetValue(target, CopyValue(f.GetValue(source), map, depth));
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            // A null array, List or [Serializable] class value stays null in the copy. Unity's
            // serializer gives such fields an empty instance instead.
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            if (value is Object o)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map, depth));
                }
                return copy;
            }
            if (value is Events.UnityEventBase unityEvent)
            {
                return unityEvent.CopyWithListeners();
            }
            if (depth >= MaxDepth)
            {
                return null;
            }
            object instance = Serialization.NewInstance(value.GetType());
            CopyFields(value, instance, map, depth + 1);
            return instance;
        }
    }
}
