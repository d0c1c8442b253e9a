/*
 * Holds one character-group row; the three *_m_jacket_material_id values are plain, unchecked
 * ints.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MCharacterGroup
        {
        	public int id;
        	public string description;
        	public int background_m_jacket_material_id;
        	public int logo_m_jacket_material_id;
        	public int effect_m_jacket_material_id;
        }
}
