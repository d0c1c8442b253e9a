/*
 * Registers a new player with the server when the device has no stored player device id, and
 * otherwise reports success at once without any request. The register payload carries the entered
 * first and last name and two chosen character ids. When the response arrives, the device id it
 * returns is written to a local file and a registration KPI event is recorded before the callback
 * runs.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using LitJson;

using Game.Api.Model;
using Game.Common.Api.Model;
using Game.DownloadPlugin.Download;
using Game.DownloadPlugin.Download.Manager;


namespace Game.Common.Api.BusinessEntities
{
	public class BELAuthLogic : BELGeneralAPILogic
	{
		private const string Virgo_Player_DEVICE_ID_File_Name = "Virgo_Player_Device_Id.txt";
		/// <summary>
		/// Set to false on the register path.
		/// </summary>
		private bool isGetAccessToken = false;
		public string playerUuid;

		public BELAuthLogic ()
		{

		}

		public override void SendAPIRequest ()
		{
			// An empty or missing id is treated as an unregistered device, so only that case
			// reaches the register API.
			string currentDeviceId = Game.Util.AppSystemInfo.GetPlayerDeviceId ();
			if (string.IsNullOrEmpty (currentDeviceId)) {
				isGetAccessToken = false;
				JsonData jd = new JsonData ();
				jd ["first_name"] = GlobalData.PlayerSenceData.playerFirstName;
				jd ["last_name"] = GlobalData.PlayerSenceData.playerLastName;
				// Sends the two selected character ids in ascending order. For ids 7 and 3,
				// m_character_id_1 is 3 and m_character_id_2 is 7. At least two selections must
				// exist, or the index 1 access throws.
				if (GlobalData.PlayerSenceData.registerSelectedCharacters [0].character.id > GlobalData.PlayerSenceData.registerSelectedCharacters [1].character.id) {
					jd ["m_character_id_1"] = GlobalData.PlayerSenceData.registerSelectedCharacters [1].character.id;
					jd ["m_character_id_2"] = GlobalData.PlayerSenceData.registerSelectedCharacters [0].character.id;
				} else {
					jd ["m_character_id_1"] = GlobalData.PlayerSenceData.registerSelectedCharacters [0].character.id;
					jd ["m_character_id_2"] = GlobalData.PlayerSenceData.registerSelectedCharacters [1].character.id;
				}
				Debug.Log ("postJson:" + jd);
				var request = jd.ToJson ();
				SendAPIRequest<BELResponse> (APIs.AUTH_REGISTER, request);
			} else {
				functionDel (true, null);
			}
		}

		public override void UpdateLocalDataAndCallDelegateFunction (object obj)
		{
			BELResponse response = obj as BELResponse;
			// Stores the device id returned by the server under the fixed file name, which is the
			// value the check above reads on later calls.
			FileManager.WriteString (FileManager.PathFormat (Virgo_Player_DEVICE_ID_File_Name), response.API_INFO.device_id);
			KPICustomManager.GetInstance ().register ();
			functionDel (true, obj);
		}

    }
}
