/*
 * Plain data classes that nest into one KPI record. KPIModels carries the platform and device id
 * plus register, login and payment sections. The login section holds daily, monthly and continuity
 * lists, and the payment section holds record, daily and monthly lists, each entry carrying a hash
 * with its date information.
 */
using System.Collections.Generic;

namespace Game.Common.Model
{
    public class KPIModels
    {
        
        public int platform;

        public string device_id;

        public KPIRegister register;

        public KPILogin login;

        public KPIPayment payment;
    }

    public class KPIRegister
    {
        public string hash;

        public string date;
    }

    public class KPILogin
    {
        public List<KPIDailyLogin> daily_login;

        public List<KPIMonthlyLogin> monthly_login;

        public List<KPIContinuity> continuity;
    }

    public class KPIDailyLogin
    {
        public string hash;

        public string date;
    }

    public class KPIMonthlyLogin
    {
        public string hash;
        /// <summary>
        /// Monthly entries keep month and year as separate ints rather than one date string, unlike
        /// the daily entries.
        /// </summary>
        public int month;
        public int year;

    }

    public class KPIContinuity
    {
        public string hash;
        public string date;

        public int day;

    }

    public class KPIPayment
    {
        public List<KPIPaymentRecord> payment_record;
        public List<KPIDailyPayment> daily_payment;
        public List<KPIMonthlyPayment> monthly_payment;

    }
}
