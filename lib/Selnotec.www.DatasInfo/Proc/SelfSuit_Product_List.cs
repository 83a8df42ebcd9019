/*
 * Reads product data for DIY suits: the candidate products a suit rule allows, and per-SKU details
 * expanded by category for checking a chosen set. Both queries take their lists through
 * ParameterList. Both use the special price when SPrice is positive.
 */
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.Proc
{
    /// <summary>
    /// DIY 套装的商品
    /// </summary>
    public static class SelfSuit_Product_List
    {
        /// <summary>
        /// 准则的商品：列出的商品，以及列出的类别（含下级类别）里的商品，只取未下架的，并按参数的四个标志去掉不要的特殊商品。
        /// 第一张表每个商品一行：ProductCode, ProductName, Price, IsSpe, IsDuanMa, SalesFlag。两个列表都为空时没有行。
        /// </summary>
        public static DataSet SelfSuit_ProductCategoryList(Parameter.SelfSuit_Product_List parameter)
        {
            SqlCommand cmd = new SqlCommand();
            string products = ParameterList.In(cmd, "@p", ParameterList.Split(parameter.ProductID));
            // The category fragment is built once and pasted into the query twice.
            string categories = ParameterList.In(cmd, "@k", ParameterList.Split(parameter.CatecoryID));
            // Each flag lets one kind of special product through. IsSpe 1 keeps special-priced
            // products, IsDuanMa 1 keeps IsDuanMa products, SalesFlag 1 keeps SalesFlag 2
            // products, and SalesFlag1 2 keeps SalesFlag 1 products. Any other value excludes that
            // kind.
            cmd.Parameters.Add("@IsSpe", SqlDbType.Int).Value = parameter.IsSpe;
            cmd.Parameters.Add("@IsDuanMa", SqlDbType.Int).Value = parameter.IsDuanMa;
            cmd.Parameters.Add("@SalesFlag", SqlDbType.Int).Value = parameter.SalesFlag;
            cmd.Parameters.Add("@SalesFlag1", SqlDbType.Int).Value = parameter.SalesFlag1;
            // A product qualifies if it is listed directly, if one of its categories is listed, or
            // if one of its categories sits under a listed category through w_CateSelect.
            cmd.CommandText = "select p.ProductCode, p.ProductName, cast(case when isnull(p.SPrice, 0) > 0 then p.SPrice else p.Price end as money) as Price,"
                + " cast(case when isnull(p.SPrice, 0) > 0 then 1 else 0 end as int) as IsSpe, cast(p.IsDuanMa as int) as IsDuanMa, p.SalesFlag"
                + " from Product as p"
                + " where p.IsOff = 0"
                + " and (p.ProductCode" + products
                + " or exists (select 1 from w_ProductsAndCategorys as pc where pc.ProductCode = p.ProductCode and (pc.PCID" + categories
                + " or exists (select 1 from w_CateSelect as e where e.w_P_PCID = pc.PCID and e.PCID" + categories + "))))"
                + " and (isnull(p.SPrice, 0) <= 0 or @IsSpe = 1)"
                + " and (p.IsDuanMa = 0 or @IsDuanMa = 1)"
                + " and (p.SalesFlag <> 2 or @SalesFlag = 1)"
                + " and (p.SalesFlag <> 1 or @SalesFlag1 = 2)"
                + " order by p.ProductCode";
            DataSet ds = new DataSet();
            // The result is a single table wrapped in a DataSet.
            ds.Tables.Add(new SqlConn().sqlExecute(cmd));
            return ds;
        }

        /// <summary>
        /// 货号（逗号列表）的商品信息，每个货号的每个类别（含上级类别）一行，没有类别时一行（pcid 为空）：
        /// ClothesCode, ProductCode, ProductName, price（售价，有特价时为特价）, IsDuanMa（0/1）, IsSpe（0/1）, SalesFlag, pcid
        /// </summary>
        public static DataTable w_select_SeftSuit_ProductNew(string clothesCodes)
        {
            SqlCommand cmd = new SqlCommand();
            // The left join keeps SKUs that have no category. The UNION adds parent categories and
            // removes duplicates. For example, a SKU whose product sits in categories 5 and 7,
            // with no parents, yields two rows.
            cmd.CommandText = "select c.ClothesCode, c.ProductCode, p.ProductName,"
                + " cast(case when isnull(p.SPrice, 0) > 0 then p.SPrice else p.Price end as money) as price,"
                + " cast(p.IsDuanMa as int) as IsDuanMa, cast(case when isnull(p.SPrice, 0) > 0 then 1 else 0 end as int) as IsSpe, p.SalesFlag, x.pcid"
                + " from Clothes as c inner join Product as p on p.ProductCode = c.ProductCode"
                + " left join (select pc.ProductCode, pc.PCID as pcid from w_ProductsAndCategorys as pc"
                + " union select pc.ProductCode, e.PCID from w_ProductsAndCategorys as pc inner join w_CateSelect as e on e.w_P_PCID = pc.PCID) as x"
                + " on x.ProductCode = c.ProductCode"
                + " where c.ClothesCode" + ParameterList.In(cmd, "@c", ParameterList.Split(clothesCodes))
                + " order by c.ClothesCode, x.pcid";
            return new SqlConn().sqlExecute(cmd);
        }
    }
}
