/*
 * Starts an event scenario from a check point material. The caller sets
 * m_event_check_point_material_id, and the request pairs it with the current event id. The
 * response's event character progress and event scenario data are stored before the optional
 * callback.
 */
using LitJson;
using Game.Scenario;
using Game.Common.Api;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Events.Jacket;
using UnityEngine;

public	class BELScenarioEventsStartLogic : BELGeneralAPILogic
{
	/// <summary>
	/// Must be set by the caller before SendAPIRequest; an unset value goes out as 0.
	/// </summary>
	public int m_event_check_point_material_id; 
	
	public BELScenarioEventsStartLogic ()
		: base()
	{
	}
	
	public override void SendAPIRequest ()
	{
		
		JsonData requestJson = new JsonData ();
		requestJson["m_event_id"] = EventInstance.GetInstance().currentEventId;
		requestJson["m_event_check_point_material_id"] = m_event_check_point_material_id;
		
		string json = requestJson.ToJson();
		
		this.SendAPIRequest<BELResponse>(APIs.SCENARIO_EVENTS_START, json);
		
	}
	
	public override void UpdateLocalDataAndCallDelegateFunction (object obj)
	{
		BELResponse belRes= ( obj as BELResponse);
		
		if(belRes.UPDATE_INFO != null)
		{
			PlayerDataSetter.SetCurrentEventCharacterProgress(belRes.UPDATE_INFO.current_event_character_progress);
		}
		
		ScenarioDataMediator.GetEventData(belRes);
		
		// A null callback is skipped, so the request can be fired without a listener.
		if(functionDel != null)
		{
			functionDel (!belRes.API_INFO.is_error, obj);
		}
	}
}
