/*
 * Maps one DataRow of the Users table onto four typed properties; a missing column or a NULL value
 * gives the type's default, so a row from a narrower query still builds an object.
 */
using System;
using System.Data;

namespace Selnotec.login.DatasInfo.DataLayer.DataClasses
{
    /// <summary>
    /// 表 Users 的一行中登录要用的列：会员编号、登录名、姓名、上次登录的 IP
    /// </summary>
    public class Users
    {
        public int UserID { get; set; }
        public string UserName { get; set; }
        public string TrueName { get; set; }
        /// <summary>
        /// 上次登录的 IP（Users.LastIP）
        /// </summary>
        public string LastIP { get; set; }

        public Users(DataRow row)
        {
            UserID = Get<int>(row, "UserID");
            UserName = Get<string>(row, "UserName");
            TrueName = Get<string>(row, "TrueName");
            LastIP = Get<string>(row, "LastIP");
        }

        /// <summary>
        /// 取行中一列的值；没有这一列或值为 NULL 时给该类型的默认值
        /// </summary>
        private static T Get<T>(DataRow row, string column)
        {
            // Example: a NULL LastIP yields null, and a row without a UserID column yields 0.
            if (!row.Table.Columns.Contains(column) || row.IsNull(column))
                return default(T);
            // ChangeType converts a compatible database type, such as a smallint column read as
            // int.
            return (T)Convert.ChangeType(row[column], typeof(T));
        }
    }
}
