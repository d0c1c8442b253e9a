/*
 * Holds one ending row; result_type is a bare int with no enum here.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MEnding
        {
        	public int id;
        	public int m_character_id;
        	public int result_type;
        	public string title;
        }
}
