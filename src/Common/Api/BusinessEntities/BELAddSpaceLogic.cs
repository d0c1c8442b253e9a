/*
 * Asks the server for extra capacity. The caller sets itemType and num, and SendAPIRequest posts
 * them to ADD_SPACE. The response handler then copies the new jacket limit and item list into
 * local player data before reporting to functionDel.
 */
using System;
using LitJson; 
using Game.Common.Api.Model;
using Game.Common.Data;

namespace Game.Common.Api.BusinessEntities
{
    public class BELAddSpaceLogic : BELGeneralAPILogic
    {
        public int itemType;
        public int num;
        public BELAddSpaceLogic ()
        {
        }


        public override void SendAPIRequest()
        {
            JsonData data = new JsonData();
            data["item_type"] = itemType;
            data["num"] = num;

            string jsonString = data.ToJson();
            SendAPIRequest<BELResponse> (APIs.ADD_SPACE, jsonString);
        }

        public override void UpdateLocalDataAndCallDelegateFunction (Object obj)
        {
            BELResponse resp = obj as BELResponse;
            PlayerDataSetter.SetPlayerJacketLimit(resp.UPDATE_INFO.player_jacket_limit);
            PlayerDataSetter.SetPlayerItemDictionary(resp.UPDATE_INFO.player_item_list);
            // Success is the negation of is_error, and the player data above is written even when
            // the server reports an error.
            functionDel (!resp.API_INFO.is_error, obj);
        }

    }
}
