using UnityEngine;

namespace Game.Common.View
{
    /// <summary>
    /// Opens stacked pages one at a time: a new page replaces the current one, and Back closes
    /// the current page and opens again the page below it in the ViewStackController history.
    /// </summary>
    public class ViewController
    {
        private static ViewController instance;

        private StackView currentView;

        private Transform currentParent;

        public static ViewController GetInstance()
        {
            if (instance == null)
            {
                instance = new ViewController();
            }
            return instance;
        }

        /// <summary>
        /// Closes the current page, opens the page at path under parent and records it.
        /// </summary>
        public StackView InstantiateStackView(string path, Vector2 anchoredPosition, Vector2 sizeDelta, Vector3 scale, Transform parent, bool hasAnimation)
        {
            if (currentView != null)
            {
                currentView.Destroy();
            }
            GameObject obj = InstantiateController.GetInstance().InstantiateGameObject(path, anchoredPosition, sizeDelta, scale, parent, true);
            StackView view = obj.GetComponent<StackView>();
            if (view == null)
            {
                view = obj.AddComponent<StackView>();
            }
            currentView = view;
            currentParent = parent;
            ViewStackController.GetInstance().Push(path);
            return view;
        }

        /// <summary>
        /// Closes the current page and opens the previous one from the history.
        /// </summary>
        public void Back(object param = null, bool hasAnimation = false)
        {
            string currentPath = ViewStackController.GetInstance().Pop();
            string previousPath = ViewStackController.GetInstance().Pop();
            if (previousPath == null)
            {
                // Nothing below the current page: it stays open.
                if (currentPath != null)
                {
                    ViewStackController.GetInstance().Push(currentPath);
                }
                return;
            }
            InstantiateStackView(previousPath, Vector2.zero, Vector2.zero, Vector3.one, currentParent, hasAnimation);
        }
    }
}
