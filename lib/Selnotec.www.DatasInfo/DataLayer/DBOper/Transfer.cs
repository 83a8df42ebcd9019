using System.Data;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 配送方式表 Transfer
    /// </summary>
    public static class Transfer
    {
        /// <summary>
        /// select * from Transfer where ...（按配送方式编号排序）
        /// </summary>
        public static DataTable Select(string where)
        {
            return new SqlConn().sqlExecute("select * from Transfer where " + where + " order by TransferID");
        }
    }
}
