using UnityEngine;

namespace Game.Common.MasterEntities
{
        /// <summary>
        /// Holds one choice option with its message, favor_point, next scenario and favored
        /// character id.
        /// </summary>
        public class MScenarioChoiceDetail
        {
        	public int id;
        	public int m_scenario_choice_id;
        	public string message;
        	public int favor_point;
        	public int next_m_scenario_id;
        	public int m_character_id_favor_up;
        }
}
