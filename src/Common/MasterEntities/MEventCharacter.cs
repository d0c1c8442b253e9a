/*
 * Holds one event-character row as public fields with no behavior.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MEventCharacter
        {
        	public int id;
        	public string name;
        	public string sub_name;
        	public string profile;
        	public string voice;
        	public string image_resource_name;
        	/// <summary>
        	/// Six jacket-material ids are kept here as plain ints, covering body, face, making,
        	/// background, logo and effect, where MCharacter holds only three of them.
        	/// </summary>
        	public int body_m_jacket_material_id;
        	public int face_m_jacket_material_id;
        	public int making_m_jacket_material_id;
        	public int background_m_jacket_material_id;
        	public int logo_m_jacket_material_id;
        	public int effect_m_jacket_material_id;
        }
}
