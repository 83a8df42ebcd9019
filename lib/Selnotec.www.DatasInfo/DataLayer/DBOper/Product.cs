using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 商品表 Product
    /// </summary>
    public static class Product
    {
        /// <summary>
        /// select * from Product where ...
        /// </summary>
        public static DataTable Select(string where)
        {
            return new SqlConn().sqlExecute("select * from Product where " + where);
        }

        /// <summary>
        /// update Product set {set} where {where}；set 中的 @参数值由 cmd 带入
        /// </summary>
        /// <param name="set">赋值部分，如 Intro=@Intro</param>
        /// <param name="cmd">带有 set 所用参数的命令</param>
        /// <param name="where">条件</param>
        /// <returns>更新的行数</returns>
        public static int Update(string set, SqlCommand cmd, string where)
        {
            cmd.CommandText = "update Product set " + set + " where " + where;
            return new SqlConn().sqlUpdate(cmd);
        }
    }
}
