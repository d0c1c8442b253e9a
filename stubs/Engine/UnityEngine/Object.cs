// Stand-in for the Unity engine's UnityEngine.Object: names, instance ids, "destroyed equals null"
// comparison, Instantiate (see Cloner.cs), Destroy at the end of the frame, DontDestroyOnLoad and
// FindObject(s)OfType over the live scene.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private static int nextInstanceId;

        private int instanceId = System.Threading.Interlocked.Increment(ref nextInstanceId);
        private string objectName = "";

        // Set once the object is really gone (end of frame after Destroy, or DestroyImmediate).
        internal bool destroyed;

        // Set by Destroy until the end of the frame; such objects receive no more Update calls.
        internal bool destroyPending;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value ?? ""; }
        }

        public int GetInstanceID()
        {
            return instanceId;
        }

        public override string ToString()
        {
            return IsAlive(this) ? name + " (" + GetType().FullName + ")" : "null";
        }

        // A memberwise copy with its own instance id (Instantiate of an asset such as a Sprite).
        internal Object ShallowCopy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.instanceId = System.Threading.Interlocked.Increment(ref nextInstanceId);
            copy.destroyPending = false;
            return copy;
        }

        internal static bool IsAlive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = !IsAlive(x);
            bool yNull = !IsAlive(y);
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return IsAlive(exists);
        }

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return !IsAlive(this);
            }
            return other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Instantiate(original, null, false);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Cloner.Instantiate(original, parent, false);
        }

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            return Cloner.Instantiate(original, parent, instantiateInWorldSpace);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Instantiate(original, null, false);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Instantiate(original, parent, false);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Cloner.Instantiate(original, parent, worldPositionStays);
        }

        // Destroyed at the end of the current frame (the object still answers until then).
        public static void Destroy(Object obj)
        {
            if (IsAlive(obj))
            {
                EngineHost.ScheduleDestroy(obj, 0f);
            }
        }

        public static void Destroy(Object obj, float t)
        {
            if (IsAlive(obj))
            {
                EngineHost.ScheduleDestroy(obj, t);
            }
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj);
        }

        public static void DestroyObject(Object obj, float t)
        {
            Destroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsAlive(obj))
            {
                EngineHost.DestroyNow(obj);
            }
        }

        // Keeps the object's root GameObject through non-additive scene loads.
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component c)
            {
                go = c.gameObject;
            }
            if (go != null)
            {
                // This stub marks the topmost ancestor, so a call on a child object or its
                // component keeps that child's whole hierarchy. Unity acts only on root objects or
                // components on them, and warns otherwise.
                go.transform.root.gameObject.dontDestroyOnLoad = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in FindLive(type, true))
            {
                return o;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> result = new List<T>();
            foreach (Object o in FindLive(typeof(T), false))
            {
                result.Add((T)o);
            }
            return result.ToArray();
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return new List<Object>(FindLive(type, false)).ToArray();
        }

        // Active live GameObjects (or components on them) of the given type, roots in creation order,
        // each hierarchy depth first.
        private static IEnumerable<Object> FindLive(Type type, bool first)
        {
            foreach (GameObject go in EngineHost.LiveObjectsDepthFirst())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                    continue;
                }
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c) && !c.destroyed && (!(c is Behaviour b) || b.enabled))
                    {
                        yield return c;
                        if (first)
                        {
                            yield break;
                        }
                    }
                }
            }
        }
    }
}
