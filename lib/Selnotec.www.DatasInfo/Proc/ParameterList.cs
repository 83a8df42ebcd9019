/*
 * Turns comma lists from callers into parameters for SQL in clauses: Split normalizes the items,
 * and In adds one parameter per item and returns the clause text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Selnotec.www.DatasInfo.Proc
{
    /// <summary>
    /// 把调用方给的列表变成 SQL 参数
    /// </summary>
    internal static class ParameterList
    {
        /// <summary>
        /// 拆分逗号列表：去掉每项两边的空白和单引号（'a','b' 与 a,b 相同），去空项、去重
        /// </summary>
        public static List<string> Split(string list)
        {
            List<string> items = new List<string>();
            foreach (string item in (list ?? "").Split(','))
            {
                string s = item.Trim();
                // For example, 'a', b ,'A','' gives a and b. The quotes are stripped, doubled
                // quotes inside become one, A is a case-insensitive duplicate of a and is skipped,
                // and '' ends up empty and is dropped.
                if (s.Length >= 2 && s.StartsWith("'") && s.EndsWith("'"))
                    s = s.Substring(1, s.Length - 2).Replace("''", "'").Trim();
                if (s != "" && !items.Exists(t => string.Equals(t, s, StringComparison.OrdinalIgnoreCase)))
                    items.Add(s);
            }
            return items;
        }

        /// <summary>
        /// 每一项一个参数，返回 " in (@c0,@c1,...)"；列表为空时返回恒假的 " in (null)"
        /// </summary>
        public static string In(SqlCommand cmd, string prefix, List<string> items)
        {
            if (items.Count == 0)
                return " in (null)";
            string[] names = new string[items.Count];
            for (int i = 0; i < items.Count; i++)
            {
                // Names are the prefix plus an index, so two calls on one command need different
                // prefixes to keep the names from clashing.
                names[i] = prefix + i;
                cmd.Parameters.Add(names[i], SqlDbType.NVarChar, 50).Value = items[i];
            }
            return " in (" + string.Join(",", names) + ")";
        }
    }
}
