/*
 * Zero-based field positions of an event ending record, from id to index at 7.
 */
namespace Game.Common.MasterEntities
{

	public enum Enum_EventEnding
	{
		id = 0,
		m_event_id = 1,
		m_event_character_id = 2,
		m_event_ending_type = 3,
		m_scenario_id = 4,
		m_event_check_point_id = 5,
		title = 6,
		index = 7,
	}
}
