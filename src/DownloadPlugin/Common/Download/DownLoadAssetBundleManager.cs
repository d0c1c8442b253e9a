/*
 * Drains the shared DownLoadData.downLoadList through a capped number of DownLoad components on
 * this GameObject and reports overall progress and completion. Every 0.1 s Update drops finished
 * downloads, refills up to downLoadLimt and sends a progress fraction that never decreases. When
 * nothing is left it fires onCompleteCallBack once. Only the CSV bundle gets a handler here, which
 * turns each SoCsv asset into a CachedCsvReader for onLoadCsvDataCallBack.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using Csv;
using Game.DownloadPlugin.Download;
using Game.DownloadPlugin.Download.delegates;
using Game.DownloadPlugin.Download.Manager;
using Game.DownloadPlugin.Download.Model;
namespace Game.DownloadPlugin.Common.Download{
	public class DownLoadAssetBundleManager : MonoBehaviour
	{
		void Start()
		{

			// systemMemorySize is in megabytes, so devices with more than 1 GB run three downloads
			// at a time and all others run one.
			if (SystemInfo.systemMemorySize > 1024) {
				downLoadLimt = 3;
			} else {
				downLoadLimt = 1;
				
			}

			haseError = false;
		
			downloadList = new List<DownLoad>();
			StartDownLoad ();
		}
		void StartDownLoad()
		{
			// Entries are taken from the front of the shared list until downloadList reaches
			// downLoadLimt, then removed from it so no file starts twice; an empty shared list
			// adds nothing.
			var count = DownLoadData.downLoadList.Count - 1;
			List<DownLoadAssetBundleInfo> removeList = new List<DownLoadAssetBundleInfo>();
			for (int i = 0; i <= count; i++)
			{
				var info = DownLoadData.downLoadList[i];
				var ldr = gameObject.AddComponent<DownLoad>();
				ldr.onDownLoadError = onDownLoadError;
				ldr.fileInfo = info;

                switch (info.FileName) {
					case DownloadConfigure.CSV_IPHONE:
					ldr.dlgOnDownAssetBundleComplete = OnDownLoadCsvAssetBundleComplete;
					break;

				}
				removeList.Add(info);
				downloadList.Add(ldr);

				if(downloadList.Count >= downLoadLimt){
					break;
				}
			}
			foreach (var remove in removeList)
			{
				DownLoadData.downLoadList.Remove(remove);
			}

			System.GC.Collect();

		}

		float time;
		float _progress;
		[HideInInspector]
		public int downLoadLimt = 3;

		[HideInInspector]
		public event DelegateConstants.onProgressChange UpdateProgress;


		[HideInInspector]
		public int sizeCompleteDowned;

		public delegate void onDownLoadComplete(string status);

		public onDownLoadComplete onCompleteCallBack;

		/// <summary>
		/// Makes onComplete fire once, even though Update keeps finding an empty list on every
		/// later tick.
		/// </summary>
		private bool downloadCompleted;

		public List<DownLoad> downloadList;

		public DelegateConstants.DownLoadErrorCallback onDownLoadError;

		public DelegateConstants.onLoadCsvDataManager onLoadCsvDataCallBack;

		public float totalSize;

		public float hasDownloadSize;

		private bool haseError;
		void Update()
		{
			time += Time.deltaTime;
			if (time > 0.1f)
			{
				time = 0;
				float size = 0;
				for (int i = 0; i < downloadList.Count; i++)
				{
					var info = downloadList[i];
					if (info.isCompleted)
					{
						if (info.fileInfo.NeedDownLoad) {
							this.sizeCompleteDowned += info.fileInfo.Size;
						}
						downloadList.Remove(info);
						GameObject.Destroy(info);
					}
					else
					{
						if (info.fileInfo.NeedDownLoad) {
							size += (info.fileInfo.Size * (info.progress / 100f));
						}
						Debug.Log ("downLoadIngSize:" + size + ",totalSize:" + this.totalSize +", progress:"+ info.progress +",fileName:"+info.fileInfo.FileName+",size:"+info.fileInfo.Size);

					}
				}
				if (!haseError&&downloadList.Count < downLoadLimt)
				{
					StartDownLoad();
				}
				if (this.UpdateProgress != null &&  this.totalSize > 0f)
				{
					// Example: totalSize 100, sizeCompleteDowned 40, a 20-unit file at 50% adding
					// 10, and hasDownloadSize 0 give 0.5. A value lower than the last one is
					// replaced by it, and listeners get at most 1.
					float num = (this.sizeCompleteDowned + size + this.hasDownloadSize) / this.totalSize;
					if(_progress>num){
						num = _progress;
					}
					_progress = num;
					if(num>1){
						Debug.Log(string.Format("****************downLoadIngSize:{0},  	this.sizeCompleteDowned:{1},  totalSize:{2}", size, (int)(this.sizeCompleteDowned / 1000000), totalSize));
					}
					this.UpdateProgress(Mathf.Min(num, 1f));
				}
				// Reached only after the refill above found nothing left in the shared list; a
				// final 1 is sent even when totalSize is 0.
				if (downloadList.Count == 0)
				{
					clearList();
					if (this.UpdateProgress != null)
					{
						this.UpdateProgress(1f);
					}
					onComplete();
					
				}
			}
		}

		private void onComplete()
		{
			// If no callback is set yet, the flag stays false, so a callback assigned later still
			// runs on a following tick.
			if (onCompleteCallBack != null && !downloadCompleted)
			{
				Debug.Log("downLoad Complete");
				onCompleteCallBack(DownloadConfigure.OK);
				downloadCompleted = true;
			}
		}

		void clearList()
		{
			DownLoad[] array = this.gameObject.GetComponents<DownLoad>();
			foreach (var info in array)
			{
				GameObject.Destroy(info);
			}
		}


		public DelegateConstants.DlgOnAssetBundleComplete dlgOnSoundAssetBundleComplete;
		public DelegateConstants.DlgOnAssetBundleComplete dlgOnAlbumAssetBundleComplete;
		public DelegateConstants.DlgOnAssetBundleComplete dlgOnCGAssetBundleComplete;
		public DelegateConstants.DlgOnAssetBundleComplete dlgOnBackgroundAssetBundleComplete;
		public DelegateConstants.DlgOnAssetBundleComplete dlgOnCharacterAssetBundleComplete;
		public DelegateConstants.DlgOnAssetBundleComplete dlgOnLogoAssetBundleComplete;
		public DelegateConstants.DlgOnAssetBundleComplete dlgOnEffectAssetBundleComplete;

		public void OnDownLoadCsvAssetBundleComplete(AssetBundle assetBundle)
		{

			Object[] objectArray = assetBundle.LoadAllAssets(typeof(SoCsv));
			Debug.Log("case Constants.Csv_Iphone:+++++++++++++++++");

			if (objectArray == null || objectArray.Length == 0)
			{

			}
			else
			{
				Debug.Log("count : " + objectArray.Length);
				for (int i = 0, length = objectArray.Length ; i < length; i++)
				{
					Object info = objectArray[i];
					SoCsv soCsv = info as SoCsv;

					MemoryStream ms = new MemoryStream(soCsv.content);
					if (ms == null)
					{
						Debug.LogWarning("failure in covert csv file");
						continue;
					}
					StreamReader streamReader = new StreamReader(ms);
					TextReader textReader = streamReader;

					if (textReader == null)
					{
						Debug.LogWarning("text reader is null");
						continue;
					}
					CachedCsvReader cachedCsvReader = new CachedCsvReader(textReader, true);
					if (cachedCsvReader == null)
					{
						Debug.LogWarning("cachedCsvReader is null");
					}
                    Debug.Log("load csvname::" + soCsv.fileName);
                    
                    if (DownloadConfigure.Instance().read_local_csv){
						// When read_local_csv is on, a Resources asset at LOCAL_CSV_ROOT_PATH plus
						// the file name replaces the bundle's data; if none exists, the bundle
						// copy is kept.
						Object obj = Resources.Load(DownloadConfigure.Instance ().LOCAL_CSV_ROOT_PATH + soCsv.fileName);
						if (obj != null) {

							string text = obj.ToString ();

							cachedCsvReader.Dispose();

							cachedCsvReader = new CachedCsvReader( new StringReader( text ),true);
					}
					}

                    // The reader is disposed right after this call, so the callback must read all
                    // it needs before returning.
                    onLoadCsvDataCallBack(soCsv.fileName, cachedCsvReader);
					cachedCsvReader.Dispose();

				}
			}
			// Runs inside DownLoad.LoadUrl before that method pools the bundle, and unloads the
			// bundle together with all assets loaded from it.
			assetBundle.Unload(true);
			System.GC.Collect();
		}

		private static Dictionary<string, int> kr;
	    
	}
}
