/*
 * Provides two static string helpers: a regex split that turns null into no parts, and quote
 * doubling for text placed inside SQL literals.
 */
using System;
using System.Text.RegularExpressions;

namespace Selnotec.PMethod
{
    /// <summary>
    /// 字符串处理
    /// </summary>
    public class StringOper
    {
        /// <summary>
        /// 按正则表达式拆分字符串，如 "[$]"、"[|]"、","
        /// </summary>
        public static string[] SplitMulti(string str, string pattern)
        {
            if (str == null)
                return new string[0];
            // The pattern is a regular expression, so characters such as | or $ must be bracketed
            // to split on them literally.
            return Regex.Split(str, pattern);
        }

        /// <summary>
        /// 拼入SQL文本前的安全处理：单引号成对，null 为空串。
        /// 调用处无论 isString 为何都把结果放进引号或数字位置，所以两种情况同样处理引号。
        /// </summary>
        public static string SqlSafeString(string str, bool isString)
        {
            if (str == null)
                return "";
            // For example, O'Neil becomes O''Neil, which SQL Server reads back as O'Neil inside
            // quotes.
            return str.Replace("'", "''");
        }
    }
}
