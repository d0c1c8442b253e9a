/*
 * Static state shared by the download classes: the queue the manager drains, size totals, and the
 * bundle names that DownLoad unloads instead of pooling.
 */
using System.Collections.Generic;
using Game.DownloadPlugin.Download.Model;
using Game.DownloadPlugin.Download;
namespace Game.DownloadPlugin.Download{
	public class DownLoadData
	{
		/// <summary>
		/// Consumed from the front, and shrunk, by DownLoadAssetBundleManager.
		/// </summary>
		public static List<DownLoadAssetBundleInfo> downLoadList;

		public static float totalDownloadSize;
		public static float hasDownloadSize=0;

		/// <summary>
		/// knownHashes 和targetHashes 都ないリソースは, ないリソースを当たるようにする
		/// </summary>
		public static Dictionary<string, ResFileVersionInfo> removeUnInitAssetBundleDictionary = new Dictionary<string, ResFileVersionInfo>();

		/// <summary>
		/// 初回ﾛｰﾄﾞの5種類へのasset Bundleのロードが必要かの判定
		/// </summary>
		public static bool needInitLoadData = false;
	}

}
