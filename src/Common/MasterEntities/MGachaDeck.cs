/*
 * Holds one gacha-deck row; appearance and the ids are plain ints, never checked here.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MGachaDeck
        {
        	public int id;
        	public int m_gacha_id;
        	public int only_for_m_character_id;
        	public int m_reward_id;
        	public int appearance;
        }
}
