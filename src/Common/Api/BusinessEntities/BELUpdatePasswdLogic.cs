/*
 * Updates the device password by sending passwd, stores the returned player, then calls the
 * optional callback.
 */
using Game.Common.Data;
using LitJson;
using Game.Common.Api.Model;
using UnityEngine;
using Game.Common.Util;
using Game.Common;

namespace Game.Common.Api.BusinessEntities
{
    public class BELUpdatePasswdLogic : BELGeneralAPILogic
    {

        /// <summary>
        /// Set before SendAPIRequest; sent unchanged under the password key.
        /// </summary>
        public string  passwd;

        public BELUpdatePasswdLogic() : base()
        {
        }

        public override void SendAPIRequest()
        {
            JsonData requestJson = new JsonData();
            requestJson["password"] = passwd;
            var json = requestJson.ToJson();
            this.SendAPIRequest<BELResponse>(APIs.DEVICE_PASSWD_UPDATE, json);


        }
      

        public override void UpdateLocalDataAndCallDelegateFunction(object obj)
        {
            var belRes = obj as BELResponse;
            // The player is written even on error, so every response must carry UPDATE_INFO.
            PlayerDataSetter.SetPlayer(belRes.UPDATE_INFO.player);
            if (functionDel != null)
            {
                functionDel(!belRes.API_INFO.is_error, obj);
            }

        }
    }
}
