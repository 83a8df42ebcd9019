using System.Data;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 自选套装表 SP_SelfSuit
    /// </summary>
    public static class SP_SelfSuit
    {
        /// <summary>
        /// select * from SP_SelfSuit where ...
        /// </summary>
        public static DataTable Select(string where)
        {
            return new SqlConn().sqlExecute("select * from SP_SelfSuit where " + where);
        }

        /// <summary>
        /// update SP_SelfSuit set {set} where {where}
        /// </summary>
        /// <param name="set">赋值部分（调用方已转义），如 Text='...'</param>
        /// <param name="where">条件</param>
        /// <returns>更新的行数</returns>
        public static int Update(string set, string where)
        {
            return new SqlConn().sqlUpdate("update SP_SelfSuit set " + set + " where " + where);
        }
    }
}
