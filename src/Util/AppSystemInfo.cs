/*
 * Holds the names of local data files and resolves per-player identifiers stored through
 * FileManager. GetPlayerUuid reads the uuid file and writes a new GUID when the file is missing or
 * empty, so it never returns an empty string, while PlayerUuidGenerate always replaces the stored
 * uuid. The device id is only read here, returning empty when its file is absent, and
 * PlayerDeviceOveride writes it. The version-file hash is computed on demand and kept in a static
 * field.
 */
namespace Game.Util
{
	using Game.DownloadPlugin.Download.Manager;
	using System;
	using UnityEngine;

	public class AppSystemInfo
	{
		public const  string Virgo_Player_UUID_File_Name = "Virgo_Player_uuid.txt";
		public const  string Virgo_Player_DEVICE_ID_File_Name = "Virgo_Player_Device_Id.txt";

		public const string ResFileVersionInfo = "ResFileVersionInfo.csv";
		public const string ResFileVersionInfoNew = "ResFileVersionInfoNew.csv";
		public const string ResFileVersionInfoTutorial = "ResFileVersionInfoTutorial.csv";

		/// <summary>
		/// LocalPath is a file URL for URL-based loading through GetDataPath, while LocalPathWrite
		/// is the plain directory path.
		/// </summary>
		public readonly static string LocalPath = "file://" + Application.persistentDataPath + "/Resources/Data/";
		public readonly static string LocalPathWrite = Application.persistentDataPath + "/Resources/Data/";

		public static string ResFileVersionInfoHashCode = string.Empty;


		public static string GetDataPath (string fileName)
		{
			return LocalPath + fileName;
		}

		/// <summary>
		/// プレイヤーのデバイスidを取得
		/// </summary>
		/// <returns>The player device identifier.</returns>
		public static string GetPlayerDeviceId ()
		{
			string playerDeviceIdStr = string.Empty;
			if (FileManager.Exists (FileManager.PathFormat (Virgo_Player_DEVICE_ID_File_Name))) {
				playerDeviceIdStr = FileManager.ReadString (FileManager.PathFormat (Virgo_Player_DEVICE_ID_File_Name));
			}

			return playerDeviceIdStr;
		}



		/// <summary>
		/// プレイヤーのuuidを取得
		/// </summary>
		/// <returns>The player uuid.</returns>
		public static String GetPlayerUuid ()
		{
			String uuid = string.Empty;
			if (FileManager.Exists (FileManager.PathFormat (Virgo_Player_UUID_File_Name))) {
				uuid = FileManager.ReadString (FileManager.PathFormat (Virgo_Player_UUID_File_Name));

				if (string.IsNullOrEmpty (uuid)) {
					uuid = Guid.NewGuid ().ToString ();
					FileManager.WriteString (FileManager.PathFormat (Virgo_Player_UUID_File_Name), uuid);
				}
			} else {
				uuid = Guid.NewGuid ().ToString ();
				FileManager.WriteString (FileManager.PathFormat (Virgo_Player_UUID_File_Name), uuid);
			}

			return uuid;
		}

		/// <summary>
		/// uuid生成
		/// </summary>
		/// <returns>The generate.</returns>
		public static String PlayerUuidGenerate ()
		{
			String uuidstr = Guid.NewGuid ().ToString ();
			FileManager.WriteString (FileManager.PathFormat (Virgo_Player_UUID_File_Name), uuidstr);

			// The method returns the value read back from the file rather than uuidstr.
			return FileManager.ReadString (FileManager.PathFormat (Virgo_Player_UUID_File_Name));
		}

		/// <summary>
		/// プレイヤーのデバイスidを上書き
		/// </summary>
		/// <param name="deviceId">Device identifier.</param>
		public static void PlayerDeviceOveride (string deviceId)
		{
			// Empty or null ids are ignored, so an existing device id is never cleared here.
			if (string.IsNullOrEmpty (deviceId))
				return;
			FileManager.WriteString (FileManager.PathFormat (Virgo_Player_DEVICE_ID_File_Name), deviceId);
		}

		public static string HashCodeForVesionFile 
		{
			get
			{
				// An empty cache is recomputed on each get, so while the file is missing every get
				// checks again; setting the property to empty forces a new hash.
				if (!string.IsNullOrEmpty(ResFileVersionInfoHashCode))
				{
					return ResFileVersionInfoHashCode;
				}
				if (FileManager.Exists (FileManager.PathFormat (ResFileVersionInfo)))
				{
					Debuger.Log ("file exist");
					ResFileVersionInfoHashCode = FileManager.GetFileHash (FileManager.PathFormat (ResFileVersionInfo));
					Debuger.Log ("hashCode:" + ResFileVersionInfoHashCode);
				}

				return ResFileVersionInfoHashCode;
			}
			set
			{
				ResFileVersionInfoHashCode = value;
			}
		}

		public static bool IsCachingClear  = false;
	}


	public class CSVReaderException:System.ApplicationException
	{
		public CSVReaderException (string message) : base (message)
		{
			
		}
	}

}
