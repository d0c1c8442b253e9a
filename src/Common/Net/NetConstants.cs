/*
 * Holds the app store address used to send players to update the app.
 */
using UnityEngine;

namespace Game.Common.Net
{
    public class NetConstants
    {
		// Version info
		public static readonly string AppUpdateURL = "market://details?id=XXXXXX";
    }
}
