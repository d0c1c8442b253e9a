/*
 * Zero-based field positions of an event chapter record, from id to index at 6.
 */
namespace Game.Common.MasterEntities
{

	public enum Enum_EventChapter
	{
		id = 0,
		m_event_id = 1,
		m_event_character_id = 2,
		m_scenario_id = 3,
		m_event_check_point_id = 4,
		title = 5,
		index = 6,
	}
}
