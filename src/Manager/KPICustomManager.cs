/*
 * Singleton that supplies KPIManager's environment and forwards register, login and pay to it. Its
 * first GetInstance call creates the KPIManager as a child of its own object and passes itself as
 * that manager's IEnvValues, so the two share one lifetime.
 */
using System;
using Game.Common.Api;
using Game.Common.Data;
using Game.Common.Interface;
using Game.Common.KPI;
using Game.Common.Net;
using Game.Util;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// The game's KPI reporter: KPIManager's records, sent to the game server's KPI route with
    /// the player's own device id and uuid.
    /// </summary>
    public class KPICustomManager : MonoBehaviour, IEnvValues
    {
        private static KPICustomManager instance;

        public static KPICustomManager GetInstance(GameObject parent = null)
        {
            if (instance == null)
            {
                GameObject managerObject = new GameObject("KPICustomManager");
                if (parent != null)
                {
                    managerObject.transform.SetParent(parent.transform);
                }
                else
                {
                    DontDestroyOnLoad(managerObject);
                }
                instance = managerObject.AddComponent<KPICustomManager>();
                // Later forwards pass gameObject again, but KPIManager's own singleton returns
                // this first instance whatever parent is given.
                KPIManager.GetInstance(managerObject).Init(instance);
            }
            return instance;
        }

        public void register()
        {
            KPIManager.GetInstance(gameObject).register();
        }

        public void login()
        {
            KPIManager.GetInstance(gameObject).login();
        }

        public void pay(string base64Receipt, string price)
        {
            KPIManager.GetInstance(gameObject).pay(base64Receipt, price);
        }

        public string GetServerURL()
        {
            // Built on each call, so a server address set after startup still applies.
            return ServiceConfig.COMMON_SERVER_IP_ADDRESS + APIs.KPI_API;
        }

        public string GetDeviceID()
        {
            return AppSystemInfo.GetPlayerDeviceId();
        }

        public string GetUUID()
        {
            return PlayerData.playerUuid;
        }

        public DateTime GetCurrentTime()
        {
            // Device local time, so KPI dates and login days follow the device clock.
            return DateTime.Now;
        }
    }
}
