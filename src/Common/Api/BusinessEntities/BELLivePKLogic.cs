/*
 * Starts a live match against a guest player and applies the reply: player, character groups, the
 * server's current time and the header money. It also stamps local_last_use_ap_at with the current
 * local time before functionDel receives success from is_error.
 */
using LitJson;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Common.Scene;
using Game.Util;
using Game.Tutorial;
namespace Game.Common.Api.BusinessEntities
{
    public class BELLivePKLogic : BELGeneralAPILogic
    {
        public int guest_player_id;

        public BELLivePKLogic()
        {
        }

        public override void SendAPIRequest()
        {
			JsonData data = new JsonData ();
            // On tutorial page L000, a tutorial user always sends guest id 0 and guest_player_id
            // is ignored.
            if (TutorialController.getInstance().isTutorialUser && TutorialController.getInstance().currentPageNum == "L000")
            {
                data["guest_player_id"] = 0;
            }
            else
            {
                data["guest_player_id"] = guest_player_id;
            }

            string parameterJson = data.ToJson();
            
            this.SendAPIRequest<BELResponse>(APIs.LIVE_PK, parameterJson);        
        }

        public override void UpdateLocalDataAndCallDelegateFunction(object obj)
        {
            BELResponse belResponse=obj as BELResponse;
            PlayerDataSetter.SetPlayer(belResponse.UPDATE_INFO.player);
			PlayerDataSetter.SetPlayerCharacterGroupDictionary(belResponse.UPDATE_INFO.player_character_group_list);
			// Copies the server's current_time into the cached system info.
			PlayerDataGetter.GetSystemInfo().current_time = belResponse.SYSTEM_INFO.current_time;
			
			
			SceneConstant.sceneContainer.header.SetMoneyNum(belResponse.UPDATE_INFO.player.money);
			Game.Api.Model.PlayerSignIn.PlayerLoginInfo.local_last_use_ap_at=DateTimeUtil.GetCurrentLocalTimeStamp();
			
			if(functionDel!=null)		
			{											
				functionDel(!belResponse.is_error,obj);
			}  
        }
    }
}
