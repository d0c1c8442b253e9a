/*
 * Static download state shared across the app: the bundle list, null until assigned, plus total
 * and already downloaded sizes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Common.Model
{
	public class DownLoadData
	{
		public static List<DownLoadAssetBundleInfo> downLoadList = null;

        public static float totalDownloadSize;

        public static float hasDownloadSize;
	}
}
