/*
 * Saves the edited jacket of a character group. SendAPIRequest gets the group's two characters
 * from JacketCharacterData.GetPlayerCharacter, true for the first and false for the second. It
 * then posts their ids and their body, face and making material ids, together with the group's own
 * fields, to the jacket save endpoint. The reply replaces the locally stored character group
 * dictionary before the delegate is called. playerCharacterGroup must be set before launch.
 */
using LitJson;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Main.Jacket;

using Game.Util;

namespace Game.Common.Api.BusinessEntities
{
    public class BELJacketEditLogic : BELGeneralAPILogic
    {
        public BELPlayerCharacterGroup playerCharacterGroup;

        public BELJacketEditLogic()
        {
        }

        public override void SendAPIRequest()
        {
            JsonData data = new JsonData ();
            BELPlayerCharacter belPlayerCharacter1 = JacketCharacterData.GetPlayerCharacter(playerCharacterGroup, true);
            BELPlayerCharacter belPlayerCharacter2 = JacketCharacterData.GetPlayerCharacter(playerCharacterGroup, false);
			
            // left_m_character_id is taken from the first character.
            data["player_character_id1"] = belPlayerCharacter1.id;
            data["player_character_id2"] = belPlayerCharacter2.id;
            data["character_1_body_m_jacket_material_id"] = belPlayerCharacter1.bodyJacketMaterial.id;
            data["character_1_face_m_jacket_material_id"] = belPlayerCharacter1.faceJacketMaterial.id;
            data["character_1_making_m_jacket_material_id"] = belPlayerCharacter1.makingJacketMaterial.id;
            data["character_2_body_m_jacket_material_id"] = belPlayerCharacter2.bodyJacketMaterial.id;
			data["character_2_face_m_jacket_material_id"] = belPlayerCharacter2.faceJacketMaterial.id;
            data["character_2_making_m_jacket_material_id"] = belPlayerCharacter2.makingJacketMaterial.id;
            data["left_m_character_id"] = belPlayerCharacter1.character.id;
            data["before_m_character_id"] = playerCharacterGroup.before_m_character_id;
            data["player_character_group_id"] = playerCharacterGroup.id;
            // The background, logo and effect materials are optional; a missing one is sent as id
            // 0.
            data["background_m_jacket_material_id"] = playerCharacterGroup.backgroundJacketMaterial == null ? 0 : playerCharacterGroup.backgroundJacketMaterial.id;
            data["logo_m_jacket_material_id"] = playerCharacterGroup.logoJacketMaterial == null ? 0 : playerCharacterGroup.logoJacketMaterial.id;
            data["effect_m_jacket_material_id"] = playerCharacterGroup.effectJacketMaterial == null ? 0 : playerCharacterGroup.effectJacketMaterial.id;
			
			
            string parameterJson = data.ToJson();
            Debuger.Log("post String is " + parameterJson);
            this.SendAPIRequest<BELResponse>(APIs.JACKET_SAVE, parameterJson);      
        }

        public override void UpdateLocalDataAndCallDelegateFunction(object obj)
        {
            BELResponse belResponse=obj as BELResponse;
			PlayerDataSetter.SetPlayerCharacterGroupDictionary(belResponse.UPDATE_INFO.player_character_group_list);
		   
            if(functionDel!=null)		
            {											
                // functionDel always receives true here, because this method only runs for replies
                // without an error code.
                functionDel(true,obj);
            }  			
        }
    }
}
