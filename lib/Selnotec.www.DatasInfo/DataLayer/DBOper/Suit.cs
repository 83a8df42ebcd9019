using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 套装表 Suit
    /// </summary>
    public static class Suit
    {
        /// <summary>
        /// select * from Suit where ... order by ...
        /// </summary>
        public static DataTable Select(string where, string orderBy)
        {
            return new SqlConn().sqlExecute("select * from Suit where " + where + " order by " + orderBy);
        }

        /// <summary>
        /// update Suit set {set} where {where}；set 中的 @参数值由 cmd 带入
        /// </summary>
        /// <returns>更新的行数</returns>
        public static int Update(string set, SqlCommand cmd, string where)
        {
            cmd.CommandText = "update Suit set " + set + " where " + where;
            return new SqlConn().sqlUpdate(cmd);
        }
    }
}
