/*
 * Converts row cells to the types of the row classes, and their values back to command parameters.
 * Absent columns, NULL, null and DateTime.MinValue are all treated as the empty case.
 */
using System;
using System.Data;

namespace Selnotec.www.DatasInfo.DataLayer
{
    /// <summary>
    /// 行类与数据库值之间的转换
    /// </summary>
    internal static class DbValue
    {
        /// <summary>
        /// 取行中一列的值（可为可空类型）；没有这一列或值为 NULL 时给该类型的默认值
        /// </summary>
        public static T Get<T>(DataRow row, string column)
        {
            if (!row.Table.Columns.Contains(column) || row.IsNull(column))
                return default(T);
            // Nullable targets convert to their underlying type, so Get<int?> turns a decimal 5
            // into 5. A value that Convert.ChangeType cannot map throws.
            return (T)Convert.ChangeType(row[column], Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T));
        }

        /// <summary>
        /// 写入数据库的参数值：null 和未设置的时间写 NULL
        /// </summary>
        public static object Of(object value)
        {
            if (value == null || (value is DateTime && (DateTime)value == DateTime.MinValue))
                return DBNull.Value;
            return value;
        }
    }
}
