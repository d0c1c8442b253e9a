/*
 * Fetches one page of an event's ranking. The event's character list, total page count, own
 * ranking and page entries replace local data, then the callback gets the inverse of the error
 * flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using LitJson;

using Game.Api.Model;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Common.Sound;
using Game.Common.Scene;
using Game.Common.GlobalData;
using Game.Common.MasterEntities;

using Game.Events.Jacket;

namespace Game.Common.Api.BusinessEntities
{
	public class BELEventRankingLogic:BELGeneralAPILogic
	{
	    public int eventId;
		public int pageNum;
		
		public BELEventRankingLogic()
		{
		}

		public override void SendAPIRequest ()
		{
			JsonData jd=new JsonData();
			// The event id is sent as a string, not a number.
			jd["m_event_id"]=eventId.ToString();
			// A page number of 0 leaves out pageNo entirely. For example, pageNum 3 sends pageNo
			// 3, while 0 sends no page key.
			if(pageNum!=0){
				jd["pageNo"]=pageNum;
			}
			string request=jd.ToJson();
			// Set before sending so this request uses long loading.
			longLoading = true;
            SendAPIRequest<BELResponse> (APIs.EVENT_RANKING,request);
		}
		
		public override void UpdateLocalDataAndCallDelegateFunction (object obj)
		{
			BELResponse response = obj as BELResponse;
		    
            // All four updates run before the callback and regardless of the error flag.
            PlayerDataSetter.SetEventCharacterDictionary(response.UPDATE_INFO.event_character_list);
            PlayerDataSetter.SetEventRankingTotalPage(response.UPDATE_INFO.event_ranking_total_page);
            PlayerDataSetter.SetOneselfEventRankingInfo(response.UPDATE_INFO.oneself_event_ranking_info);
            PlayerDataSetter.SetEventRankingDictionary(response.UPDATE_INFO.event_ranking_list);
            if (functionDel != null) {
				functionDel (!response.API_INFO.is_error,obj);
			}
		}
	}
}
