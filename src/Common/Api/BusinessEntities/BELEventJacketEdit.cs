/*
 * Saves the jacket design of an event character for the current event. Each material slot is sent
 * by its material id. The body and face slots must be set, while the making, background, logo and
 * effect slots may be null. On response, the event character list is replaced and the callback
 * gets the inverse of the response-level error flag.
 */
using UnityEngine;
using System;
using UnityEngine.EventSystems;

using LitJson;

using Game.Api.Model;
using Game.Common.Api.Model;
using Game.Common.Sound;
using Game.Common.MasterEntities;
using Game.Common.Data;
using Game.Common.Scene;
using Game.Events.Jacket;

namespace Game.Common.Api.BusinessEntities
{
	public class BELEventJacketEdit:BELGeneralAPILogic
	{
	    public int m_event_id;
		public Game.Common.Api.Model.BELEventPlayerCharacter eventCharacter;
		public BELEventJacketEdit()
		{
		}
		
		public override void SendAPIRequest ()
		{

			JsonData jd=new JsonData();
            // The event id comes from EventInstance, not from the m_event_id field.
            jd["m_event_id"] = EventInstance.GetInstance().currentEventId;
            jd["event_character_id"]=eventCharacter.id;
            // Body and face materials are read without null checks, so both must be assigned
            // before sending.
            jd["body_m_jacket_material_id"] = eventCharacter.bodyJacketMaterial.id;
            jd["face_m_jacket_material_id"] = eventCharacter.faceJacketMaterial.id;
            // A null optional slot is sent as id 0. For example, no logo gives
            // logo_m_jacket_material_id 0.
            jd["making_m_jacket_material_id"] = eventCharacter.makingJacketMaterial == null ? 0 : eventCharacter.makingJacketMaterial.id;
            jd["background_m_jacket_material_id"] = eventCharacter.backgroundJacketMaterial == null ? 0 : eventCharacter.backgroundJacketMaterial.id;
            jd["logo_m_jacket_material_id"] = eventCharacter.logoJacketMaterial == null ? 0 : eventCharacter.logoJacketMaterial.id;
            jd["effect_m_jacket_material_id"] = eventCharacter.effectJacketMaterial == null ? 0 : eventCharacter.effectJacketMaterial.id;
            string request = jd.ToJson();
            Debuger.Log("post String is " + request);
            SendAPIRequest<BELResponse> (APIs.EVENT_JACKET_EDIT,request);
		}
		
		public override void UpdateLocalDataAndCallDelegateFunction (object obj)
		{
			BELResponse response = obj as BELResponse;
			
			// The list is replaced even when the response reports an error.
			PlayerDataSetter.SetEventCharacterDictionary(response.UPDATE_INFO.event_character_list);
			if (functionDel != null) {
				// Reads is_error on the response itself rather than on API_INFO.
				functionDel (!response.is_error,obj);
			}
			
		}
	}
}
