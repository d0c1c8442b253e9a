using UnityEngine;
using Game.Common.MasterEntities;

namespace Game.Common.Api.Model
{
    /// <summary>
    /// Login bonus infomation business table.
    /// </summary>
    public class BELLoginBonusInfo
    {
        /// <summary>
        /// Login bonus unique identifier.
        /// </summary>
        public int id;
        /// <summary>
        /// Login bonus reward unique identifier.
        /// </summary>
        public int reward_id;
        /// <summary>
        /// Login bonus login day.
        /// </summary>
        public int login_num;
        /// <summary>
        /// Reward master detail and display texts for the bonus granted on day login_num.
        /// </summary>
        public MRewardDetail rewardDetail;
        public string reward_title;
        public string reward_message;
        public string reward_sourcename;
        public string reward_name;
        public string reward_description;

    }
}
