/*
 * Displays asset bundle download progress. Start lays out the container and subscribes Progress to
 * the shared download manager's UpdateProgress event. Each event below 1 rewrites the percent
 * label and stretches the fill image. The first event at 1 or above unsubscribes without touching
 * the display, so the label and bar keep their last values.
 */
using DG.Tweening;
using Game.Common.Data;
using Game.Common.Factory;
using Game.Common.Loading;
using Game.Common.MasterEntities;
using Game.Common.Scene;
using Game.Common.Scroll;
using Game.DownloadPlugin.Common.Download;
using Game.DownloadPlugin.Download.delegates;
using Game.DownloadPlugin.Download.Manager;
using Game.Util;
using UnityEngine;
using UnityEngine.UI;
namespace Game.Common.Loading
{
	public class LongDownload : GridDisplay
	{
		public Text progressTxt;
		public Image forge;
		public GameObject container;
		private int width = 800;
		private DownLoadAssetBundleManager assetBundleManager;
		public LongDownload()
		{
		}
		private void Start()
		{
			GameObjectFactory.Create(base.transform);
			base.SetHorizontalContainerWidth(this.container, 1136f, 640f, 4, 1);
			this.assetBundleManager = DownLoadManager.Instance().downLoadAssetBundleManager;
			this.assetBundleManager.UpdateProgress += new DelegateConstants.onProgressChange(this.Progress);
		}
		private void OnDestroy()
		{
			// assetBundleManager is set only in Start, so it stays null when the object is
			// destroyed before Start ran.
			if (this.assetBundleManager != null)
			{
				this.assetBundleManager.UpdateProgress -= new DelegateConstants.onProgressChange(this.Progress);
			}
		}
		public void Progress(float progress)
		{
			// Convert.ToInt32 rounds to the nearest whole number: progress 0.456 shows "46 %" and
			// makes the bar 800 * 0.456 = 364.8 wide and 46 high.
			int num = System.Convert.ToInt32(progress * 100f);
			if (progress >= 1f)
			{
				if (this.assetBundleManager != null)
				{
					this.assetBundleManager.UpdateProgress -= new DelegateConstants.onProgressChange(this.Progress);
				}
			}
			else
			{
				this.progressTxt.text = num.ToString() + " %";
				this.forge.rectTransform.sizeDelta = new Vector2((float)this.width * progress, 46f);
			}
		}
	}
}
