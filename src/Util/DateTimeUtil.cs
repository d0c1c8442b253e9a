// The game's time helpers: Unix-second timestamps (ints, as the server sends them), the device clock,
// and the server clock as the device clock plus the difference taken at sign-in.
using System;
using System.Globalization;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Data;

namespace Game.Util
{
    public static class DateTimeUtil
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Server time minus device time, in seconds; set after each sign-in.
        /// </summary>
        private static int timeDifferenceSeconds;

        /// <summary>
        /// The device clock as Unix seconds.
        /// </summary>
        public static int GetCurrentLocalTimeStamp()
        {
            return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        /// <summary>
        /// Stores how far the server clock (the current_time of the last reply's system info) is
        /// ahead of the device clock.
        /// </summary>
        public static void SetTimeDifferenceSeconds()
        {
            SystemInfoData systemInfo = PlayerDataGetter.GetSystemInfo();
            timeDifferenceSeconds = systemInfo == null ? 0 : systemInfo.current_time - GetCurrentLocalTimeStamp();
        }

        /// <summary>
        /// The server clock now, as Unix seconds.
        /// </summary>
        public static int GetServerTimeStamp()
        {
            return GetCurrentLocalTimeStamp() + timeDifferenceSeconds;
        }

        /// <summary>
        /// A timestamp as local date and time.
        /// </summary>
        public static DateTime TimestampToDateTime(int timestamp)
        {
            return Epoch.AddSeconds(timestamp).ToLocalTime();
        }

        /// <summary>
        /// Whole minutes from fromTimestamp to nowTimestamp (0 when from lies ahead).
        /// </summary>
        public static int GetMinuteInterval(int nowTimestamp, int fromTimestamp)
        {
            long seconds = (long)nowTimestamp - fromTimestamp;
            return seconds <= 0 ? 0 : (int)(seconds / 60);
        }

        /// <summary>
        /// Seconds from the server clock now to endTimestamp; negative once it has passed.
        /// </summary>
        public static int GetSecondInterval(int endTimestamp)
        {
            return endTimestamp - GetServerTimeStamp();
        }

        /// <summary>
        /// Seconds until the next whole minute after lastTimestamp (1 to 60), counted at
        /// currentTimestamp: the wait for the next point of a per-minute refill.
        /// </summary>
        public static int GetNextTime(int currentTimestamp, int lastTimestamp)
        {
            long elapsed = (long)currentTimestamp - lastTimestamp;
            int intoMinute = (int)(((elapsed % 60) + 60) % 60);
            return 60 - intoMinute;
        }

        /// <summary>
        /// True when now falls on a later game day than before; a game day begins at 4:00, when
        /// the free tickets recover (LanguageJP.STORY_TICKET_RECOVER_TIP).
        /// </summary>
        public static bool IsNewDay(DateTime now, DateTime before)
        {
            return now.AddHours(-4).Date > before.AddHours(-4).Date;
        }

        /// <summary>
        /// Whether a stored time (DateTime text as DateTime.Now.ToString() writes it) lies on an
        /// earlier day than today, so a once-a-day popup may show again; an empty text (no time
        /// stored yet, which the caller then stores) is not expired, an unreadable one is.
        /// </summary>
        public static bool IsMessageExpire(string storedDateTime)
        {
            DateTime stored;
            if (string.IsNullOrEmpty(storedDateTime))
            {
                return false;
            }
            if (!DateTime.TryParse(storedDateTime, out stored))
            {
                return true;
            }
            return IsNewDay(DateTime.Now, stored);
        }

        /// <summary>
        /// A date text (as the master tables hold it, e.g. "2017-05-01 12:00:00") in the display
        /// form "MM/dd HH:mm"; text that is not a date is returned unchanged.
        /// </summary>
        public static string GetFormatDate(string dateText)
        {
            DateTime date;
            if (string.IsNullOrEmpty(dateText) || !DateTime.TryParse(dateText, out date))
            {
                return dateText;
            }
            return date.ToString("MM/dd HH:mm", CultureInfo.InvariantCulture);
        }
    }
}
