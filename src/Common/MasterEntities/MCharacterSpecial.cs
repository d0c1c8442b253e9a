/*
 * Holds one character-special row; the integer ids and thresholds are stored as given and never
 * validated.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MCharacterSpecial
        {
        	public int id;
        	public int m_character_id;
        	public int fan_num;
        	public int favor_point;
        	public int m_jacket_material_id;
        	public int m_scenario_id;
        	public string image_resource_name;
        }
}
