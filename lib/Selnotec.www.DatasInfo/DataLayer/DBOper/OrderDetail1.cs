/*
 * Inserts one order line into the OrderDetail table from a DataClasses.OrderDetail object, filling
 * each column from the property of the same name.
 */
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 订单明细表 OrderDetail（类名带 1，以免与同时 using 的 DataClasses.OrderDetail 重名）
    /// </summary>
    public static class OrderDetail1
    {
        /// <summary>
        /// AddWithValue takes each parameter's SQL type from the .NET type of its value, so the
        /// property types decide the types sent.
        /// </summary>
        public static void Insert(DataClasses.OrderDetail detail)
        {
            SqlCommand cmd = new SqlCommand("insert into OrderDetail (FormCode,ProductCode,ProductName,Size,Unit,OrderAmount,SellPrice,Discount,PremiumID,SuitCode,SuitRowNo)"
                + " values (@FormCode,@ProductCode,@ProductName,@Size,@Unit,@OrderAmount,@SellPrice,@Discount,@PremiumID,@SuitCode,@SuitRowNo)");
            // FormCode ties the line to its order and is passed as is.
            cmd.Parameters.AddWithValue("@FormCode", detail.FormCode);
            cmd.Parameters.AddWithValue("@ProductCode", DbValue.Of(detail.ProductCode));
            cmd.Parameters.AddWithValue("@ProductName", DbValue.Of(detail.ProductName));
            cmd.Parameters.AddWithValue("@Size", DbValue.Of(detail.Size));
            cmd.Parameters.AddWithValue("@Unit", DbValue.Of(detail.Unit));
            cmd.Parameters.AddWithValue("@OrderAmount", detail.OrderAmount);
            // SellPrice and Discount are stored as given; no price arithmetic happens here.
            cmd.Parameters.AddWithValue("@SellPrice", detail.SellPrice);
            cmd.Parameters.AddWithValue("@Discount", detail.Discount);
            cmd.Parameters.AddWithValue("@PremiumID", detail.PremiumID);
            cmd.Parameters.AddWithValue("@SuitCode", DbValue.Of(detail.SuitCode));
            cmd.Parameters.AddWithValue("@SuitRowNo", detail.SuitRowNo);
            new SqlConn().sqlUpdate(cmd);
        }
    }
}
