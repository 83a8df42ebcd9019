/*
 * Finds products that can be given away, drawn from an explicit product list and a category list,
 * in one query whose in clauses are built with ParameterList.
 */
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.Proc
{
    /// <summary>
    /// 促销赠品的候选商品
    /// </summary>
    public static class Present
    {
        /// <summary>
        /// 可以赠送的商品：列出的商品，以及列出的类别（含下级类别）里的商品，只取未下架且有可订货号的。
        /// productIds、cateIds 为逗号列表。每个商品一行：ProductCode, ProductName, Unit, VPrice,
        /// price（售价，有特价时为特价）, oldPrice（同 price）, ForOrder（各尺寸可订数之和）。
        /// </summary>
        public static DataTable GetPresentByProductIDsAndCateIds(string productIds, string cateIds)
        {
            SqlCommand cmd = new SqlCommand();
            string products = ParameterList.In(cmd, "@p", ParameterList.Split(productIds));
            // The category clause text is inserted twice, but its @k parameters are added only
            // once; both copies refer to the same names.
            string categories = ParameterList.In(cmd, "@k", ParameterList.Split(cateIds));
            // price and oldPrice use the same expression, in which a positive SPrice wins over
            // Price. A product matches if its code is listed, if one of its categories is listed,
            // or if its category is a w_P_PCID under a listed PCID; with both lists empty, every
            // in clause is in (null) and no product is returned.
            cmd.CommandText = "select p.ProductCode, p.ProductName, p.Unit, p.VPrice,"
                + " cast(case when isnull(p.SPrice, 0) > 0 then p.SPrice else p.Price end as money) as price,"
                + " cast(case when isnull(p.SPrice, 0) > 0 then p.SPrice else p.Price end as money) as oldPrice,"
                + " (select sum(c.ForOrder) from Clothes as c where c.ProductCode = p.ProductCode and c.IsOff = 0) as ForOrder"
                + " from Product as p"
                + " where p.IsOff = 0 and exists (select 1 from Clothes as c where c.ProductCode = p.ProductCode and c.IsOff = 0 and c.ForOrder > 0)"
                + " and (p.ProductCode" + products
                + " or exists (select 1 from w_ProductsAndCategorys as pc where pc.ProductCode = p.ProductCode and (pc.PCID" + categories
                + " or exists (select 1 from w_CateSelect as e where e.w_P_PCID = pc.PCID and e.PCID" + categories + "))))"
                + " order by p.ProductCode";
            return new SqlConn().sqlExecute(cmd);
        }
    }
}
