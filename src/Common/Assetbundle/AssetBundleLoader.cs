/*
 * Opens an asset bundle file from the device's writable data folder. It registers the bundle in
 * AssetBundlePool under its bare name and keeps it, so the assetBundle property returns the most
 * recent load.
 */
using UnityEngine;
using Game.DownloadPlugin.Download;

namespace Game.Common.Assetbundle
{
	public class AssetBundleLoader : MonoBehaviour
	{

		private AssetBundle loadedAssetBundle;

		/// <summary>
		/// AssetBundleデータ読み込みメソッド
		/// </summary>
		public void Load (string assetBundleName)
		{
            loadedAssetBundle = AssetBundle.CreateFromFile(ProjectSystemInfo.LocalPathWrite
                + assetBundleName + ".assetbundle");
            AssetBundlePool.Add(assetBundleName, loadedAssetBundle);
            loadedAssetBundle.name = assetBundleName;
		}

		//AssetBundleロード後のAssetBundle
		public AssetBundle assetBundle {
			get { 
                return loadedAssetBundle; 
            }
		}
	}
}
