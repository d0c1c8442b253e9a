/*
 * Sends the same system-info update request as BELUpdateSystemInfoLogic but changes no local
 * player data. It only passes the response object on to the caller's callback.
 */
using System;
using UnityEngine;
using LitJson;
using Game.Common.Api.Model;

namespace Game.Common.Api.BusinessEntities
{
    public class BELUpdateSystemInfoLogicBefor : BELGeneralAPILogic
    {
        public BELUpdateSystemInfoLogicBefor()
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
            if (functionDel != null)
            {
                // Always reports true, so a caller that needs to detect errors must inspect obj
                // itself.
                functionDel(true, obj);
            }
        }
    }
}
