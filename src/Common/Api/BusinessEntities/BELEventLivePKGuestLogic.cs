/*
 * Fetches the list of guest players for the current event. If the event is open, it stores the
 * list and its count, then clears the record of guests already fought, and always reports success.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using LitJson;

using Game.Api.Model;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Common.MasterEntities;
using Game.Common.GlobalData;
using Game.Events.Jacket;
using Game.Common.Scene;
using Game.Tutorial;

namespace Game.Common.Api.BusinessEntities
{
	public class BELEventLivePKGuestLogic:BELGeneralAPILogic
	{
		public BELEventLivePKGuestLogic()
		{
		}

        public override void SendAPIRequest()
        {
            JsonData jd = new JsonData();
            jd["m_event_id"] = EventInstance.GetInstance().currentEventId;

            string request = jd.ToJson();
            // Set before sending so the request runs with the long-loading flag.
            this.longLoading = true;
            this.SendAPIRequest<BELResponse>(APIs.EVENT_LIVE_GUEST, request);
        }
		
		public override void UpdateLocalDataAndCallDelegateFunction (object obj)
		{
			BELResponse response = obj as BELResponse;

		    if (response.API_INFO.event_status == 0)
		    {
                // A null list counts as 0 guests, and the list is stored alongside the count.
                PlayerSenceData.eventTotalNum = response.UPDATE_INFO.event_guest_player_list == null ? 0 : response.UPDATE_INFO.event_guest_player_list.Count; ;
                PlayerDataSetter.SetEventGuestPlayer(response.UPDATE_INFO.event_guest_player_list);
            }
			
            // Cleared on every response, even a closed event, so the fought-guest record restarts
            // with each new fetch.
            PlayerSenceData.eventHadPKGuestList.Clear();
			
            if (functionDel != null) {
				functionDel (true, obj);
			}
		}
	}
}
