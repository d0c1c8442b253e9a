using System.Timers;
using UnityEngine;

namespace Game.DownloadPlugin.Download
{
    /// <summary>
    /// 工程的系统信息
    /// </summary>
    public class ProjectSystemInfo
    {
        public static readonly string LocalPath = "file://" + Application.persistentDataPath + "/Resources/Data/";
        public static readonly string LocalPathWrite = Application.persistentDataPath + "/Resources/Data/";
        public static string GetDataPath(string fileName )
        {
            return LocalPath + fileName;
        }
    }
}
