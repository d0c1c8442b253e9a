/*
 * Zero-based field positions of a reward deck entry: id, chapter, reward and appearance.
 */
namespace Game.Common.MasterEntities
{

	public enum Enum_RewardDeck
	{
		id = 0,
		m_chapter_id = 1,
		m_reward_id = 2,
		appearance = 3
	}
}
