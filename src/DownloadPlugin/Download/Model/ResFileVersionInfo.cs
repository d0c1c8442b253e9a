/*
 * Describes one row of a resource version list as the CSV parser fills it, plus a per-download
 * record adding a change flag.
 */
namespace Game.DownloadPlugin.Download.Model
{
    using UnityEngine;

    /// <summary>
    /// 资源版本信息类
    /// </summary>
    public class ResFileVersionInfo
    {
        //资源文件名称
        public string FileName;
        //资源文件大小
        public int Size;
        //资源文件版本
        public int Version;
        //是否游戏启动时就处于初始化加载（new DownLoadData().InitDownLoadDataCsv中有相关逻辑定义）
        public bool InitLoad;
        //是否需要重新下载 
        public bool NeedDownLoad;
        //是否是AssetBundle
        public bool IsAssetBundle;
        // 是否是新手
        public bool IsTutorial;
        /// <summary>
        /// Compared with the hash of the file on disk to decide whether it must be downloaded.
        /// </summary>
        public string HashCode;
    }
    public class DownLoadAssetBundleInfo : ResFileVersionInfo
    {
        //是否更新资源，用出下载资源版本文件
        public bool IsChanged;
    }
}
