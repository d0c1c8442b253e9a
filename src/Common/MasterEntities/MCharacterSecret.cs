/*
 * Holds one character-secret row as public fields with no behavior.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MCharacterSecret
        {
        	public int id;
        	public int m_character_id;
        	public int secret_index;
        	public int fan_num;
        	public int favor_point;
        	public int m_jacket_material_id;
        	public int m_scenario_id;
        	public string title;
        	public string description;
        	/// <summary>
        	/// Unlike the other image_resource_name fields in these rows, this one is declared int,
        	/// not string.
        	/// </summary>
        	public int image_resource_name;
        }
}
