/*
 * Submits a vote ranking entry. Every field of the caller-supplied BELVoteRankingEntryBody is
 * copied into the request under the same key. On success, the returned vote ranking info replaces
 * the cached one before the optional callback.
 */
using Game.Common.Api.Model;
using Game.Common.Data;
using LitJson;

namespace Game.Common.Api.BusinessEntities
{
	public	class BELRankingVoteEntryLogic : BELGeneralAPILogic
	{

		/// <summary>
		/// Must be assigned before SendAPIRequest; a null body throws on the first field read.
		/// </summary>
		public BELVoteRankingEntryBody rankingEntryBody;
		public BELRankingVoteEntryLogic ()
			: base()
		{
		}
		
		public override void SendAPIRequest ()
		{
			
			JsonData requestJson = new JsonData ();
			// Thirteen fields are copied one-for-one: the ranking and character group ids, two
			// character ids, then jacket material ids for each character's body, face and making
			// layers plus background, logo and effect. A field added to the body is not sent until
			// a line is added here.
			requestJson["m_ranking_id"] = rankingEntryBody.m_ranking_id;
			requestJson["m_character_group_id"] = rankingEntryBody.m_character_group_id;
			requestJson["left_m_character_id"] = rankingEntryBody.left_m_character_id;
			requestJson["before_m_character_id"] = rankingEntryBody.before_m_character_id;
			requestJson["character_1_body_m_jacket_material_id"] = rankingEntryBody.character_1_body_m_jacket_material_id;
			requestJson["character_2_body_m_jacket_material_id"] = rankingEntryBody.character_2_body_m_jacket_material_id;
			requestJson["character_1_face_m_jacket_material_id"] = rankingEntryBody.character_1_face_m_jacket_material_id;
			requestJson["character_2_face_m_jacket_material_id"] = rankingEntryBody.character_2_face_m_jacket_material_id;
			requestJson["character_1_making_m_jacket_material_id"] = rankingEntryBody.character_1_making_m_jacket_material_id;
			requestJson["character_2_making_m_jacket_material_id"] = rankingEntryBody.character_2_making_m_jacket_material_id;
			requestJson["background_m_jacket_material_id"] = rankingEntryBody.background_m_jacket_material_id;
			requestJson["logo_m_jacket_material_id"] = rankingEntryBody.logo_m_jacket_material_id;
			requestJson["effect_m_jacket_material_id"] = rankingEntryBody.effect_m_jacket_material_id;
			
			string json = requestJson.ToJson();
			
			this.SendAPIRequest<BELResponse>(APIs.RANKING_VOTE_ENTRY, json);
			
		}
		
		public override void UpdateLocalDataAndCallDelegateFunction (object obj)
		{
			BELResponse belRes= ( obj as BELResponse);
			// On error the cached vote info is left untouched, and the callback still runs with
			// false.
			if(! belRes.API_INFO.is_error)
			{
				PlayerDataSetter.SetVoteRankingInfo(belRes.UPDATE_INFO.vote_ranking_info);
			}
			if(functionDel != null)
			{
				functionDel ( ! belRes.API_INFO.is_error, obj);
			}
		}
	}
}
