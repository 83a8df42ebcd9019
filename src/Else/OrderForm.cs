/*
 * Reads all OrderDetail rows for one order number.
 */
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.Rules.Else
{
    /// <summary>
    /// 订单查询
    /// </summary>
    public class OrderForm
    {
        /// <summary>
        /// 取一张订单的商品明细（OrderDetail 的各行）
        /// </summary>
        /// <param name="FormCode">订单号</param>
        public static DataTable select_OrderDetail(long FormCode)
        {
            // The nolock hint reads without taking shared locks, so rows from uncommitted
            // transactions can appear in the result.
            SqlCommand cmd = new SqlCommand("select * from OrderDetail(nolock) where FormCode=@FormCode");
            cmd.Parameters.Add("@FormCode", SqlDbType.BigInt).Value = FormCode;
            return new SqlConn().sqlExecute(cmd);
        }
    }
}
