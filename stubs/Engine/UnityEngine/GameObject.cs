// Stand-in for the Unity engine's GameObject: a named node with components (its transform, always a
// RectTransform, first), active flags, component lookup, Find over the live scene and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private readonly RectTransform rectTransform;
        private bool active = true;

        // Live objects belong to the running scene; prefab assets (from Resources) are not live.
        internal bool live;
        internal bool dontDestroyOnLoad;

        // Part of a placeholder prefab (or a copy of one): the real prefab is not here, so what the
        // game asks of it - a component, a child - is made on demand (Resources.OnDemand).
        internal bool placeholder;

        // A placeholder part (not a prefab's root) that the game has put an object into at run time
        // is a container it fills (a page container, the UI container, a list's content): it holds
        // only what the game put there, and a lookup of its children for anything else gives null.
        internal bool filled;
        internal bool prefabRoot;

        // The method (of a behaviour on this part) that the real prefab's Toggle here calls with its new
        // value: a tab toggle hands it to its TabButton (Resources.TabToggles).
        internal string toggleHandler;

        // The row of toggles (the real prefab's ToggleGroup) that this part's Toggle belongs to among
        // its siblings (Resources.ToggleRows).
        internal string toggleRow;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool live)
        {
            this.name = name;
            this.live = live;
            rectTransform = new RectTransform();
            rectTransform.Attach(this);
            components.Add(rectTransform);
            if (live)
            {
                EngineHost.RegisterLive(this);
            }
        }

        public Transform transform { get { return rectTransform; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = rectTransform; t != null; t = t.parentInternal)
                {
                    if (!t.gameObject.active)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        // Sets the flag without sending messages (used while building clones and prefabs).
        internal void SetActiveRaw(bool value)
        {
            active = value;
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            EngineHost.SyncHierarchy(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // Honours [RequireComponent] (adds the required components first); a Transform or
        // RectTransform request returns the existing transform; messages run if the object is active.
        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                return rectTransform;
            }
            if (!typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type " + componentType + " on " + name);
                return null;
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (t != null && GetComponent(t) == null)
                    {
                        AddComponent(t);
                    }
                }
            }
            Component c = (Component)Serialization.Construct(componentType);
            c.Attach(this);
            components.Add(c);
            if (live)
            {
                EngineHost.RegisterComponent(c);
                if (c is MonoBehaviour mb)
                {
                    EngineHost.SyncBehaviour(mb);
                }
            }
            return c;
        }

        public T GetComponent<T>()
        {
            T own = OwnComponent<T>();
            return own != null || !placeholder ? own : (T)(object)Resources.OnDemand(this, typeof(T));
        }

        internal T OwnComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed)
                {
                    return t;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed)
                {
                    return c;
                }
            }
            return placeholder ? Resources.OnDemand(this, type) : null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            CollectOwn(list);
            return list.ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> list = new List<Component>();
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed)
                {
                    list.Add(c);
                }
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        // Depth first, self first; inactive objects are skipped unless includeInactive.
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return default(T);
            }
            T found = FindInChildren<T>(this, includeInactive);
            return found != null || !placeholder || filled ? found : GetComponent<T>();
        }

        private static T FindInChildren<T>(GameObject go, bool includeInactive)
        {
            T own = go.OwnComponent<T>();
            if (own != null)
            {
                return own;
            }
            foreach (Transform child in go.transform.children)
            {
                if (includeInactive || child.gameObject.activeSelf)
                {
                    T found = FindInChildren<T>(child.gameObject, includeInactive);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                CollectInChildren(this, includeInactive, list);
            }
            return list.ToArray();
        }

        private static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> list)
        {
            go.CollectOwn(list);
            foreach (Transform child in go.transform.children)
            {
                if (includeInactive || child.gameObject.activeSelf)
                {
                    CollectInChildren(child.gameObject, includeInactive, list);
                }
            }
        }

        private void CollectOwn<T>(List<T> list)
        {
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed)
                {
                    list.Add(t);
                }
            }
        }

        public T GetComponentInParent<T>()
        {
            // What self or an ancestor carries comes first; only then is a placeholder asked for it.
            for (Transform t = rectTransform; t != null; t = t.parentInternal)
            {
                T own = t.gameObject.activeInHierarchy ? t.gameObject.OwnComponent<T>() : default(T);
                if (own != null)
                {
                    return own;
                }
            }
            for (Transform t = rectTransform; t != null; t = t.parentInternal)
            {
                if (!t.gameObject.activeInHierarchy)
                {
                    continue;
                }
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponentsInParent<T>()
        {
            List<T> list = new List<T>();
            for (Transform t = rectTransform; t != null; t = t.parentInternal)
            {
                if (t.gameObject.activeInHierarchy)
                {
                    t.gameObject.CollectOwn(list);
                }
            }
            return list.ToArray();
        }

        // Finds an active live object by name, or by a "a/b" path (a leading "/" means from a root).
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            bool fromRoot = name.StartsWith("/", StringComparison.Ordinal);
            string[] parts = name.Trim('/').Split('/');
            string last = parts[parts.Length - 1];
            foreach (GameObject go in EngineHost.LiveObjectsDepthFirst())
            {
                if (go.name != last || !go.activeInHierarchy)
                {
                    continue;
                }
                Transform t = go.transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0 && match; i--)
                {
                    t = t.parentInternal;
                    match = t != null && t.gameObject.name == parts[i];
                }
                if (match && (!fromRoot || t.parentInternal == null))
                {
                    return go;
                }
            }
            // A path that goes on inside a placeholder: the rest is made there on demand.
            for (int k = parts.Length - 1; k > 0; k--)
            {
                GameObject head = Find((fromRoot ? "/" : "") + string.Join("/", parts, 0, k));
                if (head != null)
                {
                    return head.placeholder ? head.transform.Find(string.Join("/", parts, k, parts.Length - k))?.gameObject : null;
                }
            }
            return null;
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = Messages.SendToObject(this, methodName, value, true);
            Messages.CheckReceiver(received, methodName, options);
        }

        public void SendMessageUpwards(string methodName)
        {
            SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessageUpwards(string methodName, object value)
        {
            SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessageUpwards(string methodName, SendMessageOptions options)
        {
            SendMessageUpwards(methodName, null, options);
        }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            for (Transform t = rectTransform; t != null; t = t.parentInternal)
            {
                received |= Messages.SendToObject(t.gameObject, methodName, value, true);
            }
            Messages.CheckReceiver(received, methodName, options);
        }

        public void BroadcastMessage(string methodName)
        {
            BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void BroadcastMessage(string methodName, object value)
        {
            BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = Broadcast(this, methodName, value);
            Messages.CheckReceiver(received, methodName, options);
        }

        private static bool Broadcast(GameObject go, string methodName, object value)
        {
            bool received = Messages.SendToObject(go, methodName, value, true);
            foreach (Transform child in go.transform.children.ToArray())
            {
                received |= Broadcast(child.gameObject, methodName, value);
            }
            return received;
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }
}
