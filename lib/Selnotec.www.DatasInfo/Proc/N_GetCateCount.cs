/*
 * Lists every direct child of a category, each with a count of on-sale products of the chosen type
 * that are linked to the child or to categories tied to it in w_CateSelect.
 */
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.Proc
{
    /// <summary>
    /// 类目的商品数量
    /// </summary>
    public static class N_GetCateCount
    {
        /// <summary>
        /// 类目 pcid 的各下级类目，及其子树中在售商品的数量
        /// </summary>
        /// <param name="pcid">上级类目 PCID，0 为顶级</param>
        /// <param name="type">计哪些商品：0 全部在售，1 断码（IsDuanMa），2 甩卖尾货（IsClear），3 积分商品（IsPoint）；其他值不计</param>
        /// <returns>PCID,CategoryName,ParentID,ProductCount；按 PCID</returns>
        public static DataTable Search(int pcid, int type)
        {
            // The count is a correlated subquery, so children with no matching product still
            // appear with 0. Since and binds tighter than or, any type other than 0 to 3 makes all
            // four branches false, and every count is then 0.
            SqlCommand cmd = new SqlCommand(
                "select d.PCID,d.CategoryName,d.ParentID,"
                + "(select count(distinct p.ProductCode) from w_ProductsAndCategorys pc inner join Product p on p.ProductCode=pc.ProductCode"
                + " where (pc.PCID=d.PCID or pc.PCID in (select w_P_PCID from w_CateSelect where PCID=d.PCID)) and p.IsOff=0"
                + " and (@Type=0 or @Type=1 and p.IsDuanMa=1 or @Type=2 and p.IsClear=1 or @Type=3 and p.IsPoint=1)) as ProductCount"
                + " from w_ProductCategorys d where d.ParentID=@PCID order by d.PCID");
            cmd.Parameters.Add("@PCID", SqlDbType.Int).Value = pcid;
            cmd.Parameters.Add("@Type", SqlDbType.Int).Value = type;
            return new SqlConn().sqlExecute(cmd);
        }
    }
}
