/*
 * Zero-based field positions that place a scenario in an album scenario, with album_order at 3.
 */
namespace Game.Common.MasterEntities
{
	public enum Enum_AlbumScenarioDetail
	{
		id = 0,
        m_album_scenario_id = 1,
        m_scenario_id = 2,
        album_order = 3,
	}
}
