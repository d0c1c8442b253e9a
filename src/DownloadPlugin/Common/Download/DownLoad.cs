/*
 * Fetches one file with Unity's WWW in a coroutine and retries on failure. fileInfo or path and
 * the callbacks are set after AddComponent, before Start calls StartDownLoad. On success LoadUrl
 * saves and pools asset bundles, writes other files to disk, or passes bytes to
 * dlgOnDownBytesComplete when there is no fileInfo. It then sets isCompleted and destroys the
 * component; repeated failures end in onDownLoadError.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Game.Common;
using Game.DownloadPlugin.Download;
using Game.DownloadPlugin.Download.delegates;
using Game.DownloadPlugin.Download.Manager;
using Game.DownloadPlugin.Download.Model;
using Game.Common.Assetbundle;

namespace Game.DownloadPlugin.Common.Download{
	public class DownLoad : MonoBehaviour
	{
		// Use this for initialization
		void Start()
		{
			_downLoadCount = 0;
			// With a limit of 3 the file is tried four times: the counter is 1 on the first try,
			// and the error path gives up only once it exceeds 3.
			_downLoadLimit = 3;
			System.Random rd = new System.Random();
			// A suffix such as '?4821' (0 to 9999); path appends it to explicit paths and plain
			// files but not to asset bundle URLs.
			randAppend = string.Format("?{0}", rd.Next(10000));
			StartDownLoad();
		}

		public IEnumerator LoadUrl()
		{
			if (fileInfo == null)
			{
				www = new WWW(path);
			}
			else if (fileInfo.NeedDownLoad)
			{
				// Keep-Alive is requested only for files marked NeedDownLoad.
				Dictionary<string, string> header = new Dictionary<string, string>();
				header.Add("Connection", "Keep-Alive");
				www = new WWW(path, null, header);
			}
			else
			{
				www = new WWW(path);
			}

			yield return www;

			if (www.isDone && www.error == null)
			{
				if (fileInfo != null)
				{
					if (fileInfo.IsAssetBundle)
					{
						www.assetBundle.name = fileInfo.FileName;
						Debug.Log(path);

						//do wite asset bundle to local
						if (fileInfo.NeedDownLoad)
						{
							FileManager.WriteAllBytes(ProjectSystemInfo.LocalPathWrite + fileInfo.FileName + ".assetbundle", www.bytes);
						}
						if (dlgOnDownAssetBundleComplete != null)
						{
							dlgOnDownAssetBundleComplete(www.assetBundle);
						}

						// Bundles named in removeUnInitAssetBundleDictionary are unloaded with
						// their assets instead of pooled.
						if (!DownLoadData.removeUnInitAssetBundleDictionary.ContainsKey(fileInfo.FileName))
						{
							AssetBundlePool.Add(fileInfo.FileName, www.assetBundle);
						}
						else if (www.assetBundle != null)
						{
							www.assetBundle.Unload(true);
						}
					}
					else
					{
						FileManager.WriteAllBytes(ProjectSystemInfo.LocalPathWrite + fileInfo.FileName, www.bytes);
					}
				}
				else
				{
					Debug.Log("assets Bundle " + path);
					if (dlgOnDownBytesComplete != null)
					{
						dlgOnDownBytesComplete(www.bytes);
					}
				}

				//*1終了処理
				www.Dispose();
				// Clearing www keeps OnDestroy from disposing it again and makes progress report
				// 0.
				www = null;
				isCompleted = true;
				
				GameObject.Destroy(this);
			}
			else
			{
				Debug.LogError(path + "     \n" + www.error);
				string error = www == null ? string.Empty : www.error;
				www.Dispose();
				www = null;
				if (_downLoadCount > _downLoadLimit)
				{
					_downLoadCount = 0;
					onErrorPopupCallBack (error);
				}
				else{
					StartDownLoad();
				}
			}
		}

		public void onErrorPopupCallBack(string error){
			if (onDownLoadError != null) {
				onDownLoadError(error, this, null);
			}
		}
			
		public void StartDownLoad()
		{
			_downLoadCount++;
			// LoadUrl is started by its string name, so renaming the method means changing this
			// string too.
			StartCoroutine("LoadUrl");
		}

		public string path
		{
			set
			{
				_path = value;
			}
			get
			{
				// An explicit path wins. Otherwise a bundle marked NeedDownLoad gives
				// assetBundleDownloadPath + name + '.assetbundle', any other bundle resolves
				// through GetDataPath, and a plain file gives ipAddress + name + randAppend.
				if (string.IsNullOrEmpty(_path) && fileInfo != null)
				{

					if (fileInfo.IsAssetBundle)
					{

						if (fileInfo.NeedDownLoad)
						{
							return DownloadConfigure.Instance().assetBundleDownloadPath + fileInfo.FileName + ".assetbundle";
						}
						else
						{

							return ProjectSystemInfo.GetDataPath(fileInfo.FileName + ".assetbundle");
						}
					}
					else
					{
						return DownloadConfigure.Instance().ipAddress + fileInfo.FileName + randAppend;
					}
				}
				else
				{
					return _path + randAppend;
				}


			}
		}

		//==========================
		public int progress
		{
			get
			{

				if (www != null) {

					Debug.Log ((www.progress * 100).ToString ());
					// A floored percentage from 0 to 100.
					return (int)Mathf.Floor (www.progress * 100);
				}

				return 0;

				
			}
		}

		float useTime = 0;
		float timeCount = 0;

		void Update()
		{
			useTime += Time.deltaTime;
			timeCount += Time.deltaTime;
		}

		void OnDestroy()
		{
			if (www != null)
			{
				www.Dispose();
			}
		}

		public int size;
		public string fileName;
		[HideInInspector]
		public bool isCompleted;
		public ResFileVersionInfo fileInfo;
		public int versionNo = -1;
		public WWW www;
		private string randAppend;
		private string _path;
		private int _downLoadCount;
		private int _downLoadLimit;

		public DelegateConstants.DlgOnDownAssetBundleComplete dlgOnDownAssetBundleComplete;

		public DelegateConstants.DlgOnDownBytesComplete dlgOnDownBytesComplete;

		public DelegateConstants.DownLoadErrorCallback onDownLoadError;


		public DelegateConstants.DlgOnAssetBundleComplete dlgOnSoundAssetBundleComplete;
		public DelegateConstants.DlgOnAssetBundleComplete dlgOnAlbumAssetBundleComplete;
		public DelegateConstants.DlgOnAssetBundleComplete dlgOnCGAssetBundleComplete;
		public DelegateConstants.DlgOnAssetBundleComplete dlgOnBackgroundAssetBundleComplete;
		public DelegateConstants.DlgOnAssetBundleComplete dlgOnCharacterAssetBundleComplete;
		public DelegateConstants.DlgOnAssetBundleComplete dlgOnLogoAssetBundleComplete;
		public DelegateConstants.DlgOnAssetBundleComplete dlgOnEffectAssetBundleComplete;
	}
}
