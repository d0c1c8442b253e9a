// Stand-in for the Unity engine's Transform and RectTransform: parent/children order, Find by name or
// "a/b" path, and positions, scale and rotation as plain stored values (position = the parent's
// position + localPosition; no matrices). Every GameObject's transform is a RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Transform parentInternal;

        [SerializeField]
        private Vector3 m_LocalPosition = Vector3.zero;
        [SerializeField]
        private Vector3 m_LocalScale = Vector3.one;
        [SerializeField]
        private Vector3 m_LocalEulerAngles = Vector3.zero;

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return parentInternal; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentInternal != null)
                {
                    t = t.parentInternal;
                }
                return t;
            }
        }

        public int childCount { get { return children.Count; } }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        // worldPositionStays keeps position (parent's position + localPosition) unchanged.
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentInternal))
            {
                return;
            }
            for (Transform t = p; t != null; t = t.parentInternal)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("SetParent: a transform cannot be parented under itself (" + name + ")");
                    return;
                }
            }
            Vector3 world = position;
            if (parentInternal != null)
            {
                parentInternal.children.Remove(this);
            }
            parentInternal = p;
            if (p != null)
            {
                p.children.Add(this);
                p.gameObject.filled = !p.gameObject.prefabRoot;
            }
            // Only the world position is kept, and it is kept by plain addition. Unity's
            // worldPositionStays also keeps the world rotation and scale by adjusting the local
            // ones.
            if (worldPositionStays)
            {
                position = world;
            }
            EngineHost.SyncHierarchy(gameObject);
        }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count)
            {
                throw new UnityException("Transform child out of bounds");
            }
            return children[index];
        }

        // Searches this transform's children by name, or by an "a/b" path; inactive children count.
        public Transform Find(string n)
        {
            if (n == null)
            {
                return null;
            }
            if (n.Length == 0)
            {
                return this;
            }
            return FindPath(this, n.Split('/'), 0);
        }

        private static Transform FindPath(Transform from, string[] parts, int index)
        {
            if (index == parts.Length)
            {
                return from;
            }
            if (parts[index] == "..")
            {
                return from.parentInternal == null ? null : FindPath(from.parentInternal, parts, index + 1);
            }
            // An empty step ("a/") stays where it is: ShopJacketGachaBuySuccessDlg.cs:147 finds the tab container so.
            if (parts[index].Length == 0)
            {
                return FindPath(from, parts, index + 1);
            }
            // A placeholder lacks the real prefab's layout parts: where a part that the game filled
            // inside it is named as a step, the walk goes on there, whatever it finds; a step it
            // lacks is made on demand.
            bool open = from.gameObject.placeholder && !from.gameObject.filled;
            for (int j = index; open && j < parts.Length; j++)
            {
                Transform through = FilledPart(from, parts[j]);
                if (through != null)
                {
                    return FindPath(through, parts, j + 1);
                }
            }
            foreach (Transform child in from.children)
            {
                if (child.gameObject.name == parts[index])
                {
                    Transform found = FindPath(child, parts, index + 1);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return open ? FindPath(Resources.OnDemandChild(from, parts[index]), parts, index + 1) : null;
        }

        // A filled part of that name among a placeholder's parts, not looking inside filled parts.
        private static Transform FilledPart(Transform from, string name)
        {
            foreach (Transform child in from.children)
            {
                if (child.gameObject.filled)
                {
                    if (child.name == name)
                    {
                        return child;
                    }
                    continue;
                }
                Transform found = FilledPart(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public Transform FindChild(string n)
        {
            return Find(n);
        }

        public int GetSiblingIndex()
        {
            return parentInternal == null ? EngineHost.RootIndex(gameObject) : parentInternal.children.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            // With no parent this does nothing, while Unity reorders a root object among the
            // scene's root objects.
            if (parentInternal == null)
            {
                return;
            }
            List<Transform> list = parentInternal.children;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Vector3 position
        {
            // Unlike Unity, the parent's rotation and scale are ignored. A parent at (10,0,0)
            // scaled by 2 puts a child with localPosition (5,0,0) at (15,0,0) here, where Unity
            // gives (20,0,0).
            get { return parentInternal == null ? m_LocalPosition : parentInternal.position + m_LocalPosition; }
            set { m_LocalPosition = parentInternal == null ? value : value - parentInternal.position; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_LocalEulerAngles; }
            set { m_LocalEulerAngles = value; }
        }

        public Vector3 eulerAngles
        {
            // Angles are summed axis by axis. This agrees with Unity only for turns about one
            // shared axis, because Unity composes rotations as quaternions.
            get { return parentInternal == null ? m_LocalEulerAngles : parentInternal.eulerAngles + m_LocalEulerAngles; }
            set { m_LocalEulerAngles = parentInternal == null ? value : value - parentInternal.eulerAngles; }
        }

        public Quaternion localRotation
        {
            get { return Quaternion.Euler(m_LocalEulerAngles); }
            set { m_LocalEulerAngles = value.eulerAngles; }
        }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(eulerAngles); }
            set { eulerAngles = value.eulerAngles; }
        }

        public void Rotate(Vector3 eulers)
        {
            m_LocalEulerAngles += eulers;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle));
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
        [SerializeField]
        private Vector2 m_SizeDelta = new Vector2(100f, 100f);
        [SerializeField]
        private Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        [SerializeField]
        private Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        [SerializeField]
        private Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        internal RectTransform()
        {
        }

        // anchoredPosition is the x/y of localPosition (as for centred anchors and pivot).
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector3 anchoredPosition3D
        {
            get { return localPosition; }
            set { localPosition = value; }
        }

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }

        public Vector2 anchorMin
        {
            get { return m_AnchorMin; }
            set { m_AnchorMin = value; }
        }

        public Vector2 anchorMax
        {
            get { return m_AnchorMax; }
            set { m_AnchorMax = value; }
        }

        public Vector2 pivot
        {
            get { return m_Pivot; }
            set { m_Pivot = value; }
        }

        public Rect rect
        {
            // The size is always sizeDelta. In Unity, sizeDelta is the whole size only when
            // anchorMin equals anchorMax; otherwise the anchors' span of the parent is added.
            get { return new Rect(-m_Pivot.x * m_SizeDelta.x, -m_Pivot.y * m_SizeDelta.y, m_SizeDelta.x, m_SizeDelta.y); }
        }
    }

    public static class RectTransformUtility
    {
        // Plain: the local point is the screen point less the rect's position.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // The camera is ignored and the result is always true. Unity also applies the rect's
            // rotation and scale, and returns false when the point cannot reach the rect's plane.
            Vector3 p = rect.position;
            localPoint = new Vector2(screenPoint.x - p.x, screenPoint.y - p.y);
            return true;
        }
    }
}
