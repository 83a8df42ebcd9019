/*
 * Lists product notices joined to their products, either one page at a time or all at once. Both
 * paths share Columns and the From helper. From writes the WHERE text and its parameters into the
 * same command, so it must be called on the command that will run.
 */
using System.Data;
using System.Data.SqlClient;

namespace Selnotec.www.DatasInfo.Proc
{
    /// <summary>
    /// 商品通知：到货提醒、卖光通知、补货通知
    /// </summary>
    public static class ProductSaleOut
    {
        /// <summary>
        /// 通知的列（n 为 ProductSaleOut，p 为 Product）
        /// </summary>
        private const string Columns =
            "n.ID,n.ProductCode,p.ProductName,p.VPrice,p.Price,isnull(p.SPrice,0) as SPrice,n.NoticeType,n.IsVt,n.AddTime,"
            + "(select top 1 PhotoPath from w_ProductPhotos where ProductCode=p.ProductCode and PhotoType=1 order by IsMain desc,PhotoSort,PhotoID) as PhotoPath";

        /// <summary>
        /// 一页通知，新的在前
        /// </summary>
        /// <param name="pso">查询条件；RecordCount 写回通知总数</param>
        /// <returns>[0] 当前页通知（RowNo,ID,ProductCode,ProductName,VPrice,Price,SPrice,NoticeType,IsVt,AddTime,PhotoPath）</returns>
        public static DataSet GetProductSaleOut(DataLayer.DataClasses.ProductSaleOut pso)
        {
            SqlCommand cmd = new SqlCommand();
            string from = From(cmd, pso);
            // Here the fallback page size is 40, and the total count is read back only after Fill
            // has run.
            SqlParameter count = PageQuery.AddPaging(cmd, pso.PageIndex, pso.PageSize, 40);
            cmd.CommandText = PageQuery.PageSql(Columns, from, "n.AddTime desc,n.ID desc");
            DataSet ds = PageQuery.Fill(cmd);
            pso.RecordCount = PageQuery.ToInt(count.Value);
            return ds;
        }

        /// <summary>
        /// 全部符合条件的通知，新的在前
        /// </summary>
        /// <param name="pso">查询条件（不分页）</param>
        /// <returns>ID,ProductCode,ProductName,VPrice,Price,SPrice,NoticeType,IsVt,AddTime,PhotoPath</returns>
        public static DataTable GetLookAll(DataLayer.DataClasses.ProductSaleOut pso)
        {
            SqlCommand cmd = new SqlCommand();
            // Uses the same filter as the paged path but has no paging and no RowNo column.
            // PhotoPath comes from a correlated subquery and is null for products without a type 1
            // photo.
            cmd.CommandText = "select " + Columns + From(cmd, pso) + " order by n.AddTime desc,n.ID desc";
            return PageQuery.FillTable(cmd);
        }

        /// <summary>
        /// from 及 where：通知方式；二级分类（没有时一级分类）及其下级分类；IsVt 为 1 时只要 VT 商品
        /// </summary>
        private static string From(SqlCommand cmd, DataLayer.DataClasses.ProductSaleOut pso)
        {
            string from = " from ProductSaleOut n inner join Product p on p.ProductCode=n.ProductCode where n.NoticeType=@NoticeType";
            cmd.Parameters.Add("@NoticeType", SqlDbType.Int).Value = pso.NoticeWay;
            // SecondCategory takes precedence. For example, FirstCategory "12" with an empty
            // SecondCategory gives pcid 12. A result of 0 or less drops the category filter.
            int pcid = PageQuery.ParseInt(string.IsNullOrEmpty(pso.SecondCategory) ? pso.FirstCategory : pso.SecondCategory);
            if (pcid > 0)
            {
                // Matches products filed directly under the category, or under any category that
                // w_CateSelect maps to it. The query reuses the same @PCID twice.
                from += " and exists (select 1 from w_ProductsAndCategorys pc where pc.ProductCode=n.ProductCode"
                    + " and (pc.PCID=@PCID or pc.PCID in (select w_P_PCID from w_CateSelect where PCID=@PCID)))";
                cmd.Parameters.Add("@PCID", SqlDbType.Int).Value = pcid;
            }
            // Any IsVt other than 1 keeps both VT and non-VT notices.
            if (pso.IsVt == 1)
                from += " and n.IsVt=1";
            return from;
        }
    }
}
