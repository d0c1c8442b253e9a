/*
 * Zero-based field positions of a scenario record, from id at 0 to is_last_scenario at 12.
 */
namespace Game.Common.MasterEntities
{
    public enum Enum_Scenario
    {
        id = 0,
        m_chapter_group_id = 1,
        m_chapter_id = 2,
        scenario_index = 3,
        /// <summary>
        /// The Utage file path and file name take the neighbouring positions 4 and 5.
        /// </summary>
        utage_file_path = 4,
        utage_file_name = 5,
        m_scenario_choice_id = 6,
        next_m_scenario_id = 7,
        m_cg_id = 8,
        scenario_type = 9,
        m_album_scenario_detail_id = 10,
        m_album_music_id = 11,
        is_last_scenario = 12,
    }
}
