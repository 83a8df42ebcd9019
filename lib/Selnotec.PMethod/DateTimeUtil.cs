/*
 * Parses text by the current culture's rules; null, empty or unrecognised input gives
 * DateTime.MinValue instead of throwing.
 */
using System;

namespace Selnotec.PMethod
{
    /// <summary>
    /// 日期处理
    /// </summary>
    public class DateTimeUtil
    {
        /// <summary>
        /// 把文本转成日期，不能识别时为 DateTime.MinValue
        /// </summary>
        public static DateTime Parse(string value)
        {
            DateTime result;
            return DateTime.TryParse(value, out result) ? result : DateTime.MinValue;
        }
    }
}
