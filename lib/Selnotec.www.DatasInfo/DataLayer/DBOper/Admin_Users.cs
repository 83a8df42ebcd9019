using System.Data;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 员工（后台管理员）表 Admin_Users
    /// </summary>
    public static class Admin_Users
    {
        /// <summary>
        /// select * from Admin_Users where ...
        /// </summary>
        public static DataTable Select(string where)
        {
            return new SqlConn().sqlExecute("select * from Admin_Users where " + where);
        }
    }
}
