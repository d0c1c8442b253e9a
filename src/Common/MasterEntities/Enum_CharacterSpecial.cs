using UnityEngine;

namespace Game.Common.MasterEntities
{
    /// <summary>
    /// キャラクタースペシャル
    /// </summary>
    public enum Enum_CharacterSpecial
    {
        /// <summary>
        /// キャラクタースペシャルID
        /// </summary>
        id = 0,

        /// <summary>
        /// キャラクターID
        /// </summary>
        m_character_id = 1,

        /// <summary>
        /// 必要追っかけ
        /// </summary>
        fan_num = 2,

        /// <summary>
        /// 必要好感度ポイント
        /// </summary>
        favor_point = 3,

        /// <summary>
        /// 報酬のＪACKET-MATERIAL
        /// </summary>
        m_jacket_material_id = 4,

        /// <summary>
        /// シナリオ
        /// </summary>
        m_scenario_id = 5,

        /// <summary>
        /// 個別画像
        /// </summary>
        image_resource_name = 6
    }
}
