using UnityEngine;

namespace Game.Common.View
{
    /// <summary>
    /// The single prefab instantiation point behind GameObjectFactory. The copy keeps the
    /// prefab's name (without "(Clone)"), so callers find it by name under its parent.
    /// </summary>
    public class InstantiateController
    {
        private static InstantiateController instance;

        public static InstantiateController GetInstance()
        {
            if (instance == null)
            {
                instance = new InstantiateController();
            }
            return instance;
        }

        /// <summary>
        /// Loads the prefab at the Resources path and places a copy under parent.
        /// </summary>
        public GameObject InstantiateGameObject(string path, Vector2 anchoredPosition, Vector2 sizeDelta, Vector3 scale, Transform parent, bool setSize)
        {
            return InstantiateGameObject(Resources.Load<GameObject>(path), anchoredPosition, sizeDelta, scale, parent, setSize);
        }

        /// <summary>
        /// Places a copy of the prefab at the anchored position and scale; the size is set only
        /// when setSize is true, so the fixed backgrounds keep their own size.
        /// </summary>
        public GameObject InstantiateGameObject(GameObject prefab, Vector2 anchoredPosition, Vector2 sizeDelta, Vector3 scale, Transform parent, bool setSize)
        {
            GameObject obj = Copy(prefab, parent);
            RectTransform rectTransform = obj.GetComponent<RectTransform>();
            rectTransform.anchoredPosition = anchoredPosition;
            if (setSize)
            {
                rectTransform.sizeDelta = sizeDelta;
            }
            rectTransform.localScale = scale;
            return obj;
        }

        public GameObject InstantiateGameObject(string path, Vector3 localPosition, Vector3 scale, Transform parent)
        {
            return InstantiateGameObject(Resources.Load<GameObject>(path), localPosition, scale, parent);
        }

        public GameObject InstantiateGameObject(GameObject prefab, Vector3 localPosition, Vector3 scale, Transform parent)
        {
            GameObject obj = Copy(prefab, parent);
            obj.transform.localPosition = localPosition;
            obj.transform.localScale = scale;
            return obj;
        }

        private GameObject Copy(GameObject prefab, Transform parent)
        {
            GameObject obj = Object.Instantiate(prefab, parent, false);
            obj.name = prefab.name;
            return obj;
        }
    }
}
