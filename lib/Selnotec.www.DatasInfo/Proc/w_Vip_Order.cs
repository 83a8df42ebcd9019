/*
 * Two VIP lookups against the database. Insert marks an order as VIP in a single guarded
 * INSERT…SELECT. IsVipProduct counts the matching rows in w_Vip_Product.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.Proc
{
    /// <summary>
    /// VIP 专区：VIP 订单（w_Vip_Order）和 VIP 商品（w_Vip_Product）
    /// </summary>
    public static class w_Vip_Order
    {
        /// <summary>
        /// 把订单记为 VIP 订单。订单须是该会员的（OrderForm），且未记过；记下时返回 true
        /// </summary>
        public static bool Insert(Parameter.w_Vip_Order parameter)
        {
            // The WHERE clause makes the insert conditional. No row is written unless the order
            // exists in OrderForm for this user and OrderCode is not yet in w_Vip_Order, so a
            // repeated call adds no duplicate.
            SqlCommand cmd = new SqlCommand("insert into w_Vip_Order (OrderCode,IsPoint,Userid,AddTime)"
                + " select @OrderCode,@IsPoint,@Userid,getdate() where exists (select 1 from OrderForm where FormCode=@OrderCode and UserID=@Userid)"
                + " and not exists (select 1 from w_Vip_Order where OrderCode=@OrderCode)");
            cmd.Parameters.Add("@OrderCode", SqlDbType.BigInt).Value = parameter.OrderCode;
            cmd.Parameters.Add("@IsPoint", SqlDbType.Bit).Value = parameter.IsPoint;
            cmd.Parameters.Add("@Userid", SqlDbType.Int).Value = parameter.Userid;
            // True only when sqlUpdate reports a written row. False means one of the two guard
            // conditions failed.
            return new SqlConn().sqlUpdate(cmd) > 0;
        }

        /// <summary>
        /// 商品是否在 VIP 商品表 w_Vip_Product 里
        /// </summary>
        public static bool IsVipProduct(string productCode)
        {
            SqlCommand cmd = new SqlCommand("select count(*) from w_Vip_Product where ProductCode=@ProductCode");
            cmd.Parameters.Add("@ProductCode", SqlDbType.NVarChar, 20).Value = productCode ?? "";
            // count(*) returns one row even when nothing matches. Rows[0][0] then holds 0 and the
            // method returns false.
            return Convert.ToInt32(new SqlConn().sqlExecute(cmd).Rows[0][0]) > 0;
        }
    }
}
