/*
 * Loads info for one event id. On response it records that id as the current event, refreshes
 * local event character, progress and ranking data only while the event is open, and always
 * reports true.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using LitJson;

using Game.Api.Model;
using Game.Common.Api.Model;
using Game.Common.MasterEntities;
using Game.Common.Data;
using Game.Common.Scene;
using Game.Events.Jacket;

namespace Game.Common.Api.BusinessEntities
{
	public class BELEventInfoLogic:BELGeneralAPILogic
	{
		public int m_event_id;
		public BELEventInfoLogic()
		{
		}

		public override void SendAPIRequest ()
		{
			JsonData jd=new JsonData();
			jd["m_event_id"]=m_event_id;
			string request=jd.ToJson();

            SendAPIRequest<BELResponse> (APIs.EVENT_INFO,request);
		}
		
		public override void UpdateLocalDataAndCallDelegateFunction (object obj)
		{
			BELResponse response = obj as BELResponse;
            // Set even when the event is closed, so later event requests that read currentEventId
            // target this event.
            EventInstance.GetInstance().currentEventId = m_event_id;

            // Status 0 is the only open state. A closed event leaves the earlier local event data
            // untouched.
            bool blnOpenEvent = response.API_INFO.event_status == 0 ? true : false;
            if (blnOpenEvent)
            {
                PlayerDataSetter.SetEventCharacterDictionary(response.UPDATE_INFO.event_character_list);
                PlayerDataSetter.SetCurrentEventCharacterProgress(response.UPDATE_INFO.current_event_character_progress);
                PlayerDataSetter.SetOneselfEventRankingInfo(response.UPDATE_INFO.oneself_event_ranking_info);
            }
		    

            if (functionDel != null)
			{ 
				// Always true here, so callers must inspect the response to tell whether the event
				// is closed.
				functionDel(true,obj);
			}
            
		}
	}

}
