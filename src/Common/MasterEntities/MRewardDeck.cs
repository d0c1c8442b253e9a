/*
 * Holds one reward-deck row; appearance is an unchecked int.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MRewardDeck
        {
        	public int id;
        	public int m_chapter_id;
        	public int m_reward_id;
        	public int appearance;
        }
}
