/*
 * Posts a jacket save with a fixed set of character and material ids that does not depend on any
 * player state. On reply it replaces the local character group dictionary and calls the delegate
 * with true.
 */
using LitJson;
using Game.Common.Api.Model;
using Game.Common.Data;
namespace Game.Common.Api.BusinessEntities
{
    public class BELJacketSaveLogic : BELGeneralAPILogic
    {
        public BELJacketSaveLogic()
        {
        }

        public override void SendAPIRequest()
        {
            JsonData jd = new JsonData ();
			
            jd["player_character_id1"] = 1;
            jd["player_character_id2"] = 2;
            jd["character_1_body_m_jacket_material_id"] = 10;
            jd["character_1_face_m_jacket_material_id"] = 12;
            jd["character_1_making_m_jacket_material_id"] = 14;
            jd["character_2_body_m_jacket_material_id"] = 11;
            jd["character_2_face_m_jacket_material_id"] = 13;
            jd["character_2_making_m_jacket_material_id"] = 15;
			jd["left_m_character_id"] = 3;
            jd["player_character_group_id"] = 1;
            jd["background_m_jacket_material_id"] = 17;
            jd["logo_m_jacket_material_id"] = 18;
            jd["effect_m_jacket_material_id"] = 19;
			
			
            string parameterJson = jd.ToJson();
			
            this.SendAPIRequest<BELResponse>(APIs.JACKET_SAVE, parameterJson);      
        }

        public override void UpdateLocalDataAndCallDelegateFunction(object obj)
        {
            PlayerDataSetter.SetPlayerCharacterGroupDictionary((obj as BELResponse).UPDATE_INFO.player_character_group_list);
            // Called without a null check, so functionDel has to be assigned before launch.
            functionDel(true,obj);  
        }
    }
}
