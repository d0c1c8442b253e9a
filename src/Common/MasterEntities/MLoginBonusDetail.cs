/*
 * Holds one login-bonus step as public fields with no behavior.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MLoginBonusDetail
        {
        	public int id;
        	public int m_login_bonus_id;
        	/// <summary>
        	/// login_num, reward_num and reward_level are plain ints; nothing here orders steps or
        	/// rejects duplicates.
        	/// </summary>
        	public int login_num;
        	public int m_reward_id;
        	public int reward_num;
        	public int reward_level;
        	public string reward_title;
        	public string reward_message;
        	public bool is_hidden;
        }
}
