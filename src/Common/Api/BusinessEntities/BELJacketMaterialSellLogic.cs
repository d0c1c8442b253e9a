/*
 * Sells num units of a jacket material item. The request carries the count and the item id. The
 * reply refreshes the player, the item dictionary and the money shown in the header before both
 * callbacks run.
 */
using LitJson;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Scene;
namespace Game.Common.Api.BusinessEntities
{
	public class BELJacketMaterialSellLogic:BELGeneralAPILogic
	{
        /// <summary>
        /// A second callback, which receives the sold item after functionDel has run.
        /// </summary>
        public delegate void UpdateCallBackDelegate(BELPlayerItem playerItem);
        public UpdateCallBackDelegate UpdateCallBack;
		public BELPlayerItem playerItem;
		public int num;
		public BELJacketMaterialSellLogic ()
		{
		}
		
		public override void SendAPIRequest ()
		{
			//数据提交
			playerItem = playerItem;
			JsonData jd = new JsonData ();
			jd["num"] = num;
			jd["player_item_id"] = playerItem.id;
			
			string parameterJson = jd.ToJson(); 
			this.SendAPIRequest<BELResponse> (APIs.JACKET_SELL, parameterJson);
		}
		
		public override void UpdateLocalDataAndCallDelegateFunction (object obj)
		{
			BELResponse belResponse=obj as BELResponse;
			PlayerDataSetter.SetPlayer(belResponse.UPDATE_INFO.player);
			PlayerDataSetter.SetPlayerItemDictionary(belResponse.UPDATE_INFO.player_item_list);
			
			
			
			// The header's money is read from the updated player in the reply.
			SceneConstant.sceneContainer.header.SetMoneyNum(belResponse.UPDATE_INFO.player.money);
			
			if(functionDel!=null)
			{
				functionDel(true,obj);
			}
            if (UpdateCallBack != null)
            {
                UpdateCallBack(playerItem);
            }
		}
	}
}
