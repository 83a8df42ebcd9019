/*
 * Lists the Clothes items of every product whose code starts with a given prefix, optionally only
 * the orderable ones. The sort column comes from a fixed whitelist because it is written straight
 * into the SQL text.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.Proc
{
    /// <summary>
    /// DIY 套装的可选货号
    /// </summary>
    public static class w_SeftSuit_Clothes_List_V3
    {
        /// <summary>
        /// Only these exact strings may appear after ORDER BY. Anything else falls back to
        /// c.ClothesCode.
        /// </summary>
        private static readonly string[] OrderFields = { "pro.AddTime", "pro.Price", "pro.ProductCode", "c.ClothesCode" };

        /// <summary>
        /// 编号以 ProductID 开头的商品的货号：ClothesCode, ProductCode, ProductName, Size, Color,
        /// Price（售价，有特价时为特价）, ForOrder, AddTime；按 OrderField、IsDesc 排序
        /// </summary>
        public static DataTable SeftSuit_Clothes_List(Parameter.w_SeftSuit_Clothes_List parameter)
        {
            // The trimmed field is matched case-sensitively against OrderFields. For example,
            // "pro.Price " trims to a match, while "Price" or "PRO.PRICE" falls back to
            // c.ClothesCode.
            string order = Array.IndexOf(OrderFields, (parameter.OrderField ?? "").Trim()) >= 0 ? parameter.OrderField.Trim() : "c.ClothesCode";
            // Price is SPrice when SPrice is above 0, otherwise Price. Cate '1' adds the filters
            // for items on sale with ForOrder above 0. IsDesc 1 reverses only the chosen column,
            // and c.ClothesCode is always appended as the ascending tie-breaker.
            SqlCommand cmd = new SqlCommand("select c.ClothesCode, c.ProductCode, pro.ProductName, c.Size, c.Color,"
                + " cast(case when isnull(pro.SPrice, 0) > 0 then pro.SPrice else pro.Price end as money) as Price, c.ForOrder, pro.AddTime"
                + " from Clothes as c inner join Product as pro on pro.ProductCode = c.ProductCode"
                + " where c.ProductCode like @ProductID + '%'"
                + (parameter.Cate == '1' ? " and c.IsOff = 0 and pro.IsOff = 0 and c.ForOrder > 0" : "")
                + " order by " + order + (parameter.IsDesc == 1 ? " desc" : "") + ", c.ClothesCode");
            cmd.Parameters.Add("@ProductID", SqlDbType.NVarChar, 15).Value = (parameter.ProductID ?? "").Trim();
            return new SqlConn().sqlExecute(cmd);
        }
    }
}
