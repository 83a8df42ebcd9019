/*
 * Lists top-level categories that have at least one on-sale product flagged IsPoint, counting each
 * product once across the category and the categories tied to it in w_CateSelect.
 */
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.Proc
{
    /// <summary>
    /// 积分商品的入口分类
    /// </summary>
    public static class PointCate
    {
        /// <summary>
        /// 分类子树中有在售积分商品（Product.IsPoint=1）的顶级分类
        /// </summary>
        /// <returns>PCID,CategoryName,ParentID,ProductCount（子树中的积分商品数）；按 PCID</returns>
        public static DataTable PointCateList()
        {
            // Because of the inner joins and group by, a top-level category with no such product
            // is left out rather than shown with 0.
            SqlCommand cmd = new SqlCommand(
                "select d.PCID,d.CategoryName,d.ParentID,count(distinct p.ProductCode) as ProductCount"
                + " from w_ProductCategorys d"
                + " inner join w_ProductsAndCategorys pc on pc.PCID=d.PCID or pc.PCID in (select w_P_PCID from w_CateSelect where PCID=d.PCID)"
                + " inner join Product p on p.ProductCode=pc.ProductCode"
                + " where d.ParentID=0 and p.IsOff=0 and p.IsPoint=1"
                + " group by d.PCID,d.CategoryName,d.ParentID order by d.PCID");
            return new SqlConn().sqlExecute(cmd);
        }
    }
}
