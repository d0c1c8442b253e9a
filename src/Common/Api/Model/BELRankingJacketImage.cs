using UnityEngine;
using Game.Common.MasterEntities;
namespace Game.Common.Api.Model
{
    /// <summary>
    /// Ids needed to rebuild a ranking entry's jacket: the character group, the character ids, and
    /// one material id per layer. Each of character_1 and character_2 has body, face and making
    /// layers. Background, logo and effect are shared by the whole jacket.
    /// </summary>
    public class BELRankingJacketImage
    {
        /// <summary>
        /// キャラクターグループID
        /// </summary>
        public int m_character_group_id;
        public int left_m_character_id;
        /// <summary>
        /// Carries both right_m_character_id and before_m_character_id, so keep the two apart when
        /// mapping.
        /// </summary>
        public int right_m_character_id;
        public int before_m_character_id;

        /// <summary>
        /// [I n-1]キャラクター1ボディID
        /// </summary>
        public int character_1_body_m_jacket_material_id;
        /// <summary>
        /// [I n-1]キャラクター2ボディID
        /// </summary>
        public int character_2_body_m_jacket_material_id;
        /// <summary>
        /// [I n-1]キャラクター1フェイスID
        /// </summary>
        public int character_1_face_m_jacket_material_id;
        /// <summary>
        /// [I n-1]キャラクター2フェイスID
        /// </summary>
        public int character_2_face_m_jacket_material_id;
        /// <summary>
        /// [I n-1]キャラクター1メイキングID
        /// </summary>
        public int character_1_making_m_jacket_material_id;
        /// <summary>
        /// [I n-1]キャラクター2メイキングID
        /// </summary>
        public int character_2_making_m_jacket_material_id;
        /// <summary>
        /// [I n-1]背景ID
        /// </summary>
        public int background_m_jacket_material_id;
        /// <summary>
        /// [I n-1]ロゴID
        /// </summary>
        public int logo_m_jacket_material_id;
        /// <summary>
        /// [I n-1]エフェクトID
        /// </summary>
        public int effect_m_jacket_material_id;

    }
}
