/*
 * Holds start-up settings that Init copies into DownloadConfigure, where empty strings keep
 * existing values.
 */
namespace Game.DownloadPlugin.Download.Model
{
    using UnityEngine;

    public class ParameterData
    {
        public string ipAddress;
        public string versionFilePath;
        public string assetbundleFilePath;
        public bool IsCachingClear;
        public bool IsTutorial;
        public string LOCAL_CSV_ROOT_PATH;
    }
}
