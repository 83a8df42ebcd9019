/*
 * Formats a DateTime as a yyyyMMddHHmmss-style digit string by appending each part in turn and
 * zero-padding parts that have one digit.
 */
using System;
using System.Web;

namespace Selnotec.www.Rules.Else
{
    public class ChangeTime
    {
        public static string ChangeTime_Data(DateTime time)
        {
            //日期格式：年月日时分秒
            string year = "";
            year += time.Date.Year.ToString();
            // Single-digit parts get a leading zero, so month 3 appends "03" and 12 appends "12";
            // the year is never padded, so years below 1000 give a shorter string.
            if (time.Date.Month.ToString().Length < 2)
            {
                year += "0" + time.Date.Month.ToString();
            }
            else
            {
                year += time.Date.Month.ToString();
            }
            if (time.Date.Day.ToString().Length < 2)
            {
                year += "0" + time.Date.Day.ToString();
            }
            else
            {
                year += time.Date.Day.ToString();
            }
            // Hour is the 24-hour value, so 3 PM appends "15".
            if (time.Hour.ToString().Length < 2)
            {
                year += "0" + time.Hour.ToString();
            }
            else
            {
                year += time.Hour.ToString();
            }
            if (time.Minute.ToString().Length < 2)
            {
                year += "0" + time.Minute.ToString();
            }
            else
            {
                year += time.Minute.ToString();
            }
            if (time.Second.ToString().Length < 2)
            {
                year += "0" + time.Second.ToString();
            }
            else
            {
                year += time.Second.ToString();
            }
            return year;
        }
    }
}
