/*
 * Zero-based field positions that pair an event with an event character.
 */
namespace Game.Common.MasterEntities
{

	public enum Enum_EventCharacterEntry
	{
		id = 0,
		m_event_id = 1,
		m_event_character_id = 2,
	}
}
