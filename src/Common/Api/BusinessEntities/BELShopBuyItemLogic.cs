/*
 * Buys an item from the shop by shop id and quantity. On success, the returned player and item
 * list replace the cached ones, then the optional callback runs.
 */
using Game.Common.Api.Model;
using Game.Common.Data;
using LitJson;

namespace Game.Common.Api.BusinessEntities
{
	public	class BELShopBuyItemLogic : BELGeneralAPILogic
	{
		public int itemShopId;
		/// <summary>
		/// Sent as the num field with no range check here, so 0 or negative values reach the server
		/// unchanged.
		/// </summary>
		public int buyNum;

		public BELShopBuyItemLogic ()
			: base()
		{
		}

		public override void SendAPIRequest ()
		{
			
			JsonData requestJson = new JsonData ();
			requestJson["m_item_shop_id"] = itemShopId;
			requestJson["num"] = buyNum;
			string json = requestJson.ToJson();
			
			this.SendAPIRequest<BELResponse>(APIs.SHOP_BUY_ITEM, json);
			
		}
		
		public override void UpdateLocalDataAndCallDelegateFunction (object obj)
		{
			
			BELResponse belRes= ( obj as BELResponse);
			// On error, neither player nor items are touched.
			if(!belRes.API_INFO.is_error){
				PlayerDataSetter.SetPlayer(belRes.UPDATE_INFO.player);
				PlayerDataSetter.SetPlayerItemDictionary(belRes.UPDATE_INFO.player_item_list);
			}
			if(functionDel != null)
			{
				functionDel (!belRes.API_INFO.is_error, obj);
			}      
			
		}
	}
}
