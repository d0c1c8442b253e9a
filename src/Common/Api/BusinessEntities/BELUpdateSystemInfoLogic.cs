/*
 * Requests the system-info update endpoint, then copies the server's current time from the
 * response into the locally cached system info and reports back through the callback.
 * SendAPIRequest builds the JSON body and sends it through the base class's generic send, typed
 * for BELResponse. UpdateLocalDataAndCallDelegateFunction consumes that response.
 */
using Debug = UnityEngine.Debug;
using System;
using UnityEngine;
using LitJson;
using Game.Common.Api.Model;
using Game.Common.Data;

namespace Game.Common.Api.BusinessEntities
{
    public class BELUpdateSystemInfoLogic : BELGeneralAPILogic
    {
        public BELUpdateSystemInfoLogic()
        {
        }
        public override void SendAPIRequest()
        {
            //リクエストパラメータ
            JsonData jsonApiParam = new JsonData();
            jsonApiParam[""] = "";
            string requestBodyJsonStr = jsonApiParam.ToJson();

            SendAPIRequest<BELResponse>(APIs.UPDATE_SYSTEM_INFO, requestBodyJsonStr);
        }
        public override void UpdateLocalDataAndCallDelegateFunction(System.Object obj)
        {
            BELResponse bELResponse = obj as BELResponse;
            // Only current_time is copied, so the other cached system info fields stay as they
            // were.
            if(obj != null && bELResponse.SYSTEM_INFO != null){
                PlayerDataGetter.GetSystemInfo().current_time = bELResponse.SYSTEM_INFO.current_time;    
            }
            if (functionDel != null)
            {
                // Success is always reported as true here, whatever the response's error flag
                // says.
                functionDel(true, obj);
            }
        }
    }
}
