/*
 * Reads resource version lists stored as CSV on local storage into Hashtables keyed by file name,
 * and writes or empties those lists. Each getter resolves one configured file name through
 * FileManager.PathFormat, reads the whole file as a string and hands it to the row parser, which
 * builds one ResFileVersionInfo per record. A missing or blank file yields an empty table rather
 * than an error, while a malformed row makes the parser throw. ClearCaching empties the regular
 * and tutorial lists together with Unity's AssetBundle cache.
 */
using Game.DownloadPlugin.Download.Manager;
using Game.DownloadPlugin.Download;
using Game.DownloadPlugin.Download.Model;
using System.IO;

namespace Game.DownloadPlugin.Common.Download.Processor
{
    using System;
    using UnityEngine;
    using System.Collections;

    /// <summary>
    /// 资源版本信息读取类
    /// </summary>
    public class ResFileVersionInfoCsvProcessor
    {
        public static Hashtable GetResFileVersionInfoHb()
        {
            Hashtable hb = getResFileVersion(DownloadConfigure.Instance().ResFileVersionInfo);
            // An empty regular list, whether missing, blank or without rows, also wipes Unity's
            // AssetBundle cache, so no cached bundles remain once no list describes them.
            if(hb.Count==0)
            {
                Caching.CleanCache();
            }
            return hb;
        }

        public static Hashtable GetResFileVersionInfoNewHb()
        {
            return getResFileVersion(DownloadConfigure.Instance().ResFileVersionInfoNew);
        }

        public static Hashtable GetResFileVersionInfoTutorilHb()
        {
            return getResFileVersion(DownloadConfigure.Instance().ResFileVersionInfoTutorial);
        }

        private static Hashtable getResFileVersion(string FileName)
        {
            Hashtable hb = new Hashtable();
            if (FileManager.Exists(FileManager.PathFormat(FileName)))
            {
                string str = FileManager.ReadString(FileManager.PathFormat(FileName));
                if (!string.IsNullOrEmpty(str))
                {
                    Csv.CachedCsvReader csvFile = new Csv.CachedCsvReader(new StringReader(str), true);
                    hb = GetResFileVersionInfoHb(csvFile);
                    csvFile.Dispose();
                }
            }
            return hb;
        }

        public static void WriteResFileVersion(byte[] bytes, string fileName)
        {
            FileManager.WriteAllBytes(FileManager.PathFormat(fileName), bytes);
        }

        /// <summary>
        /// 读取CSV资源文件
        /// </summary>
        public static Hashtable GetResFileVersionInfoHb(Csv.CachedCsvReader csv)
        {
            Hashtable hb = new Hashtable();
            while (csv.ReadNextRecord())
            {
                // Columns are positional: name, size, version, three 0/1 flags, then hash. For
                // example, row "ui_main,2048,3,1,1,0,abc" gives Size 2048, Version 3, InitLoad and
                // IsAssetBundle true, and IsTutorial false. Any flag value other than 1 reads as
                // false, and a non-numeric number column throws from int.Parse.
                ResFileVersionInfo resFileVersionInfo = new ResFileVersionInfo();
                resFileVersionInfo.FileName = csv[0];
                resFileVersionInfo.Size = int.Parse(csv[1]);
                resFileVersionInfo.Version = int.Parse(csv[2]);
                resFileVersionInfo.InitLoad = int.Parse(csv[3]) == 1;
                resFileVersionInfo.IsAssetBundle = int.Parse(csv[4]) == 1;
                resFileVersionInfo.IsTutorial = int.Parse(csv[5]) == 1;
                resFileVersionInfo.HashCode = csv[6];
                // Hashtable.Add throws on a repeated key, so each file name may appear only once
                // per list.
                hb.Add(resFileVersionInfo.FileName, resFileVersionInfo);
            }
            return hb;
        }
        /// <summary>
        /// 清除缓存文件
        /// </summary>
        public static void ClearCaching()
        {
            // Writing zero bytes leaves each list present but empty, which later reads turn into
            // an empty table; the stored hash is cleared and IsCachingClear is set alongside.
            WriteResFileVersion(new byte[0], DownloadConfigure.Instance().ResFileVersionInfoTutorial);
            WriteResFileVersion(new byte[0], DownloadConfigure.Instance().ResFileVersionInfo);
            DownloadConfigure.Instance().ResFileVersionInfoHashCode = string.Empty;
            DownloadConfigure.Instance().IsCachingClear = true;
            Caching.CleanCache();
        }
    }
}
