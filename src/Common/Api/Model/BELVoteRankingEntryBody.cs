/*
 * Carries one vote ranking entry: its ranking and character group ids, the two character ids shown
 * on the left and right, and the jacket material id for each visual slot.
 */
using UnityEngine;
using Game.Common.MasterEntities;
namespace Game.Common.Api.Model
{
    /// <summary>
    /// 投票缶情報
    /// </summary>
    public class BELVoteRankingEntryBody
    {
        /// <summary>
        /// [I n-1]ランキングID
        /// </summary>
        public int m_ranking_id;
        /// <summary>
        /// [I n-1]キャラクターグループID
        /// </summary>
        public int m_character_group_id;

        /// <summary>
        /// [I n-1]左に表示するキャラクターID
        /// </summary>
        public int left_m_character_id;
        /// <summary>
        /// [I n-1]右に表示するキャラクターID
        /// </summary>
        public int before_m_character_id;


        /// <summary>
        /// The numbered 1 and 2 fields give the body, face and making material ids for the two
        /// characters. The last three fields give the background, logo and effect material ids.
        /// </summary>
        public int  character_1_body_m_jacket_material_id;
        public int  character_2_body_m_jacket_material_id;
        public int  character_1_face_m_jacket_material_id;
        public int  character_2_face_m_jacket_material_id;
        public int  character_1_making_m_jacket_material_id;
        public int  character_2_making_m_jacket_material_id;
        public int  background_m_jacket_material_id;
        public int  logo_m_jacket_material_id;
        public int effect_m_jacket_material_id;

     
    }
}
