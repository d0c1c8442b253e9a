/*
 * Holds one event-chapter row as public fields with no behavior.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MEventChapter
        {
        	public int id;
        	public int m_event_id;
        	public int m_event_character_id;
        	public int m_scenario_id;
        	/// <summary>
        	/// Declared as a string, unlike the int ids beside it.
        	/// </summary>
        	public string m_event_check_point_id;
        	public string title;
        	public int index;
        }
}
