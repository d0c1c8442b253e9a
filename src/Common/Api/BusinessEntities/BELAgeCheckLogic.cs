/*
 * Sends the chosen age range to AGE_CHECK and replaces the local player record with the one the
 * server returns.
 */
using System;
using LitJson; 
using Game.Common.Api.Model;
using Game.Common.Data;

namespace Game.Common.Api.BusinessEntities
{
    public class BELAgeCheckLogic : BELGeneralAPILogic
    {
        public int age_range;
        public BELAgeCheckLogic ()
        {
        }


        public override void SendAPIRequest()
        {
            JsonData data = new JsonData();
            data["age_range"] = age_range;
            string jsonString = data.ToJson();
            SendAPIRequest<BELResponse> (APIs.AGE_CHECK, jsonString);
        }

        public override void UpdateLocalDataAndCallDelegateFunction (Object obj)
        {
            BELResponse resp = obj as BELResponse;
            PlayerDataSetter.SetPlayer(resp.UPDATE_INFO.player);


            if (functionDel != null) {
                // This always reports true without looking at API_INFO.is_error, and it skips the
                // call when no delegate is set.
                functionDel (true, obj);
            }
        }
    }
}
