/*
 * Runs the shared product list query, then attaches a style to each product on the returned page,
 * using one extra query for all of the page's product codes.
 */
using System.Data;
using System.Data.SqlClient;

namespace Selnotec.www.DatasInfo.Proc
{
    /// <summary>
    /// 商品列表（按款式）
    /// </summary>
    public static class N_SearchProductList
    {
        /// <summary>
        /// 多条件分页查询商品（条件同 w_Product.getProductsByCate），每个商品带其款式
        /// </summary>
        /// <param name="paras">@PCID,@IndexPage,@PageSize,@RecordCount,@OrderType,@SearchWord,@CateList,@MinPrice,@MaxPrice,@IsDuanMa,@IsClear,@IsPoint</param>
        /// <param name="recordCount">符合条件的商品总数</param>
        /// <returns>当前页商品：RowNo 及列表列、SaleNum 销量、StyleID、StyleName（商品不属于款式时为 NULL）</returns>
        public static DataTable Search(SqlParameter[] paras, out int recordCount)
        {
            DataSet ds = w_Product.getProductsByCate(paras, out recordCount);
            DataTable dt = ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
            // Both columns are added before the empty check, so callers always get them, even for
            // an empty page; products with no style keep DBNull in both.
            dt.Columns.Add("StyleID", typeof(int));
            dt.Columns.Add("StyleName", typeof(string));
            if (dt.Rows.Count == 0)
                return dt;
            SqlCommand cmd = new SqlCommand();
            // There is one parameter per row, @pc0 to @pcN-1; for example, three rows give in
            // (@pc0,@pc1,@pc2).
            string[] names = new string[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                names[i] = "@pc" + i;
                cmd.Parameters.Add(names[i], SqlDbType.NVarChar, 15).Value = dt.Rows[i]["ProductCode"];
            }
            cmd.CommandText = "select sp.ProductCode,sp.StyleID,si.Name from N_Style_Product sp"
                + " inner join N_Style_Infomation si on si.StyleID=sp.StyleID"
                + " where sp.ProductCode in (" + string.Join(",", names) + ") order by sp.SortVal";
            // 一个商品属于多个款式时，取 SortVal 最大的（后读到的覆盖先读到的）
            foreach (DataRow style in PageQuery.FillTable(cmd).Rows)
            {
                // Single quotes in a code are doubled so the DataTable filter expression stays
                // valid; each style row writes to every page row with that code.
                foreach (DataRow row in dt.Select("ProductCode='" + style["ProductCode"].ToString().Replace("'", "''") + "'"))
                {
                    row["StyleID"] = style["StyleID"];
                    row["StyleName"] = style["Name"];
                }
            }
            return dt;
        }
    }
}
