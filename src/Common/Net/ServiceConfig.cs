/*
 * Static server address strings: BUSINESS_SERVER_STRING has a {0} slot for string.Format, and
 * RESOURCES_FILE_DIR ends with the android platform folder.
 */
using UnityEngine;

namespace Game.Common.Net
{
    public class ServiceConfig
	{
        public static string BUSINESS_SERVER_STRING = "http://203.0.113.10{0}";
		public static string COMMON_SERVER_IP_ADDRESS = "http://203.0.113.10";

        public static string RESOURCES_FILE_DIR = "/assetfiles/" + RESOURCES_PLATFORM_FOLDER;

        public static string RESOURCES_PLATFORM_FOLDER
        {
            get
            {
                return "android/";
            }
        }
    }

}
