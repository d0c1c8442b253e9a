/*
 * Sends a recover request built from itemType and num, adding itemId only for one item type. It
 * writes the returned player and item list back to the local store.
 */
using Game.Common.Api.Model;
using Game.Common.Data;
using LitJson;


namespace Game.Common.Api.BusinessEntities
{
	public	class BELRecoverLogic : BELGeneralAPILogic
	{
		public int itemType;
		public int num;
		public int itemId;

		public BELRecoverLogic ()
			: base()
		{
		}

		public override void SendAPIRequest ()
		{

			JsonData requestJson = new JsonData ();

			// Example: itemType 8, itemId 5 and num 2 send m_item_id 5, item_type 8 and num 2,
			// while itemType 3 sends only item_type and num and ignores itemId.
			if(itemType == 8){
				requestJson["m_item_id"] =itemId;
			}
			requestJson["item_type"] = itemType;
			requestJson["num"] = num;

			string json = requestJson.ToJson();
			
			this.SendAPIRequest<BELResponse>(APIs.RECOVER, json);

		}

		public override void UpdateLocalDataAndCallDelegateFunction (object obj)
		{
			 BELResponse belRes= ( obj as BELResponse);
			 // Player and items are overwritten before the callback, regardless of
			 // API_INFO.is_error.
			 PlayerDataSetter.SetPlayer((obj as BELResponse).UPDATE_INFO.player);
			 PlayerDataSetter.SetPlayerItemDictionary((obj as BELResponse).UPDATE_INFO.player_item_list);
			 functionDel(!belRes.API_INFO.is_error, obj);
		}

	}
}
