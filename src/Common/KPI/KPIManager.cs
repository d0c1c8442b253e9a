/*
 * Keeps a queue of KPI records in PlayerPrefs through Actions and posts the whole queue to the
 * server on every registration, new-day login or purchase. Each entry point reads the stored queue
 * through Pending, appends its records and hands it to Send, which writes it back before posting,
 * so a post that gets no reply loses nothing. HttpResponseHandler then removes only the records
 * whose hashes the reply lists. Init must run before any entry point, because dates, hashes,
 * device id and server URL all come from the IEnvValues it stores.
 */
using System;
using System.Collections.Generic;
using Game.Common.Interface;
using Game.Common.Model;
using Game.Common.Request;
using LitJson;
using UnityEngine;

namespace Game.Common.KPI
{
    /// <summary>
    /// KPI client: registration, login and payment events are recorded with an Actions.CreateHash
    /// id and kept in PlayerPrefs until the server echoes their hashes back; every send carries
    /// all records still waiting.
    /// </summary>
    public class KPIManager : MonoBehaviour
    {
        private const string PENDING_KEY = "kpi_pending";
        private const string REGISTER_KEY = "kpi_register";
        private const string LAST_LOGIN_KEY = "kpi_last_login";
        private const string CONTINUITY_KEY = "kpi_continuity";

        private static KPIManager instance;

        private IEnvValues env;

        public static KPIManager GetInstance(GameObject parent)
        {
            if (instance == null)
            {
                GameObject managerObject = new GameObject("KPIManager");
                // With a parent the manager lives and dies with that parent; without one it is
                // kept across scene loads.
                if (parent != null)
                {
                    managerObject.transform.SetParent(parent.transform);
                }
                else
                {
                    DontDestroyOnLoad(managerObject);
                }
                instance = managerObject.AddComponent<KPIManager>();
            }
            return instance;
        }

        public void Init(IEnvValues env)
        {
            this.env = env;
        }

        /// <summary>
        /// Records the device's registration once.
        /// </summary>
        public void register()
        {
            // The flag is set as soon as the record is queued, so a registration the server never
            // acknowledged is retried only through the pending queue and is never created again.
            if (Actions.HasKey(REGISTER_KEY))
            {
                return;
            }
            KPIModels pending = Pending();
            pending.register = new KPIRegister { date = Date(), hash = Hash("register" + Date()) };
            Actions.SetKey(REGISTER_KEY, pending.register.hash);
            Send(pending);
        }

        /// <summary>
        /// Records the first login of the day and of the month, and the run of consecutive days.
        /// </summary>
        public void login()
        {
            DateTime today = env.GetCurrentTime().Date;
            string lastLogin = Actions.GetValue(LAST_LOGIN_KEY);
            // A second login on the same calendar day queues nothing and sends nothing.
            if (lastLogin == Date())
            {
                return;
            }
            KPIModels pending = Pending();
            pending.login.daily_login.Add(new KPIDailyLogin { date = Date(), hash = Hash("daily" + Date()) });
            // Compares the yyyy-MM prefix; an empty or short stored value, as on the first login,
            // always counts as a new month.
            if (lastLogin.Length < 7 || lastLogin.Substring(0, 7) != Date().Substring(0, 7))
            {
                pending.login.monthly_login.Add(new KPIMonthlyLogin { month = today.Month, year = today.Year, hash = Hash("monthly" + Date().Substring(0, 7)) });
            }
            // The run grows only when the last login was exactly yesterday: a stored run of 3
            // becomes 4, while any gap or a first login restarts it at 1.
            int day = lastLogin == today.AddDays(-1).ToString("yyyy-MM-dd") ? int.Parse(Actions.GetValue(CONTINUITY_KEY)) + 1 : 1;
            pending.login.continuity.Add(new KPIContinuity { date = Date(), day = day, hash = Hash("continuity" + Date()) });
            // Both values are saved before the send, so the day counts as logged in even if the
            // post fails; the queued records still reach the server later.
            Actions.SetKey(LAST_LOGIN_KEY, Date());
            Actions.SetKey(CONTINUITY_KEY, day.ToString());
            Send(pending);
        }

        /// <summary>
        /// Records one verified purchase, and the first purchase of the day and of the month.
        /// </summary>
        public void pay(string receipt, string amount)
        {
            DateTime today = env.GetCurrentTime().Date;
            KPIModels pending = Pending();
            // The payment hash depends only on the receipt, so one acknowledgement removes every
            // queued copy for that receipt.
            pending.payment.payment_record.Add(new KPIPaymentRecord { date = Date(), amount = amount, receipt_no = receipt, hash = Hash("payment" + receipt) });
            // Daily and monthly records are added on every purchase; repeats within a day share a
            // hash and are cleared together.
            pending.payment.daily_payment.Add(new KPIDailyPayment { date = Date(), hash = Hash("daily_payment" + Date()) });
            pending.payment.monthly_payment.Add(new KPIMonthlyPayment { month = today.Month, year = today.Year, hash = Hash("monthly_payment" + Date().Substring(0, 7)) });
            Send(pending);
        }

        /// <summary>
        /// Drops the records whose hashes the server acknowledged; the rest wait for the next send.
        /// </summary>
        public void HttpResponseHandler(string result, string responseString)
        {
            // On failure the queue stays as Send stored it and goes out again with the next send.
            if (result != HttpRequest.success)
            {
                return;
            }
            KPIResponse response = JsonMapper.ToObject<KPIResponse>(responseString);
            if (response.hash == null)
            {
                return;
            }
            // Reads the stored queue again rather than the one that was sent, so records queued
            // after this request survive unless their hashes were acknowledged.
            KPIModels pending = Pending();
            if (pending.register != null && response.hash.Contains(pending.register.hash))
            {
                pending.register = null;
            }
            pending.login.daily_login.RemoveAll(record => response.hash.Contains(record.hash));
            pending.login.monthly_login.RemoveAll(record => response.hash.Contains(record.hash));
            pending.login.continuity.RemoveAll(record => response.hash.Contains(record.hash));
            pending.payment.payment_record.RemoveAll(record => response.hash.Contains(record.hash));
            pending.payment.daily_payment.RemoveAll(record => response.hash.Contains(record.hash));
            pending.payment.monthly_payment.RemoveAll(record => response.hash.Contains(record.hash));
            Actions.SetKey(PENDING_KEY, JsonMapper.ToJson(pending));
        }

        private KPIModels Pending()
        {
            string json = Actions.GetValue(PENDING_KEY);
            // An empty store starts a fresh queue; the null-filling below also repairs stored JSON
            // missing a part, so callers can Add without checks.
            KPIModels pending = string.IsNullOrEmpty(json) ? new KPIModels() : JsonMapper.ToObject<KPIModels>(json);
            pending.platform = (int)Application.platform;
            pending.device_id = env.GetDeviceID();
            pending.login = pending.login ?? new KPILogin();
            pending.login.daily_login = pending.login.daily_login ?? new List<KPIDailyLogin>();
            pending.login.monthly_login = pending.login.monthly_login ?? new List<KPIMonthlyLogin>();
            pending.login.continuity = pending.login.continuity ?? new List<KPIContinuity>();
            pending.payment = pending.payment ?? new KPIPayment();
            pending.payment.payment_record = pending.payment.payment_record ?? new List<KPIPaymentRecord>();
            pending.payment.daily_payment = pending.payment.daily_payment ?? new List<KPIDailyPayment>();
            pending.payment.monthly_payment = pending.payment.monthly_payment ?? new List<KPIMonthlyPayment>();
            return pending;
        }

        private void Send(KPIModels pending)
        {
            string json = JsonMapper.ToJson(pending);
            Actions.SetKey(PENDING_KEY, json);
            StartCoroutine(HttpRequest.Post(env.GetServerURL(), json, HttpResponseHandler));
        }

        private string Date()
        {
            // Gives the yyyy-MM-dd key that is both the stored last-login value and part of each
            // dated hash.
            return env.GetCurrentTime().ToString("yyyy-MM-dd");
        }

        private string Hash(string record)
        {
            // The same device, uuid, kind and day always give the same hash, which is how repeats
            // collapse and acknowledgements match.
            return Actions.CreateHash(env.GetDeviceID() + env.GetUUID() + record);
        }
    }
}
