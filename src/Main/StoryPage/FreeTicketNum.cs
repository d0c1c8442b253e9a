/*
 * Resets the player's free ticket count to the system default when the server's current time falls
 * on a new day compared with the last ticket grant.
 */
using Game.Api.Model.PlayerSignIn;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Common.Delegate;
using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Common.MasterEntities;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Common.View;
using Game.Util;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Main.StoryPage
{
    /// <summary>
    /// 特別レッスンのキャラクター選択可能チケットの残り回数をチェックして0なら、デフォルトの回数に変更する
    /// </summary>
    public class FreeTicketNum
    {
        /// <summary>
        /// Changes the given player in place and leaves last_get_ticket_at untouched; on the same
        /// day the count is kept as it is. Both times are converted from timestamps by DateTimeUtil
        /// before comparing.
        /// </summary>
        public void CheckFreeTicketNum(Player player, SystemInfoData systemInfo)
        {
            DateTime systemDateTime = DateTimeUtil.TimestampToDateTime(systemInfo.current_time);
            DateTime lastGetTicketDateTime = DateTimeUtil.TimestampToDateTime(player.player_login_info.last_get_ticket_at);

            if (DateTimeUtil.IsNewDay(systemDateTime, lastGetTicketDateTime))
            {
                player.player_login_info.free_ticket_num = systemInfo.m_parameter.DEFAULT_TICKET_NUM;
            }
        }
    }
}
