/*
 * Holds one live-result text row, split by is_win and character id.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MLiveResultDescription
        {
        	public int id;
        	public bool is_win;
        	public int m_character_id;
        	public string image_resource_name;
        	public string description;
        }
}
