/*
 * Links an event to an event character by two plain integer ids.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MEventCharacterEntry
        {
        	public int id;
        	public int m_event_id;
        	public int m_event_character_id;
        }
}
