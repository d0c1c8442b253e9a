/*
 * Holds one character row as public fields with no behavior.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MCharacter
        {
        	public int id;
        	public string name;
        	public string profile;
        	public string voice;
        	public string image_resource_name;
        	/// <summary>
        	/// The three *_m_jacket_material_id fields are bare ints, so nothing here ties them to
        	/// an MJacketMaterial row.
        	/// </summary>
        	public int body_m_jacket_material_id;
        	public int face_m_jacket_material_id;
        	public int making_m_jacket_material_id;
        	public int y_offset;
        }
}
