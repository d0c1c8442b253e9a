/*
 * Zero-based field positions of a login bonus detail record, from id to is_hidden at 8.
 */
namespace Game.Common.MasterEntities
{
	public enum Enum_LoginBonusDetail
	{
		id = 0,
		m_login_bonus_id = 1,
		login_num = 2,
		m_reward_id = 3,
		reward_num = 4,
		reward_level = 5,
		reward_title = 6,
        reward_message = 7,
        is_hidden=8,
	}
}
