/*
 * Lazily created single instance holding the server address, file paths and CSV options that the
 * download code reads; Instance builds it on the first call and returns the same object after
 * that.
 */
using System.Collections;

namespace Game.DownloadPlugin.Download{
	public class DownloadConfigure
	{
		/// <summary>
		/// Compared with each file's FileName to choose the CSV handler in the manager.
		/// </summary>
		public const string CSV_IPHONE = "csv";
		public const string SOUND = "sound";
		public const string ALBUM = "album";
		public const string BACKGROUND = "background";
		public const string CHARACTER = "character";
		public const string LOGO = "logo";
		public const string EFFECT = "effect";

		private static DownloadConfigure downloadConfigure;

		public string ResFileVersionInfo = "ResFileVersionInfo.csv";
		public string ResFileVersionInfoNew = "ResFileVersionInfoNew.csv";

		public string ResFileVersionInfoTutorial = "ResFileVersionInfoTutorial.csv";

		public string assetBundleSuffix = ".assetbundle";
		public string ResFileVersionInfoHashCode = string.Empty;

		public string ipAddress;
		public string versionFilePath;
		public string assetbundleFilePath;
		public bool IsCachingClear;
		public bool IsTutorial;

		/// <summary>
		/// Status string passed to onCompleteCallBack when all downloads finish.
		/// </summary>
		public static string OK = "ok";

		public string versionFileDownloadPath
		{ 
			get
			{
				// Plain concatenation with no separator added, so ipAddress or the path must
				// supply any '/' between them; assetBundleDownloadPath works the same way.
				return ipAddress + versionFilePath;
			}
		}

		public string assetBundleDownloadPath
		{ 
			get
			{
				return ipAddress + assetbundleFilePath;
			}
		}

		public Hashtable resFileVersionInfoNewHb;
		public Hashtable resFileVersionInfoOldHb;

		//--カスタム　　ローカル起動
		/// <summary>
		/// filemaker用: csv をﾛｰｶﾙから読み込む
		/// </summary>
		public bool read_local_csv=true;
		/// <summary>
		/// customProcess用: csv のﾛｰｶﾙパス
		/// </summary>
		public string LOCAL_CSV_ROOT_PATH="masterCsv/";

		public static DownloadConfigure Instance()
		{
			if (downloadConfigure == null)
			{
				downloadConfigure = new DownloadConfigure();
			}

			return downloadConfigure;
		}
	}
}
