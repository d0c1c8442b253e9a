/*
 * Static name-to-bundle cache shared by the loading components. All state lives in one dictionary,
 * and the instance constructor adds nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace Game.Common.Assetbundle
{
    public class AssetBundlePool
    {
        public AssetBundlePool()
        {
        }

        private static Dictionary<string, AssetBundle> assetBundlePool = new Dictionary<string, AssetBundle>();

        /// <summary>
        /// Drops the entry without unloading the bundle; Dispose both unloads and removes.
        /// </summary>
        public static void ClearAssetBundle(string key)
        {
            assetBundlePool.Remove(key);
        }

        public static List<string> GetAssetBundleNames()
        {
            List<string> names = new List<string>();
            foreach (KeyValuePair<string, AssetBundle> pair in assetBundlePool)
            {
                if (!names.Contains(pair.Key))
                    names.Add(pair.Key);
            }
            return names;
        }

        public static int GetAssetBundleCountInPool()
        {
            return assetBundlePool.Keys.Count;
        }

        public static AssetBundle Get(string str)
        {
            if (assetBundlePool.ContainsKey(str))
            {
                return assetBundlePool[str];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Duplicate names are ignored, so the first bundle stored under a name stays.
        /// </summary>
        public static void Add(string str, AssetBundle assetBundle)
        {
            if (!assetBundlePool.ContainsKey(str))
            {
                assetBundlePool.Add(str, assetBundle);
            }
        }

        /// <summary>
        /// Indexing throws KeyNotFoundException for an unknown name, and a null stored value leaves
        /// its entry in place.
        /// </summary>
        public static void Dispose(string str)
        {
            AssetBundle assetBundle = assetBundlePool[str];
            if (assetBundle != null)
            {
                assetBundle.Unload(true);
                assetBundlePool.Remove(str);
            }
        }

        /// <summary>
        /// Unload(true) also destroys objects already loaded from each bundle, and then every entry
        /// is removed.
        /// </summary>
        public static void DisposeAll()
        {
            foreach (AssetBundle assetBundle in assetBundlePool.Values)
            {
                assetBundle.Unload(true);
            }
            assetBundlePool.Clear();
        }
    }
}
