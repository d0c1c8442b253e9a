/*
 * Drives a resource update from one lazily created MonoBehaviour: it obtains the newest version
 * list, either from local storage or through a DownLoad component, and turns it into
 * DownLoadData's queue and size totals. Unless the list stored for the current mode already hashes
 * the same as the new one, each entry's recorded hash is compared with the hash of its file on
 * disk. That comparison decides whether the entry is loaded from cache, counted as done, or queued
 * for download. The totals and callbacks are then handed to a DownLoadAssetBundleManager on the
 * same GameObject, and when it reports OK the new list replaces the stored one.
 */
using Game.DownloadPlugin.Common.Download.Processor;
using Game.DownloadPlugin.Download.delegates;
using Game.DownloadPlugin.Download.Model;
 using DG.Tweening;

namespace Game.DownloadPlugin.Download.Manager
{    
 using System;
 using System.Timers;
 using UnityEngine;
    using System.Collections;
 using System.Collections.Generic;
 using Game.DownloadPlugin.Common.Download;

    /// <summary>
    /// 下载更新资源管理类
    /// </summary>
    public class DownLoadManager : MonoBehaviour
    {
        /// <summary>
        /// Only set when the version list has to be fetched; DownError passes it on to the error
        /// callback.
        /// </summary>
        private DownLoad downLoadResFileVersionInf;
        /// <summary>
        /// assetbundle下载管理类
        /// </summary>
        public DownLoadAssetBundleManager downLoadAssetBundleManager;
        /// <summary>
        /// 托管进度条
        /// </summary>
        public DelegateConstants.onProgressChange progressChangeCallBack;
        /// <summary>
        /// 托管资源下载完成
        /// </summary>
        public DelegateConstants.AssetBundleDownloadCompleteDelegate AssetBundleDownloadComplete;
        /// <summary>
        /// 托管下载
        /// </summary>
        public DelegateConstants.DownLoadErrorCallback onDownLoadError;
        /// <summary>
        /// 开始下载显示下载页面的委托
        /// </summary>
        public DelegateConstants.DownloadPageViewLoad onDownloadPageView;
        public DelegateConstants.onLoadCsvDataManager onLoadCsvDataCallBack;
        /// <summary>
        /// 资源总大小
        /// </summary>
        private float _totalSize;
        /// <summary>
        /// 已经下载的大小
        /// </summary>
        private float _hasDownloadSize;
        /// <summary>
        /// Set once any entry's hash differs, and decides whether the download page delegate is
        /// called.
        /// </summary>
        private bool isNeedDwonload;
        private static DownLoadManager downloadManager;
        private GameObject longLoadingUI;
        private DateTime TimeBegain;
        private DateTime TimeEnd;
        /// <summary>
        /// 获取实例
        /// </summary>
        /// <returns></returns>
        public static DownLoadManager Instance()
        {
            // Unity's overloaded null check also treats a destroyed component as null, so a new
            // GameObject is built after the old one is destroyed.
            if (null == downloadManager)
            {
                var gameObject = new GameObject();
                gameObject.name = "downLoadManager";
                downloadManager = gameObject.AddComponent<DownLoadManager>();
            }
            return downloadManager;
        }
        /// <summary>
        /// 初始化参数
        /// </summary>
        /// <param name="parames"></param>
        public void Init(ParameterData parames)
        {
            // Empty or null strings leave the configured values in place, while the two flags
            // below are always overwritten; the tutorial flag later picks which stored list and
            // which entries are used.
            if (!string.IsNullOrEmpty(parames.ipAddress))
            {
                DownloadConfigure.Instance().ipAddress = parames.ipAddress;
            }
            if (!string.IsNullOrEmpty(parames.versionFilePath))
            {
                DownloadConfigure.Instance().versionFilePath = parames.versionFilePath;
            }
            if (!string.IsNullOrEmpty(parames.assetbundleFilePath))
            {
                DownloadConfigure.Instance().assetbundleFilePath = parames.assetbundleFilePath;
            }
            DownloadConfigure.Instance().IsCachingClear = parames.IsCachingClear;
            DownloadConfigure.Instance().IsTutorial = parames.IsTutorial;
            if (!string.IsNullOrEmpty(parames.LOCAL_CSV_ROOT_PATH))
            {
                DownloadConfigure.Instance().LOCAL_CSV_ROOT_PATH = parames.LOCAL_CSV_ROOT_PATH;
            }
        }


        /// <summary>
        /// 启动下载
        /// </summary>
        public void StartDownload()
        {
            // With both lists already on disk, the stored new list is processed again without
            // fetching. Otherwise a DownLoad component on this GameObject is pointed at the
            // configured version file path, reporting bytes to OnDownBytesComplete and failures to
            // onDownLoadError.
            if (FileManager.Exists(FileManager.PathFormat("ResFileVersionInfo.csv")) && FileManager.Exists(FileManager.PathFormat("ResFileVersionInfoNew.csv")))
            {
                OnDownBytesComplete(FileManager.ReadBytes(FileManager.PathFormat(DownloadConfigure.Instance().ResFileVersionInfoNew)));
            }
            else
            {
                downLoadResFileVersionInf = gameObject.AddComponent<DownLoad>();
                downLoadResFileVersionInf.path = DownloadConfigure.Instance().versionFileDownloadPath;
                downLoadResFileVersionInf.onDownLoadError = onDownLoadError;
                downLoadResFileVersionInf.dlgOnDownBytesComplete = OnDownBytesComplete;
            }
        }
        /// <summary>
        /// 获取CSV文件
        /// </summary>
        /// <param name="bytes"></param>
        void OnDownBytesComplete(byte[] bytes)
        {
            // The shared queue and total are reset first, so a null or empty payload returns with
            // an empty queue and no callbacks fired.
            DownLoadData.downLoadList = new List<DownLoadAssetBundleInfo>();
            DownLoadData.totalDownloadSize = 0;

            if (null == bytes || bytes.Length == 0)
            {
                return;
            }
            // The bytes are saved before parsing because both the parser and the hash comparison
            // below read the file back from disk, not the array.
            ResFileVersionInfoCsvProcessor.WriteResFileVersion(bytes, DownloadConfigure.Instance().ResFileVersionInfoNew);
            try
            {
                DownloadConfigure.Instance().resFileVersionInfoNewHb = ResFileVersionInfoCsvProcessor.GetResFileVersionInfoNewHb();
            }
            catch (Exception)
            {
                // A bad row (non-numeric column or duplicate file name) makes parsing throw. It is
                // reported a second later through DownError, which Invoke calls by its name. The bad
                // list is removed, so the retry fetches the list again instead of reading it back.
                FileManager.DeleteFile(FileManager.PathFormat(DownloadConfigure.Instance().ResFileVersionInfoNew));
                Invoke("DownError", 1);
                return;
            }
            var fileHashOld = FileManager.GetFileHash(FileManager.PathFormat(DownloadConfigure.Instance().ResFileVersionInfo));
            var fileHashTutorial = FileManager.GetFileHash(FileManager.PathFormat(DownloadConfigure.Instance().ResFileVersionInfoTutorial));
            var fileHashNew = FileManager.GetFileHash(FileManager.PathFormat(DownloadConfigure.Instance().ResFileVersionInfoNew));
            // This holds when the list stored for the current mode, tutorial or regular, hashes
            // the same as the new list and that hash is not empty. Nothing has changed then, so
            // only entries flagged InitLoad are queued, and none is marked for download.
            if ((!DownloadConfigure.Instance().IsTutorial && fileHashOld == fileHashNew && !string.IsNullOrEmpty(fileHashOld)) || (DownloadConfigure.Instance().IsTutorial && fileHashTutorial == fileHashNew && !string.IsNullOrEmpty(fileHashTutorial)))
            {
                foreach (DictionaryEntry item in DownloadConfigure.Instance().resFileVersionInfoNewHb)
                {
                    var info = (ResFileVersionInfo)item.Value;
                    if (info.InitLoad)
                    {
                        DownLoadAssetBundleInfo downLoadInfo = new DownLoadAssetBundleInfo();
                        downLoadInfo.FileName = info.FileName;
                        downLoadInfo.Size = info.Size;
                        downLoadInfo.Version = info.Version;
                        downLoadInfo.InitLoad = info.InitLoad;
                        downLoadInfo.IsAssetBundle = info.IsAssetBundle;
                        DownLoadData.downLoadList.Add(downLoadInfo);
                        DownLoadData.needInitLoadData = true;
                    }
                }
                LoadAssetBundleFromCacheOrDownLoad(isNeedDwonload);
            }
            else
            {
                // Each entry is checked against its file under LocalPathWrite plus the bundle
                // suffix. For example, FileName "ui_main" is hashed at
                // persistentDataPath/Resources/Data/ui_main followed by assetBundleSuffix. Entries
                // whose tutorial flag does not match the current mode are skipped entirely.
                var path = ProjectSystemInfo.LocalPathWrite;
                foreach (DictionaryEntry item in DownloadConfigure.Instance().resFileVersionInfoNewHb)
                {
                    var info = (ResFileVersionInfo)item.Value;
                    string fullPath = path + info.FileName + DownloadConfigure.Instance().assetBundleSuffix;
                    string hashCode = FileManager.GetFileHash(fullPath);

                    DownLoadAssetBundleInfo downLoadInfo = new DownLoadAssetBundleInfo();
                    downLoadInfo.FileName = info.FileName;
                    downLoadInfo.Size = info.Size;
                    downLoadInfo.Version = info.Version;
                    downLoadInfo.InitLoad = info.InitLoad;
                    downLoadInfo.IsAssetBundle = info.IsAssetBundle;

                    // There are three outcomes per entry. Equal hash with InitLoad queues it for
                    // loading without download. Equal hash without InitLoad only adds its size to
                    // both counters. A different hash marks NeedDownLoad, queues the entry and
                    // adds to the total. Example: changed files of 100 and 300 plus an unchanged
                    // 200 give total 600 and downloaded 200.
                    if (DownloadConfigure.Instance().IsTutorial && info.IsTutorial)
                    {
                        // 是否需要加载初始化数据             
                        if (hashCode == info.HashCode && info.InitLoad)
                        {
                            DownLoadData.downLoadList.Add(downLoadInfo);
                            DownLoadData.needInitLoadData = true;
                        }
                        // 不需要加载但相同的数据
                        else if (hashCode == info.HashCode && !info.InitLoad)
                        {
                            _hasDownloadSize += downLoadInfo.Size;
                            _totalSize += downLoadInfo.Size;
                        }
                        // 不同的数据需要更新下载assetbundle
                        else if (hashCode != info.HashCode)
                        {
                            downLoadInfo.NeedDownLoad = true;
                            _totalSize += downLoadInfo.Size;
                            isNeedDwonload = true;
                            DownLoadData.downLoadList.Add(downLoadInfo);
                            if (!info.InitLoad)
                            {
                                // Add throws if this file name is already recorded in the shared
                                // dictionary.
                                DownLoadData.removeUnInitAssetBundleDictionary.Add(info.FileName, info);
                            }
                        }
                    }
                    else if (!DownloadConfigure.Instance().IsTutorial && !info.IsTutorial)
                    {
                        // 是否需要加载初始化数据
                        if (hashCode == info.HashCode && info.InitLoad)
                        {
                            DownLoadData.downLoadList.Add(downLoadInfo);
                            DownLoadData.needInitLoadData = true;
                        }
                        // 不需要加载但相同的数据
                        else if (hashCode == info.HashCode && !info.InitLoad)
                        {
                            _hasDownloadSize += info.Size;
                            _totalSize += downLoadInfo.Size;
                        }
                        // 不同的数据需要更新下载assetbundle
                        else if (hashCode != info.HashCode)
                        {
                            downLoadInfo.NeedDownLoad = true;
                            DownLoadData.downLoadList.Add(downLoadInfo);
                            if (!info.InitLoad)
                            {
                                DownLoadData.removeUnInitAssetBundleDictionary.Add(info.FileName, info);
                            }
                            _totalSize += downLoadInfo.Size;
                            isNeedDwonload = true;
                        }
                    }
                }
            }
            // With isNeedDwonload false, the bundle manager is still configured, but the download
            // page is not shown.
            LoadAssetBundleFromCacheOrDownLoad(isNeedDwonload);
        }

        /// <summary>
        /// 版本文档下载失败
        /// </summary>
        public void DownError()
        {
            // StartDownload is passed as the retry action, so a retry repeats the local-or-fetch
            // choice from the start.
            onDownLoadError(string.Empty, downLoadResFileVersionInf, StartDownload);
        }
        private void LoadAssetBundleFromCacheOrDownLoad( bool isDownload)
        {
            // An existing manager on this GameObject is reused, otherwise one is added. Callbacks
            // and the two float totals are copied onto it here, so later changes to the totals do
            // not reach it.
            downLoadAssetBundleManager = gameObject.GetComponent<DownLoadAssetBundleManager>();
            if (null == downLoadAssetBundleManager)
            {
                downLoadAssetBundleManager = gameObject.AddComponent<DownLoadAssetBundleManager>();
            }
            downLoadAssetBundleManager.onCompleteCallBack = OnCompleteCallBack;
            downLoadAssetBundleManager.onLoadCsvDataCallBack = onLoadCsvDataCallBack;
            downLoadAssetBundleManager.totalSize = _totalSize;
            downLoadAssetBundleManager.hasDownloadSize = _hasDownloadSize;
 
            downLoadAssetBundleManager.onDownLoadError = onDownLoadError;
        
            
           
            // The page delegate is optional and is only called when some entry needs downloading.
            if (isDownload && onDownloadPageView != null)
            {
                onDownloadPageView();
            }
     
        }
        /// <summary>
        /// 下载assetbundle文件
        /// </summary>
		void OnCompleteCallBack(string status)
        {
            // Any other status skips the list bookkeeping but still fires
            // AssetBundleDownloadComplete below.
            if (status.Equals(DownloadConfigure.OK))
            {
                // On success the bundle manager is destroyed and unused assets are unloaded before
                // the lists are updated.
                Destroy(gameObject.GetComponent<DownLoadAssetBundleManager>());
                Resources.UnloadUnusedAssets();
                var bytes = FileManager.ReadBytes(FileManager.PathFormat(DownloadConfigure.Instance().ResFileVersionInfoNew));
                if (null != bytes && bytes.Length > 0)
                {
                    // Copying the new list over the list for the current mode makes the next hash
                    // comparison in OnDownBytesComplete find them equal. The regular list is then
                    // re-read into resFileVersionInfoOldHb, which empties Unity's cache if that
                    // list has no rows.
                    if (DownloadConfigure.Instance().IsTutorial)
                    {
                        FileManager.WriteAllBytes(FileManager.PathFormat(DownloadConfigure.Instance().ResFileVersionInfoTutorial), bytes);
                    }
                    else
                    {
                        FileManager.WriteAllBytes(FileManager.PathFormat(DownloadConfigure.Instance().ResFileVersionInfo), bytes);
                    }
                    DownloadConfigure.Instance().resFileVersionInfoOldHb = ResFileVersionInfoCsvProcessor.GetResFileVersionInfoHb();
                }
                // The stored hash value is cleared on success even when the new list file could
                // not be read.
                DownloadConfigure.Instance().ResFileVersionInfoHashCode = string.Empty;
            }
            if (AssetBundleDownloadComplete != null)
            {
                AssetBundleDownloadComplete();
            }
        }
    }
}
