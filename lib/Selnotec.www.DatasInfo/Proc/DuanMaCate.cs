/*
 * Lists the direct children of one category that have at least one on-sale product (IsOff=0) with
 * IsDuanMa=1, counting products linked to the child itself or to a category tied to it in
 * w_CateSelect.
 */
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.Proc
{
    /// <summary>
    /// 汇尚断码区的入口分类
    /// </summary>
    public static class DuanMaCate
    {
        /// <summary>
        /// 上级分类 duanmaType 之下、其分类子树中有在售断码商品（Product.IsDuanMa=1）的分类
        /// </summary>
        /// <param name="duanmaType">上级分类 PCID，0 为顶级</param>
        /// <returns>PCID,CategoryName,ParentID,ProductCount（子树中的断码商品数）；按 PCID</returns>
        public static DataTable DuanMaCateList(int duanmaType)
        {
            // The inner joins drop children with no matching product, and count(distinct) keeps a
            // product linked through several of these categories from being counted twice.
            SqlCommand cmd = new SqlCommand(
                "select d.PCID,d.CategoryName,d.ParentID,count(distinct p.ProductCode) as ProductCount"
                + " from w_ProductCategorys d"
                + " inner join w_ProductsAndCategorys pc on pc.PCID=d.PCID or pc.PCID in (select w_P_PCID from w_CateSelect where PCID=d.PCID)"
                + " inner join Product p on p.ProductCode=pc.ProductCode"
                + " where d.ParentID=@ParentID and p.IsOff=0 and p.IsDuanMa=1"
                + " group by d.PCID,d.CategoryName,d.ParentID order by d.PCID");
            cmd.Parameters.Add("@ParentID", SqlDbType.Int).Value = duanmaType;
            return new SqlConn().sqlExecute(cmd);
        }
    }
}
