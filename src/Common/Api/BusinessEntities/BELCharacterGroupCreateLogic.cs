/*
 * Creates a character group in a player save slot from two master character ids. The server's
 * updated group list, save list, player record and current group progress then replace the local
 * copies, in that order, before the callback reports success as the inverse of the error flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using LitJson;

using Game.Api.Model;
using Game.Common.Api.Model;
using Game.Common.Data;

namespace Game.Common.Api.BusinessEntities
{
	public class BELCharacterGroupCreateLogic:BELGeneralAPILogic
	{
		public int player_save_id;

		public int m_character_id_1;

		public int m_character_id_2;

		public BELCharacterGroupCreateLogic()
		{
		}

		public override void SendAPIRequest ()
		{
			JsonData jd = new JsonData ();
			// The slot and both character ids are sent unchanged, so unlike the register call
			// there is no reordering of the ids.
			jd ["player_save_id"] = player_save_id;
			jd ["m_character_id_1"] = m_character_id_1;
			jd ["m_character_id_2"] = m_character_id_2;
			string request = jd.ToJson ();
			SendAPIRequest<BELResponse> (APIs.CHARACTER_GROUP_CREATE, request);
		}
		
		public override void UpdateLocalDataAndCallDelegateFunction (object obj)
		{
			BELResponse response = obj as BELResponse;
			// These writes run even when the server reports an error, so each update list must be
			// present in the response.
			PlayerDataSetter.SetPlayerCharacterGroupDictionary (response.UPDATE_INFO.player_character_group_list);
            PlayerDataSetter.SetPlayerSaveDictionary (response.UPDATE_INFO.player_save_list);
            PlayerDataSetter.SetPlayer (response.UPDATE_INFO.player);
            PlayerDataSetter.SetCurrentPlayerCharacterGroupProgress (response.UPDATE_INFO.current_player_character_group_progress);
		    if (functionDel != null) {
				functionDel (!response.API_INFO.is_error, obj);
			}
		}
	}
}
