/*
 * Holds one ending-chapter row; index is stored as given, with no ordering enforced.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MEndingChapter
        {
        	public int id;
        	public int m_ending_id;
        	public int m_scenario_id;
        	public int index;
        }
}
