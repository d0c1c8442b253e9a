/*
 * Holds one scenario row as public fields with no behavior.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MScenario
        {
        	public int id;
        	public int m_chapter_group_id;
        	public int m_chapter_id;
        	public int scenario_index;
        	/// <summary>
        	/// The file path and name are kept as two separate strings.
        	/// </summary>
        	public string utage_file_path;
        	public string utage_file_name;
        	/// <summary>
        	/// next_m_scenario_id, m_scenario_choice_id and is_last_scenario sit side by side, with
        	/// no rule here about which one takes effect.
        	/// </summary>
        	public int m_scenario_choice_id;
        	public int next_m_scenario_id;
        	public int m_cg_id;
        	public int scenario_type;
        	public int m_album_scenario_detail_id;
        	public int m_album_music_id;
        	public bool is_last_scenario;
        }
}
