/*
 * Zero-based field positions of a scenario choice record: id, then description.
 */
namespace Game.Common.MasterEntities
{

	public enum Enum_ScenarioChoice
	{
		id = 0,
		description = 1,
	}
}
