/*
 * Zero-based field positions of a reward detail, from id to m_item_id at 5.
 */
namespace Game.Common.MasterEntities
{
	public enum Enum_RewardDetail
	{
		id = 0,
		reward_index =1,
		num = 2,
		m_jacket_material_id = 3,
		m_reward_id = 4,
		m_item_id = 5,
	}
}
