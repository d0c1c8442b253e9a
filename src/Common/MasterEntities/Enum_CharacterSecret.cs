/*
 * Zero-based field positions of a character secret record, from id to image_resource_name at 9;
 * unlike Enum_CharacterSpecial, secret_index sits at 2.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
    public enum Enum_CharacterSecret
    {
        id = 0,
        m_character_id = 1,
        secret_index = 2,
        
        fan_num = 3,

        favor_point = 4,
        m_jacket_material_id = 5,
        m_scenario_id = 6,

        title = 7,
        description = 8,

        image_resource_name = 9,
    }
}
