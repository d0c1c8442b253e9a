/*
 * Starts a live battle against a chosen event guest in the current event. When the server reports
 * the event open, it refreshes the player, event characters, server time, header money display and
 * own ranking, and stamps the local time of the last AP use. The callback gets the inverse of the
 * error flag whether or not the event is open.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using LitJson;

using Game.Api.Model;
using Game.Common.Data;
using Game.Common.Scene;
using Game.Common.GlobalData;
using Game.Common.Api.Model;
using Game.Common.MasterEntities;
using Game.Api.Model.PlayerSignIn;
using Game.Events.Jacket;
namespace Game.Common.Api.BusinessEntities
{
    public class BELEventLivePKLogic:BELGeneralAPILogic
	{
		public EventGuestPlayer eventGuest;
		public BELEventLivePKLogic()
		{
		}

        public override void SendAPIRequest()
        {
            JsonData jd = new JsonData();
            jd["m_event_id"]= EventInstance.GetInstance().currentEventId;
            // eventGuest must be set, since its player id picks the opponent.
            jd["guest_player_id"] = eventGuest.player_id;

            string request = jd.ToJson();

            this.SendAPIRequest<BELResponse>(APIs.EVENT_LIVE_PK, request);
        }
		
		public override void UpdateLocalDataAndCallDelegateFunction (object obj)
		{
			BELResponse response = obj as BELResponse;
			
			
			    
			    if (response.API_INFO.event_status == 0)
                {
                    PlayerDataSetter.SetPlayer(response.UPDATE_INFO.player);
                    PlayerDataSetter.SetEventCharacterDictionary(response.UPDATE_INFO.event_character_list);
                    // Copies the server's current time into the cached system info so local time
                    // checks use the post-battle value.
                    PlayerDataGetter.GetSystemInfo().current_time = response.SYSTEM_INFO.current_time;
                    // Uses the money of the player just stored, so the header matches local data.
                    SceneConstant.sceneContainer.header.SetMoneyNum(response.UPDATE_INFO.player.money);
                    PlayerDataSetter.SetOneselfEventRankingInfo(response.UPDATE_INFO.oneself_event_ranking_info);
                    // Records the local time stamp at the moment the response is handled.
                    PlayerLoginInfo.local_last_use_ap_at = Game.Util.DateTimeUtil.GetCurrentLocalTimeStamp();
                }
                if (functionDel != null)
                {
                    functionDel(!response.API_INFO.is_error, obj);
                }
		}
	}
}
