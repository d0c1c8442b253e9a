/*
 * Moves an account to this device using a migration code and password. On a response without
 * error, a player uuid is generated, the device id is overwritten with the one the server returns,
 * and tutorial state is restored. The callback then receives the inverse of the error flag in
 * every case.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using LitJson;

using Game.Api.Model;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Common.MasterEntities;
using Game.DownloadPlugin.Download.Manager;
using Game.Common.Scene;
using Game.Util;
using Game.Tutorial;

namespace Game.Common.Api.BusinessEntities
{
	public class BELDeviceMigrationLogic:BELGeneralAPILogic
	{
		public int migration_code;
		
		public string password;
		
		public BELDeviceMigrationLogic()
		{
		}

		public override void SendAPIRequest ()
		{
			JsonData jd=new JsonData();
			jd["migration_code"]=migration_code;
			jd["password"]=password;
			string request=jd.ToJson();
            SendAPIRequest<BELResponse> (APIs.DEVICE_MIGRATION,request);
		}
		
		public override void UpdateLocalDataAndCallDelegateFunction (object obj)
		{
			BELResponse response = obj as BELResponse;
            if (!response.API_INFO.is_error)
            {
                // Runs before the device id override.
                string playerUuid = AppSystemInfo.PlayerUuidGenerate();
                AppSystemInfo.PlayerDeviceOveride (response.API_INFO.device_id);
				// A status of 0 from the server maps to the value returned by
				// GetAllTutorialValue(). Any other status is stored as it is, so status 5 sets 5.
				TutorialController.getInstance().currentTutorialValue = response.API_INFO.tutorial_status == 0 ? TutorialController.getInstance().GetAllTutorialValue() : response.API_INFO.tutorial_status;
				// A migrated account is never treated as a tutorial user.
				TutorialController.getInstance().isTutorialUser = false;
            }
            if (functionDel != null)
            {
                functionDel (!response.API_INFO.is_error,obj);
			}
		}
	}
	
}
