/*
 * One-shot component that hands a named asset bundle to a callback, taking it from AssetBundlePool
 * when cached or through an AssetBundleLoader otherwise, and then destroys itself.
 */
using UnityEngine;
using Game.Common.Delegate;
using Game.Common.Scene;
using Game.Util;
using Game.Common;

namespace Game.Common.Assetbundle
{
    public class AssetBundleGetter : MonoBehaviour
    {
        public AssetBundleGetter()
        {

        }

        public void Get(string assetBundleName, DelegateConstant.AssetBundleDelegate assetBundleDelegate)
        {
            AssetBundle assetBundle = AssetBundlePool.Get(assetBundleName);
            if (assetBundle != null)
            {
                assetBundleDelegate(assetBundle);
                Destroy(this);
            }
            else
            {
                GetAssetBundle(assetBundleName, assetBundleDelegate);
            }
        }

        /// <summary>
        /// The callback receives whatever loaderForImages.assetBundle holds as soon as Load
        /// returns. The loader and this getter are destroyed afterwards.
        /// </summary>
        private void GetAssetBundle(string assetBundleName, DelegateConstant.AssetBundleDelegate assetBundleDelegate)
        {
            AssetBundleLoader loaderForImages = SceneConstant.coroutine.AddComponent<AssetBundleLoader>();

            loaderForImages.Load(assetBundleName);
            assetBundleDelegate(loaderForImages.assetBundle);

            Destroy(loaderForImages);
            Destroy(this);
        }
    }
}
