/*
 * Holds one reward-detail row; both the jacket-material and item ids are present, and nothing here
 * says which applies.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MRewardDetail
        {
        	public int id;
        	public int reward_index;
        	public int num;
        	public int m_jacket_material_id;
        	public int m_reward_id;
        	public int m_item_id;
        }
}
