/*
 * Signs the player in with the stored uuid and device id, then rebuilds local player data from the
 * typed PlayerSignInResponse.
 */
using System;
using LitJson;
using UnityEngine;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Data;
using Game.Common.Util;
using Game.Util;


namespace Game.Common.Api.BusinessEntities
{
    public class BELPlayerSigninLogic : BELGeneralAPILogic
    {
        public BELPlayerSigninLogic()
            : base()
        {
        }

        public override void SendAPIRequest()
        {

            JsonData requestJson = new JsonData();
            // Both identifiers come from local state, so PlayerData.playerUuid must be populated
            // before sending.
            requestJson["uuid"] = PlayerData.playerUuid;
            requestJson["device_id"] = AppSystemInfo.GetPlayerDeviceId();

            string json = requestJson.ToJson();

            this.SendAPIRequest<PlayerSignInResponse>(APIs.PLAYER_SIGNIN, json);

        }

        public override void UpdateLocalDataAndCallDelegateFunction(object obj)
        {
            Screen.sleepTimeout = (int)SleepTimeout.SystemSetting;
            // The pending notification batch is cancelled before a new one is sent.
            LocalNotificationManager.Instance().CancleMessageBatch();
            LocalNotificationManager.Instance().SendMessageBatch();

            // PlayerData.Init takes the whole typed response; the two fields below are also read
            // straight from it and require UPDATE_INFO.player to be present.
            PlayerData.Init(obj as PlayerSignInResponse);
            PlayerLoginInfo.local_last_use_ap_at = (obj as PlayerSignInResponse).UPDATE_INFO.player.player_login_info.last_use_ap_at;
            // For a numeric debug_player, any non-zero value turns the debug flag on.
            GameConstant.IS_DEBUGPLAYER = Convert.ToBoolean((obj as PlayerSignInResponse).UPDATE_INFO.player.debug_player);
            KPICustomManager.GetInstance(null).login();
            // Success is reported unconditionally.
            functionDel(true, obj);
        }
    }
}
