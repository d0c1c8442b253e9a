// The game's reflection helpers for plain data objects: a deep copy and a deep field-by-field equality,
// used to snapshot the jacket editor's state and to tell whether it has unsaved changes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Game
{
    /// <summary>
    /// Each public entry point makes a new tracking collection per call, so calls share no state;
    /// Copy and AreEqual then recurse through the object graph with the same rules for shared types
    /// and field lists.
    /// </summary>
    public static class ReflectUtils
    {
        /// <summary>
        /// DeclaredOnly gives only the fields a type declares itself, so the base-chain walk in
        /// Fields reaches inherited private fields while no inherited field is listed twice.
        /// </summary>
        private const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>
        /// A deep copy: every field of every nested object is copied, lists and dictionaries get new
        /// containers of copied items. Strings, primitives and enums are shared (immutable), and so are
        /// engine objects and delegates. An object reached twice is copied once.
        /// </summary>
        public static T DeepCopyWithReflection<T>(T source)
        {
            // Copies are keyed by reference, not Equals, so two distinct but equal source objects
            // get two copies, while one object reached along two paths, or through a cycle, maps
            // to one copy.
            return (T)Copy(source, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
        }

        /// <summary>
        /// Deep equality: same types and equal fields all the way down; lists compare item by item,
        /// dictionaries key by key.
        /// </summary>
        public static bool isEqual<T>(T a, T b)
        {
            // Pairs are matched by reference through PairComparer, so equal-looking but distinct
            // objects form different pairs.
            return AreEqual(a, b, new HashSet<(object, object)>(new PairComparer()));
        }

        private static bool IsShared(Type type)
        {
            // decimal is listed on its own because it is not a primitive type; these types are
            // returned as they are by Copy and compared with Equals by AreEqual.
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || typeof(UnityEngine.Object).IsAssignableFrom(type) || typeof(Delegate).IsAssignableFrom(type);
        }

        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            // The walk stops at object and ValueType, so for a struct only its own fields are
            // listed.
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(InstanceFields))
                {
                    yield return field;
                }
            }
        }

        private static object Copy(object source, Dictionary<object, object> copies)
        {
            if (source == null)
            {
                return null;
            }
            Type type = source.GetType();
            if (IsShared(type))
            {
                return source;
            }
            object copy;
            // Value types are never stored in copies: each boxed struct reached is copied anew.
            if (!type.IsValueType && copies.TryGetValue(source, out copy))
            {
                return copy;
            }
            if (type.IsArray)
            {
                Array array = (Array)source;
                // Clone makes an array of the same type and length; each element is then replaced
                // by its deep copy.
                Array arrayCopy = (Array)array.Clone();
                // Registered before the elements are copied, so an element that refers back to
                // this array gets the copy in progress and the recursion ends.
                copies[source] = arrayCopy;
                for (int i = 0; i < array.Length; i++)
                {
                    arrayCopy.SetValue(Copy(array.GetValue(i), copies), i);
                }
                return arrayCopy;
            }
            if (source is IDictionary)
            {
                // The dictionary or list type needs a parameterless constructor, otherwise
                // CreateInstance throws; arrays are handled above because they have none.
                IDictionary dictionaryCopy = (IDictionary)Activator.CreateInstance(type);
                copies[source] = dictionaryCopy;
                foreach (DictionaryEntry entry in (IDictionary)source)
                {
                    dictionaryCopy.Add(Copy(entry.Key, copies), Copy(entry.Value, copies));
                }
                return dictionaryCopy;
            }
            if (source is IList)
            {
                IList listCopy = (IList)Activator.CreateInstance(type);
                copies[source] = listCopy;
                foreach (object item in (IList)source)
                {
                    listCopy.Add(Copy(item, copies));
                }
                return listCopy;
            }
            // No constructor or field initializer runs, so the copy's state comes only from the
            // fields set below.
            copy = RuntimeHelpers.GetUninitializedObject(type);
            // For a struct, copy is a box; SetValue changes that box in place, so the filled box
            // is what gets returned.
            if (!type.IsValueType)
            {
                copies[source] = copy;
            }
            foreach (FieldInfo field in Fields(type))
            {
                field.SetValue(copy, Copy(field.GetValue(source), copies));
            }
            return copy;
        }

        private static bool AreEqual(object a, object b, HashSet<(object, object)> visiting)
        {
            if (a == null || b == null)
            {
                // Null equals only null.
                return a == null && b == null;
            }
            Type type = a.GetType();
            // The runtime types must be exactly the same, so an int[] and a List<int> with the
            // same items are not equal.
            if (type != b.GetType())
            {
                return false;
            }
            if (IsShared(type))
            {
                return a.Equals(b);
            }
            // A pair stays in the set after its comparison ends; any mismatch ends the whole
            // comparison with false, so a pair met again has already proved equal.
            if (!type.IsValueType && (ReferenceEquals(a, b) || !visiting.Add((a, b))))
            {
                // The same object, or a pair already being compared further up (a cycle).
                return true;
            }
            if (a is IDictionary)
            {
                IDictionary da = (IDictionary)a;
                IDictionary db = (IDictionary)b;
                // Equal counts plus every key of a found in b means the key sets match; keys are
                // found by b's own lookup, not by deep comparison, and only the values are
                // compared deeply.
                if (da.Count != db.Count)
                {
                    return false;
                }
                foreach (DictionaryEntry entry in da)
                {
                    if (!db.Contains(entry.Key) || !AreEqual(entry.Value, db[entry.Key], visiting))
                    {
                        return false;
                    }
                }
                return true;
            }
            if (a is IList)
            {
                // Lists are compared in order: [1, 2] and [2, 1] are not equal.
                IList la = (IList)a;
                IList lb = (IList)b;
                if (la.Count != lb.Count)
                {
                    return false;
                }
                for (int i = 0; i < la.Count; i++)
                {
                    if (!AreEqual(la[i], lb[i], visiting))
                    {
                        return false;
                    }
                }
                return true;
            }
            // This is the same field walk as Copy, so private fields of base classes count too.
            foreach (FieldInfo field in Fields(type))
            {
                if (!AreEqual(field.GetValue(a), field.GetValue(b), visiting))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Compares pairs of objects by reference.
        /// </summary>
        private sealed class PairComparer : IEqualityComparer<(object, object)>
        {
            public bool Equals((object, object) x, (object, object) y)
            {
                return ReferenceEquals(x.Item1, y.Item1) && ReferenceEquals(x.Item2, y.Item2);
            }

            public int GetHashCode((object, object) pair)
            {
                // RuntimeHelpers.GetHashCode ignores any overridden GetHashCode, which keeps it
                // consistent with the ReferenceEquals test above; the factor 31 makes (x, y) and
                // (y, x) usually hash differently.
                return RuntimeHelpers.GetHashCode(pair.Item1) * 31 + RuntimeHelpers.GetHashCode(pair.Item2);
            }
        }
    }
}
