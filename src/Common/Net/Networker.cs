/*
 * Sends HTTP POST and GET requests as Unity coroutines, waits on Send, and reports the outcome
 * through HttpResponseHandler as a pair of payload and status. On HTTP 200 the body is parsed by
 * LitJson into T and passed with OK. Otherwise a status-code string is passed with ERROR. Both
 * methods attach a User-Agent header built from Unity SystemInfo. That header and the dictionary
 * behind it are cached in static fields on first use, so every later request reuses the first
 * values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using HTTP;
using Game.Common;
using Game.Common.Data;
using Game.Util;
using LitJson;
using UnityEngine;
namespace Game.Common.Net
{


    public class Networker
	{

        /// <summary>
        /// Passed as the second handler argument; ERROR means the first argument is a status-code
        /// string rather than parsed data.
        /// </summary>
        public static string OK = "ok";
        public static string ERROR = "error";
        /// <summary>
        /// Cache for GetUserAgentString; an empty string means it has not been built yet.
        /// </summary>
        public static string userAgent = string.Empty;

        //timeout time
        private static int timeout = 20;

        /// <summary>
        /// Must be run with StartCoroutine, since the request is only sent when the enumerator is
        /// driven; T is the type the JSON body is mapped into.
        /// </summary>
        public static IEnumerator Post<T>(string url, string postJsonStr, HttpResponseHandler httpResponseHandler)
        {
            byte[] postBytes = Encoding.Default.GetBytes(postJsonStr);
            HTTP.Request r = new HTTP.Request("POST", url, postBytes);
            r.headers.Add("Content-Type", "application/json; charset=UTF-8");
            r.headers.Add("UUID", PlayerData.playerUuid);
            r.headers.Add("Device-ID", AppSystemInfo.GetPlayerDeviceId());
            r.headers.Add("Device-Platform", "android");
            r.headers.Add("Client-Version", "1.0.5");
            r.headers.Add("Resource-Version", AppSystemInfo.HashCodeForVesionFile);
            // A null access token is sent as an empty string, so the header is always present.
            r.headers.Add("Access-Token", GlobalData.PlayerSenceData.accessToken == null ? string.Empty : GlobalData.PlayerSenceData.accessToken);
            string userAgentStrTmp = GetUserAgentString().ToString();
            r.headers.Add("User-Agent", userAgentStrTmp);
            r.timeout = timeout;
            yield return r.Send();

            // With no handler the request is still sent, but its result is dropped.
            if (httpResponseHandler != null)
            {
                if (r.exception != null)
                {
                    Debuger.Log("\"" + url + "\" post request error: " + r.exception.ToString());
                    // Only exceptions whose text ends in "timed out" map to "408"; every other
                    // exception is reported as "404", so "404" here does not mean the server
                    // answered 404.
                    if (r.exception.ToString().EndsWith("timed out"))
                    {
                        httpResponseHandler("408", Networker.ERROR);
                    }
                    else
                    {
                        httpResponseHandler("404", Networker.ERROR);
                    }
                }
                else if (r.response.status != 200)
                {
                    Debuger.Log("\"" + url + "\" post request code: " + r.response.status);
                    httpResponseHandler(r.response.status.ToString(), Networker.ERROR);
                }
                else
                {
                    Debuger.Log("\"" + url + "\" post request success");
                    Debuger.Log("\"" + url + "\" returned data:" + r.response.Text);
                    Debuger.Log("\"" + url + "\" returned data:" + r.response.Text.Length);

                    // If the body does not map to T, JsonMapper throws, the coroutine stops and
                    // the handler is never called.
                    var ret = JsonMapper.ToObject<T>(r.response.Text);
                    httpResponseHandler(ret, Networker.OK);
                }
            }
        }

        /// <summary>
        /// Sends only the platform and User-Agent headers, with none of the identity or token
        /// headers Post adds; the result is mapped to outcomes the same way as in Post.
        /// </summary>
        public static IEnumerator Get<T>(string url, HttpResponseHandler httpResponseHandler)
        {
            HTTP.Request r = new HTTP.Request("GET", url);
            r.headers.Add("Device-Platform", "android");
            r.timeout = timeout;
            string userAgentStrTmp = GetUserAgentString().ToString();
            r.headers.Add("User-Agent", userAgentStrTmp);
            yield return r.Send();

            if (httpResponseHandler != null)
            {
                if (r.exception != null)
                {
                    Debuger.Log("\"" + url + "\" post request error: " + r.exception.ToString());
                    if (r.exception.ToString().EndsWith("timed out"))
                    {
                        httpResponseHandler("408", Networker.ERROR);
                    }
                    else
                    {
                        httpResponseHandler("404", Networker.ERROR);
                    }
                }
                else if (r.response.status != 200)
                {
                    Debuger.Log("\"" + url + "\" post request code: " + r.response.status);
                    httpResponseHandler((r.response.status).ToString(), Networker.ERROR);
                }
                else
                {
                    Debuger.Log("\"" + url + "\" post request success");
                    Debuger.Log("\"" + url + "\" returned data:" + r.response.Text);
                    Debuger.Log("\"" + url + "\" returned data:" + r.response.Text.Length);

                    var ret = JsonMapper.ToObject<T>(r.response.Text);
                    httpResponseHandler(ret, Networker.OK);
                }
            }
        }

        /// <summary>
        /// get client sys info
        /// </summary>
        /// <returns></returns>
       public static string GetUserAgentString()
        {
            // Built once by joining each pair as key:value followed by "||", for example
            // "operatingSystem:A||deviceModel:B||", and then returned from the cache.
            if (userAgent != string.Empty) return userAgent;
            var sysInfos = GetSysInfo();
            foreach (var key in sysInfos.Keys)
            {
                userAgent += key + ":" + sysInfos[key] + "||";
            }
            return userAgent;
        }


        /// <summary>
        /// Cache for GetSysInfo; null until the first call.
        /// </summary>
        public static Dictionary<string, string> m_dicSysInfo;
        /// <summary>
        /// Each property is read in its own try, so one that throws is stored as an empty string
        /// without losing the rest; the eight keys are always present.
        /// </summary>
        public static Dictionary<string, string> GetSysInfo()
        {
            if (m_dicSysInfo != null) return m_dicSysInfo;

            m_dicSysInfo = new Dictionary<string, string>();
            try { m_dicSysInfo.Add("operatingSystem", UnityEngine.SystemInfo.operatingSystem); } catch { m_dicSysInfo.Add("operatingSystem", string.Empty); }
            try { m_dicSysInfo.Add("deviceUniqueIdentifier", UnityEngine.SystemInfo.deviceUniqueIdentifier); } catch { m_dicSysInfo.Add("deviceUniqueIdentifier", string.Empty); }
            try { m_dicSysInfo.Add("deviceModel", UnityEngine.SystemInfo.deviceModel); } catch { m_dicSysInfo.Add("deviceModel", string.Empty); }
            try { m_dicSysInfo.Add("deviceName", UnityEngine.SystemInfo.deviceName); } catch { m_dicSysInfo.Add("deviceName", string.Empty); }
            try { m_dicSysInfo.Add("graphicsDeviceVendor", UnityEngine.SystemInfo.graphicsDeviceVendor); } catch { m_dicSysInfo.Add("graphicsDeviceVendor", string.Empty); }
            try { m_dicSysInfo.Add("processorType", UnityEngine.SystemInfo.processorType); } catch { m_dicSysInfo.Add("processorType", string.Empty); }
            try { m_dicSysInfo.Add("graphicsMemorySize", UnityEngine.SystemInfo.graphicsMemorySize.ToString()); } catch { m_dicSysInfo.Add("graphicsMemorySize", string.Empty); }
            try { m_dicSysInfo.Add("systemMemorySize", UnityEngine.SystemInfo.systemMemorySize.ToString()); } catch { m_dicSysInfo.Add("systemMemorySize", string.Empty); }
            foreach (var key in m_dicSysInfo.Keys)
            {
                Debuger.Log(key + "=" + m_dicSysInfo[key]);
            }
            return m_dicSysInfo;
        }

        /// <summary>
        /// obj is the parsed T when status is OK, otherwise a status-code string.
        /// </summary>
        public delegate void HttpResponseHandler(object obj, string status);

    }

}
