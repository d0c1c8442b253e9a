using Game.DownloadPlugin.Common.Download;
using Game.DownloadPlugin.Download.Model;
using UnityEngine;
using Csv;

namespace Game.DownloadPlugin.Download.delegates
{
    /// <summary>
    /// 委托常量类
    /// </summary>
	public class DelegateConstants
    {
        /// <summary>
        /// 获取AssetBundle
        /// </summary>
        /// <param name="assetBundle"></param>
        public delegate void DlgOnDownAssetBundleComplete(AssetBundle assetBundle);

        /// <summary>
        /// 获取Assets字节流文件回调
        /// </summary>
        /// <param name="bytes"></param>
        public delegate void DlgOnDownBytesComplete(byte[] bytes);

        /// <summary>
        /// 资源文件下载完成后的委托
        /// </summary>
        /// <param name="str"></param>
        public delegate void DlgOnAssetBundleComplete(string str);
        /// <summary>
        /// 下载管理类进度条委托
        /// </summary>
        /// <param name="progress"></param>
        public delegate void onProgressChange(float progress);
        /// <summary>
        /// 版本文档下载失败的委托
        /// </summary>
        public delegate void VersionFileDownLoadError();
        /// <summary>
        /// 资源下载完成的委托
        /// </summary>
        public delegate void AssetBundleDownloadCompleteDelegate();
        /// <summary>
        /// 下载出错时的回调
        /// </summary>
        public delegate void DownLoadErrorCallback(string error, DownLoad download, VersionFileDownLoadError versionFileDownLoadError = null);
        /// <summary>
        /// 加载获取本地Csv数据的回调
        /// </summary>
        public delegate void onLoadCsvDataManager(string csvName, CachedCsvReader cachedCsvReader);
        /// <summary>
        /// 开始更新时显示下载页面的委托
        /// </summary>
        public delegate void DownloadPageViewLoad();
    }
}
