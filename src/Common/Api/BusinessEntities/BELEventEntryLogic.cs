/*
 * Enters a character into the current event. The event id comes from EventInstance, which
 * BELEventInfoLogic sets, so an event must be selected before sending. The response's event
 * characters, current progress and own ranking replace local data, and the callback receives
 * whether the event is open.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using LitJson;

using Game.Api.Model;
using Game.Common.Api.Model;
using Game.Common.MasterEntities;
using Game.Common.Data;
using Game.Events.Jacket;

namespace Game.Common.Api.BusinessEntities
{
	public class BELEventEntryLogic:BELGeneralAPILogic
	{
		public MEventCharacter eventCharacter;
		public BELEventEntryLogic()
		{
		}

		public override void SendAPIRequest ()
		{
			JsonData jd=new JsonData();
			jd["m_event_id"]=EventInstance.GetInstance().currentEventId;
			jd["m_event_character_id"]=eventCharacter.id;
			string request=jd.ToJson();

            SendAPIRequest<BELResponse> (APIs.EVENT_ENTRY,request);
		}
		
		public override void UpdateLocalDataAndCallDelegateFunction (object obj)
		{
			BELResponse response = obj as BELResponse;
			
			// These updates run whatever the event status is.
			PlayerDataSetter.SetEventCharacterDictionary(response.UPDATE_INFO.event_character_list);
            PlayerDataSetter.SetCurrentEventCharacterProgress (response.UPDATE_INFO.current_event_character_progress);
            PlayerDataSetter.SetOneselfEventRankingInfo (response.UPDATE_INFO.oneself_event_ranking_info);

            // An event_status of 0 means the event is open. Any other value makes the callback get
            // false, even without an error.
            bool blnOpenEvent = response.API_INFO.event_status== 0 ? true : false;
            if (functionDel != null) {
				functionDel (blnOpenEvent, obj);
			}
            
		}
	}
}
