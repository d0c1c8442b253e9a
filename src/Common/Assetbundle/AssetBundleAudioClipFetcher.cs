/*
 * Lazily created singleton that loads audio through the shared asset bundle cache. Init asks
 * AssetBundleGetter for the sound, bgm and music bundles, and each completion overwrites the one
 * assetBundle field. That field therefore holds whichever bundle arrived last, and
 * UnloadAssetBundle unloads only that one. GetAudioClip ignores the field and looks the bundle up
 * in AssetBundlePool by name.
 */
using UnityEngine;
using Game.Common.Scene;
using Game.Common.Delegate;

namespace Game.Common.Assetbundle
{
    public class AssetBundleAudioClipFetcher
    {
        private string soundName;
        private static AssetBundleAudioClipFetcher ASSETBUNDLE_AUDIOCLIP_FETCHER;

        private AssetBundle assetBundle;

        public AssetBundleAudioClipFetcher()
        {

        }

        public static AssetBundleAudioClipFetcher GetInstance()
        {
            if (ASSETBUNDLE_AUDIOCLIP_FETCHER == null)
            {
                ASSETBUNDLE_AUDIOCLIP_FETCHER = new AssetBundleAudioClipFetcher();
            }
            return ASSETBUNDLE_AUDIOCLIP_FETCHER;
        }

        public void Init()
        {
            SceneConstant.coroutine.AddComponent<AssetBundleGetter>().Get(AssetBundleName.sound.ToString(), GetAssetBundleForAudioClipCompleteHandler);
            SceneConstant.coroutine.AddComponent<AssetBundleGetter>().Get(AssetBundleName.bgm.ToString(), GetAssetBundleForAudioClipCompleteHandler);
            SceneConstant.coroutine.AddComponent<AssetBundleGetter>().Get(AssetBundleName.music.ToString(), GetAssetBundleForAudioClipCompleteHandler);
        }

        private void GetAssetBundleForAudioClipCompleteHandler(AssetBundle assetBundle)
        {
            this.assetBundle = assetBundle;
        }

        public void UnloadAssetBundle()
        {
            if (null != assetBundle)
            {
                assetBundle.Unload(true);
            }
        }

        /// <summary>
        /// Throws if the pool has no bundle under assetbundleName. Reading .asset right after
        /// LoadAssetAsync makes Unity finish the load before returning, and the cast yields null
        /// when the asset is absent or not an AudioClip.
        /// </summary>
        public AudioClip GetAudioClip(string s, string assetbundleName)
        {
            this.soundName = s;
            AssetBundle mAB = AssetBundlePool.Get(assetbundleName);
            AssetBundleRequest getCliped = mAB.LoadAssetAsync(soundName);
            AudioClip cliped = getCliped.asset as AudioClip;
            return cliped;
        }
    }
}
