using UnityEngine;
using Game.Api.Scene.User;
using UnityEngine.EventSystems;

using P31RestKit.BusinessEntities;
using P31RestKit.Common.BusinessEntities;
using P31RestKit.Common.APIException;
using Newtonsoft.Json;
using P31RestKit.Core;
using P31RestKit.Common;
using LitJson;

using Game.Api.API;
using Game.Api.Model;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Common.Funciton;
using Game.Common.Sound;
using Game.Common.UIWidget;
using Game.Common.Scene;
using Game.Common.Scene.GameUI;
using Game.Common.GlobalData;
using Game.Common.MasterEntities;

using Game.Common.Scene.Event;
using UnityEngine.Analytics;
using Game.Events.BusinessEntities;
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
			// The event id is sent as a string, while other handlers send it as a number.
			jd["m_event_id"]=eventId.ToString();
			// Page 0 leaves pageNo out, so the server's default page is used.
			if(pageNum!=0){
				jd["pageNo"]=pageNum;
			}
			string request=jd.ToJson();
			longLoading = true;
            SendAPIRequest<BELResponse> (APIs.EVENT_RANKING,request);
		}
		
		/// <summary>
		/// The total page count and the ranking list are replaced together, so paging stays
		/// consistent with the page shown.
		/// </summary>
		public override void UpdateLocalDataAndCallDelegateFunction (object obj)
		{
			BELResponse response = obj as BELResponse;
		    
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
