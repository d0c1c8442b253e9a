/*
 * Maps a jacket material and a character to one image resource name.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MJacketMaterialImage
        {
        	public int id;
        	public int m_jacket_material_id;
        	public int m_character_id;
        	public string image_resource_name;
        }
}
