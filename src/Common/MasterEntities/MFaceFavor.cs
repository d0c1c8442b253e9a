/*
 * Holds one face-favor row as public fields; favor_point is stored as given.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MFaceFavor
        {
        	public int id;
        	public int m_character_id;
        	public int favor_point;
        	public int m_jacket_material_id;
        	public string description;
        }
}
