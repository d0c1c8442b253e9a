using System;
using System.Collections;
using System.Collections.Generic;
using Game.Common.Data;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// Local notifications. The device's notification service is not part of this build, so
    /// the scheduled batch is kept here and written to the log.
    /// </summary>
    public class LocalNotificationManager
    {
        private static LocalNotificationManager instance;

        private readonly List<DateTime> scheduled = new List<DateTime>();

        public static LocalNotificationManager Instance()
        {
            if (instance == null)
            {
                instance = new LocalNotificationManager();
            }
            return instance;
        }

        /// <summary>
        /// Cancels every scheduled notification.
        /// </summary>
        public void CancleMessageBatch()
        {
            scheduled.Clear();
        }

        /// <summary>
        /// Schedules the reminder that the action points are full again. The sign-in calls it
        /// before it stores the player, so the player's AP state is read on the next frame.
        /// </summary>
        public void SendMessageBatch()
        {
            Game.Manager.SDKTool.Instance().StartCoroutine(Schedule());
        }

        private IEnumerator Schedule()
        {
            yield return null;
            DateTime fullAt = DateTime.Now.AddMinutes(PlayerDataGetter.GetPlayer().player_login_info.GetSliderAp());
            scheduled.Add(fullAt);
            Debug.Log("LocalNotification scheduled at " + fullAt);
        }
    }
}
