/*
 * Zero-based field positions of a choice option, from id to m_character_id_favor_up at 5.
 */
namespace Game.Common.MasterEntities
{

	public enum Enum_ScenarioChoiceDetail
	{
		id = 0,
		m_scenario_choice_id = 1,
		message = 2,
		favor_point = 3,
		next_m_scenario_id = 4,
		m_character_id_favor_up = 5,

	}
}
