/*
 * Holds one loading-screen row of character id, description text and image name.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MLoadingDescription
        {
        	public int id;
        	public int m_character_id;
        	public string description;
        	public string image_resource_name;
        }
}
