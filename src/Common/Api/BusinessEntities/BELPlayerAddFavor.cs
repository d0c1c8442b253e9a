/*
 * Gives num items of item_type to the player character playerCharacterId to raise favor. The reply
 * replaces the local character group and item dictionaries, and functionDel, which must be
 * assigned, gets success from API_INFO.is_error.
 */
using LitJson;
using Game.Common.Api.Model;
using Game.Common.Data;

namespace Game.Common.Api.BusinessEntities
{
    public class BELPlayerAddFavor : BELGeneralAPILogic
    {
        public int playerCharacterId;
        public int itemType;
        public int num;

        public BELPlayerAddFavor()
		{
        }

		public override void SendAPIRequest()
		{
            JsonData data = new JsonData ();
            
            data["player_character_id"] = (int)playerCharacterId;
            data["item_type"] = (int)itemType;
            data["num"] = (int)num;
            
			
            string parameterJson = data.ToJson();
            
            this.SendAPIRequest<BELResponse>(APIs.PLAYER_ADD_FAVOR, parameterJson);      
		}
		public override void UpdateLocalDataAndCallDelegateFunction(object obj)
		{
            BELResponse belResponse = obj as BELResponse;

            PlayerDataSetter.SetPlayerCharacterGroupDictionary(belResponse.UPDATE_INFO.player_character_group_list);
            PlayerDataSetter.SetPlayerItemDictionary(belResponse.UPDATE_INFO.player_item_list);
            functionDel(!belResponse.API_INFO.is_error, obj);

		}

        
    }
}
