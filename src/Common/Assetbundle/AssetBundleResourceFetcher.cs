/*
 * One-shot component that assigns sprites to UI Images from a named asset bundle and then signals
 * completion. GetImagesFromAssetBundle stores the JacketImageData list and asks AssetBundleGetter
 * for the bundle. The completion handler builds a sprite for each entry, invokes sendComplete and
 * destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Game.Common.Scene;
using Game.Util;
using Game.Common;
using Game.Common.Delegate;
using System.IO;
using Game.Common.MyJacketImage;

namespace Game.Common.Assetbundle
{
    public class AssetBundleResourceFetcher : MonoBehaviour
    {
        /// <summary>
        /// Needs a subscriber before GetImagesFromAssetBundle is called, because the completion can
        /// run within that same call when the bundle is cached, and invoking a null delegate
        /// throws.
        /// </summary>
        public DelegateConstant.VoidDelegate sendComplete;
        private List<JacketImageData> resourceNameList;

        public AssetBundleResourceFetcher()
        {
        }

        public void GetImagesFromAssetBundle(string assetBundleName, List<JacketImageData> list)
        {
            resourceNameList = list;
            SceneConstant.coroutine.AddComponent<AssetBundleGetter>().Get(assetBundleName, GetAssetBundleForImagesCompleteHandler);
        }

        private void GetAssetBundleForImagesCompleteHandler(AssetBundle assetBundle)
        {
            foreach (JacketImageData data in resourceNameList)
            {
                GetSprite(assetBundle, data.name, data.image);
            }

            //send complete to outside
            sendComplete();

            Destroy(this);
        }

        /// <summary>
        /// A null or empty name makes the Image transparent, and an asset that is not a Texture2D
        /// leaves the Image unchanged. The sprite covers the whole texture with a centred pivot.
        /// </summary>
        private void GetSprite(AssetBundle assetBundle, string str, Image image)
        {
            //null name for show transparent
            if (!string.IsNullOrEmpty(str))
            {
                AssetBundleRequest getSprite = assetBundle.LoadAssetAsync(str);

                Texture2D tex = getSprite.asset as Texture2D;

				if (null != tex)
                {
					image.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                    image.color = new Color(255, 255, 255, 255);
                }
            }
            else
            {
                image.color = new Color(0, 0, 0, 0);
            }
        }
    }
}
