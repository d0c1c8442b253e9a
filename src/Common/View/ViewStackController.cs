using System.Collections.Generic;

namespace Game.Common.View
{
    /// <summary>
    /// History of the page paths that ViewController.Back walks. Every page ViewController
    /// opens is pushed; a flow may push paths itself so that Back lands on a chosen page, or
    /// pop the entries its own pages left.
    /// </summary>
    public class ViewStackController
    {
        private static ViewStackController instance;

        private readonly List<string> paths = new List<string>();

        public static ViewStackController GetInstance()
        {
            if (instance == null)
            {
                instance = new ViewStackController();
            }
            return instance;
        }

        public void Push(string path)
        {
            paths.Add(path);
        }

        /// <summary>
        /// Removes the newest path and returns it, or null when the history is empty.
        /// </summary>
        public string Pop()
        {
            if (paths.Count == 0)
            {
                return null;
            }
            string path = paths[paths.Count - 1];
            paths.RemoveAt(paths.Count - 1);
            return path;
        }

        public void Clear()
        {
            paths.Clear();
        }
    }
}
