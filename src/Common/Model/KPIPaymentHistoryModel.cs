/*
 * Plain data holders for payment records, daily and monthly payment keys, user activity dates and
 * a list of hashes. Every field is public, and dates are kept as strings.
 */
using System.Collections.Generic;

namespace Game.Common.Model
{
    public class KPIPaymentRecord
    {
        public string hash;
        public string date;
        public string amount;
        public string receipt_no;
    }

    public class KPIDailyPayment
    {
        public string hash;
        public string date;
    }

    public class KPIMonthlyPayment
    {
        public string hash;
        /// <summary>
        /// Month and year are ints, unlike the string dates in the other classes.
        /// </summary>
        public int month;
        public int year;
    }

    public class KPIUserData
    {
        public string register_date;
        public string lastlogin_date;
        public string lastpayment_date;
    }

    public class KPIResponse
    {
        public List<string> hash;
    }
}
