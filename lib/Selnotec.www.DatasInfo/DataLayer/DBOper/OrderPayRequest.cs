/*
 * Sums the points held by a member's pending payment requests, those with Status 0.
 */
using System;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 订单支付请求表 OrderPayRequest
    /// </summary>
    public static class OrderPayRequest
    {
        /// <summary>
        /// 会员尚未完成的支付请求所占用的积分合计
        /// </summary>
        public static int UserTempPaidPoint(int userID)
        {
            // isnull turns the NULL sum over no rows into 0, so the conversion below always gets a
            // number.
            SqlCommand cmd = new SqlCommand("select isnull(sum(PaidPoint),0) from OrderPayRequest where UserID=@UserID and Status=0");
            cmd.Parameters.AddWithValue("@UserID", userID);
            return Convert.ToInt32(new SqlConn().sqlExecute(cmd).Rows[0][0]);
        }
    }
}
