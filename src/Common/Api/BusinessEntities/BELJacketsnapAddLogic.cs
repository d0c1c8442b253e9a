/*
 * Adds a jacket snapshot to the album. Outside an event, every id comes from the static
 * PlayerJacketData. During an event, only the current event character is sent, as character 1 with
 * its materials, while the character group, the second character and before_m_character_id are
 * sent as 0. The reply replaces the local album jacket save dictionary, and functionDel, which
 * must be assigned, is called with true.
 */
using LitJson;
using Game.Common.Api.Model;
using Game.Common.Data;
namespace Game.Common.Api.BusinessEntities
{
    public class BELJacketsnapAddLogic : BELGeneralAPILogic
    {
        public BELJacketsnapAddLogic()
        {
        }

        public override void SendAPIRequest()
        {
            JsonData data = new JsonData ();

			if(!Game.Events.Jacket.EventInstance.GetInstance().isEvent){
				data["m_character_group_id"] = PlayerJacketData.m_character_group_id;
            
				data["character_1_body_m_jacket_material_id"] = PlayerJacketData.character_1_body_m_jacket_material_id;
				data["character_2_body_m_jacket_material_id"] = PlayerJacketData.character_2_body_m_jacket_material_id;
				data["character_1_face_m_jacket_material_id"] = PlayerJacketData.character_1_face_m_jacket_material_id;
				data["character_2_face_m_jacket_material_id"] = PlayerJacketData.character_2_face_m_jacket_material_id;
				data["character_1_making_m_jacket_material_id"] = PlayerJacketData.character_1_making_m_jacket_material_id;
				data["character_2_making_m_jacket_material_id"] = PlayerJacketData.character_2_making_m_jacket_material_id;
				data["left_m_character_id"] = PlayerJacketData.left_m_character_id;
				data["before_m_character_id"] = PlayerJacketData.before_m_character_id;
				data["background_m_jacket_material_id"] = PlayerJacketData.background_m_jacket_material_id;
				data["logo_m_jacket_material_id"] = PlayerJacketData.logo_m_jacket_material_id;
				data["effect_m_jacket_material_id"] = PlayerJacketData.effect_m_jacket_material_id;
			}else{
				Game.Api.Model.PlayerSignIn.EventCharacter character = Game.Events.Jacket.EventInstance.GetInstance().GetCurrentEventCharacter();
				            
				data["m_character_group_id"] = 0;
            
				data["character_1_body_m_jacket_material_id"] = character.body_m_jacket_material_id;
				data["character_2_body_m_jacket_material_id"] = 0;
				data["character_1_face_m_jacket_material_id"] = character.face_m_jacket_material_id;
				data["character_2_face_m_jacket_material_id"] = 0;
				data["character_1_making_m_jacket_material_id"] = character.making_m_jacket_material_id;
				data["character_2_making_m_jacket_material_id"] = 0;
				// During an event, the left character id is the event character's id.
				data["left_m_character_id"] = character.m_event_character_id;
				data["before_m_character_id"] = 0;
				data["background_m_jacket_material_id"] = character.background_m_jacket_material_id;
				data["logo_m_jacket_material_id"] = character.logo_m_jacket_material_id;
				data["effect_m_jacket_material_id"] = character.effect_m_jacket_material_id;
			}
			
			
            string parameterJson = data.ToJson();
            this.SendAPIRequest<BELResponse>(APIs.JACKETSNAP_ADD, parameterJson);      
        }

        public override void UpdateLocalDataAndCallDelegateFunction(object obj)
        {
            PlayerDataSetter.SetPlayerAlbumJacketSaveDictionary((obj as BELResponse).UPDATE_INFO.player_album_jacket_save_list);
            functionDel(true,obj);  
        }
    }
}
