/*
 * Short-lived component that fetches sprites for UI Images. It adds an AssetBundleResourceFetcher
 * to its GameObject and destroys itself once that fetcher reports completion. CreateSprite first
 * maps the body bundle name to a per-sprite bundle name.
 */
using System;
using System.Collections.Generic;
using Game.Common.MyJacketImage;
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Delegate;

namespace Game.Common.Assetbundle
{
    public class AssetBundleSpriteSetter : MonoBehaviour
    {
        private AssetBundleResourceFetcher assetBundleResourceFetcher;

        public AssetBundleSpriteSetter()
        {
        }

        public void CreateSprites(string assetBundleName, List<JacketImageData> list)
        {
            assetBundleResourceFetcher = gameObject.AddComponent<AssetBundleResourceFetcher>();
            assetBundleResourceFetcher.sendComplete += CompleteHandler;
            assetBundleResourceFetcher.GetImagesFromAssetBundle(assetBundleName, list);
        }

        public void CreateSprite(string assetBundleName, string spriteName, Image image)
        {
            string currentAssetBundleName = getBodyAssetBundleName(assetBundleName, spriteName);

            assetBundleResourceFetcher = gameObject.AddComponent<AssetBundleResourceFetcher>();
            List<JacketImageData> data = new List<JacketImageData>();
            data.Add(new JacketImageData(spriteName, image));
            assetBundleResourceFetcher.sendComplete += CompleteHandler;
            assetBundleResourceFetcher.GetImagesFromAssetBundle(currentAssetBundleName, data);
        }

        void CompleteHandler()
        {
            // Unsubscribes before destroying, so the fetcher's delegate no longer points at this
            // setter.
            assetBundleResourceFetcher.sendComplete -= CompleteHandler;
            Destroy(this);
        }

        /// <summary>
        /// For the body bundle, takes the second underscore-separated part of spriteName,
        /// lowercases it and strips every 'c': x_C12_y becomes body12. A name with no underscore,
        /// or a null name, throws inside the try, is logged and falls back to body00. Other bundle
        /// names pass through unchanged.
        /// </summary>
        private string getBodyAssetBundleName(string assetBundleName, string spriteName)
        {
            if (assetBundleName == AssetBundleName.body.ToString())
            {
                string mCode = "00";
                try
                {
                    mCode = spriteName.Split('_')[1].ToLower().Replace("c", string.Empty);
                }
                catch
                {
                    Debuger.LogError("pls check body file name:" + spriteName);
                }
                return "body" + mCode;
            }

            return assetBundleName;
        }
    }
}
