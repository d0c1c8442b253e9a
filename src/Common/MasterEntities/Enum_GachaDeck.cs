/*
 * Zero-based field positions of a gacha deck entry, from id to appearance at 4.
 */
namespace Game.Common.MasterEntities
{
	
	public enum Enum_GachaDeck
	{
		id = 0,
        m_gacha_id = 1,
        only_for_m_character_id = 2,
        m_reward_id = 3,
        appearance = 4,
	}
}
