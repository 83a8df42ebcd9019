/*
 * Loads cart data from the database: SKU rows with product, price, stock in one warehouse and
 * promotion flags, plus suit, gift, prize and old campaign lists. Most product queries format the
 * shared ClothesSql template with a price expression, extra columns, an extra join and a WHERE
 * clause. Code lists reach the SQL through the fragments ParameterList.In builds on each command.
 * WithCategories pairs SKU tables with a category table to form a two-table DataSet. Stock figures
 * are summed for a single @HouseCode, which falls back to DefaultHouseCode when blank.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.Proc
{
    /// <summary>
    /// 购物车查询：购物车里的货号（SKU，Clothes.ClothesCode）连同商品、价格、仓库库存和类别
    /// </summary>
    public static partial class Select
    {
        /// <summary>
        /// 默认仓库
        /// </summary>
        private const string DefaultHouseCode = "0101";

        /// <summary>
        /// 一个货号一行的商品信息；{0} 为价格列，{1} 为附加列，{2} 为附加的 join，{3} 为条件。
        /// PForOrder 为所选仓库的可订数量；isSpe 在有特价（SPrice）时为真，这时 Price 即特价；
        /// Limit 为 1 表示商品在进行中的限购活动里。
        /// </summary>
        private const string ClothesSql =
            "select c.ClothesCode, c.ProductCode, p.ProductName, p.Unit, p.VPrice, {0} as Price, c.Size, c.Color,"
            + " isnull((select sum(s.ForOrder) from Storage as s where s.ProductCode = c.ClothesCode and s.HouseCode = @HouseCode), 0) as PForOrder,"
            + " p.IsDuanMa,"
            + " cast(case when isnull(p.SPrice, 0) > 0 then 1 else 0 end as bit) as isSpe,"
            + " p.SalesFlag as salesFlag,"
            + " case when exists (select 1 from w_LimitSalesDetail as ld inner join w_LimitSales as ls on ls.LimitSalesID = ld.LimitSalesID"
            + " where ld.ProductCode = p.ProductCode and ls.BeginTime <= getdate() and ls.EndTime >= getdate()) then 1 else 0 end as [Limit],"
            + " (select top 1 sp.StyleID from N_Style_Product as sp where sp.ProductCode = p.ProductCode order by sp.SortVal desc) as styleId,"
            + " (select top 1 si.Name from N_Style_Product as sp inner join N_Style_Infomation as si on si.StyleID = sp.StyleID"
            + " where sp.ProductCode = p.ProductCode order by sp.SortVal desc) as styleName{1}"
            + " from Clothes as c inner join Product as p on p.ProductCode = c.ProductCode{2}"
            + " where {3}"
            + " order by c.ProductCode, c.ClothesCode";

        /// <summary>
        /// 普通价格：有特价时取特价
        /// </summary>
        private const string ProductPrice = "case when isnull(p.SPrice, 0) > 0 then p.SPrice else p.Price end";

        /// <summary>
        /// 按商品编号查询时，每个商品取一个货号：先取未下架、所选仓库库存多的
        /// </summary>
        private const string MainClothesWhere =
            "c.ClothesCode = (select top 1 c2.ClothesCode from Clothes as c2 where c2.ProductCode = c.ProductCode"
            + " order by c2.IsOff, isnull((select sum(s2.ForOrder) from Storage as s2 where s2.ProductCode = c2.ClothesCode and s2.HouseCode = @HouseCode), 0) desc, c2.ClothesCode)";

        #region 普通商品和积分商品

        /// <summary>
        /// 购物车普通商品。返回两张表：
        /// [0] 每个货号一行：ClothesCode, ProductCode, ProductName, Unit, VPrice, Price, Size, Color, PForOrder（仓库可订数）,
        /// IsDuanMa, isSpe, salesFlag, Limit, styleId, styleName；
        /// [1] 这些商品的类别：productCode, cateid（商品所在类别及其上级类别）。
        /// ProductIDs 为空而给了 ProductCodes 时，按商品编号查询，每个商品只取一个货号。
        /// </summary>
        public static DataSet Select_Product_Shopping(Parameter.Select_Product_Shopping parameter)
        {
            // In regular pricing, Price is SPrice when SPrice is positive and the list price
            // otherwise.
            return SelectProducts(parameter.ProductIDs, parameter.ProductCodes, parameter.HouseCode, false);
        }

        /// <summary>
        /// 购物车积分换购商品（只含 PointProduct 里的商品）。两张表同 Select_Product_Shopping，
        /// 只是 Price 为换购时付的钱，另有 Points（换一件所需积分）。
        /// </summary>
        public static DataSet Select_PointProduct_Shopping(Parameter.Select_PointProduct_Shopping parameter)
        {
            // In point mode PointProduct is inner-joined, so products without an exchange entry
            // drop out.
            return SelectProducts(parameter.ProductIDs, parameter.ProductCodes, parameter.HouseCode, true);
        }

        /// <summary>
        /// 旧版换购购物车：积分换购商品的货号行（同 Select_PointProduct_Shopping 的第一张表）
        /// </summary>
        public static DataTable Select_ProductChangePoint_Shopping(Parameter.Select_Product_Shopping parameter)
        {
            // Returns only the SKU table, and no category lookup is run.
            return SelectClothes(parameter.ProductIDs, parameter.ProductCodes, parameter.HouseCode, true);
        }

        private static DataSet SelectProducts(string clothesCodes, string productCodes, string houseCode, bool isPoint)
        {
            return WithCategories(SelectClothes(clothesCodes, productCodes, houseCode, isPoint));
        }

        /// <summary>
        /// 货号表加上这些商品的类别表，组成两张表的 DataSet
        /// </summary>
        private static DataSet WithCategories(DataTable products)
        {
            // Collects distinct product codes in row order, so a product with several SKUs is
            // looked up for categories once.
            List<string> codes = new List<string>();
            foreach (DataRow row in products.Rows)
            {
                string code = row["ProductCode"].ToString();
                if (!codes.Contains(code))
                    codes.Add(code);
            }
            DataSet ds = new DataSet();
            // The tables are named Table and Table1, the default names of a two-result fill.
            products.TableName = "Table";
            ds.Tables.Add(products);
            // The column is named cateid here. Select_ProductCategoryCodeBYProductID returns the
            // same data with the column named PCID.
            DataTable categories = SelectCategories(codes, "cateid");
            categories.TableName = "Table1";
            ds.Tables.Add(categories);
            return ds;
        }

        private static DataTable SelectClothes(string clothesCodes, string productCodes, string houseCode, bool isPoint)
        {
            SqlCommand cmd = new SqlCommand();
            // Every stock subquery in ClothesSql and MainClothesWhere reads this parameter, so it
            // is added whichever WHERE branch is taken.
            cmd.Parameters.Add("@HouseCode", SqlDbType.VarChar, 10).Value = GetHouseCode(houseCode);
            string where;
            List<string> skus = ParameterList.Split(clothesCodes);
            // Explicit SKUs take precedence. Product codes are used only when no SKU was parsed
            // and productCodes is non-empty. With both empty, the SKU branch runs with an empty
            // list.
            if (skus.Count > 0 || string.IsNullOrEmpty(productCodes))
                where = "c.ClothesCode" + ParameterList.In(cmd, "@c", skus);
            else
                where = "c.ProductCode" + ParameterList.In(cmd, "@p", ParameterList.Split(productCodes)) + " and " + MainClothesWhere;
            // In point mode, Price and Points come from PointProduct. Otherwise no extra column or
            // join is added.
            if (isPoint)
                cmd.CommandText = string.Format(ClothesSql, "pp.Price", ", pp.Points",
                    " inner join PointProduct as pp on pp.ProductCode = p.ProductCode", where);
            else
                cmd.CommandText = string.Format(ClothesSql, ProductPrice, "", "", where);
            return new SqlConn().sqlExecute(cmd);
        }

        /// <summary>
        /// 商品的类别：商品直接所在的类别，以及它们的上级类别（w_CateSelect）
        /// </summary>
        private static DataTable SelectCategories(List<string> productCodes, string idColumn)
        {
            SqlCommand cmd = new SqlCommand();
            // The fragment is built once and pasted into both halves of the UNION, which refer to
            // the same parameters.
            string list = ParameterList.In(cmd, "@p", productCodes);
            // UNION removes duplicates. For example, if P1 is in category 5 and w_CateSelect maps
            // w_P_PCID 5 to PCID 2, the query returns (P1,5) and (P1,2) once each.
            cmd.CommandText = "select pc.ProductCode as productCode, pc.PCID as " + idColumn + " from w_ProductsAndCategorys as pc where pc.ProductCode" + list
                + " union select pc.ProductCode, e.PCID from w_ProductsAndCategorys as pc inner join w_CateSelect as e on e.w_P_PCID = pc.PCID where pc.ProductCode" + list
                + " order by 1, 2";
            return new SqlConn().sqlExecute(cmd);
        }

        /// <summary>
        /// 商品的类别，参数为带单引号的商品编号列表，例如 'P1','P2'。
        /// 返回 ProductCode, PCID（商品所在类别及其上级类别）。
        /// </summary>
        public static DataTable Select_ProductCategoryCodeBYProductID(string productCodes)
        {
            // Returns the same rows as the cart category table, with the second column named PCID.
            return SelectCategories(ParameterList.Split(productCodes), "PCID");
        }

        #endregion

        #region 套装

        /// <summary>
        /// 固定套装：SuitCode, Intro, Price（整套的价格），SuitIDs 为逗号分隔的套装编号
        /// </summary>
        public static DataTable Select_Suit_Shopping(Parameter.Select_Suit_Shopping parameter)
        {
            SqlCommand cmd = new SqlCommand();
            // Suits come back ordered by code, not in the order given in SuitIDs.
            cmd.CommandText = "select s.SuitCode, s.Intro, s.Price from Suit as s where s.SuitCode" + ParameterList.In(cmd, "@s", ParameterList.Split(parameter.SuitIDs))
                + " order by s.SuitCode";
            return new SqlConn().sqlExecute(cmd);
        }

        /// <summary>
        /// 固定套装里所选的货号：ClothesCode, ProductCode, ProductName, Unit, VPrice, Price（套装内单价）,
        /// Amount（一套里的件数）, Size, Color, PForOrder（仓库可订数）。只返回属于该套装（SuitDetail）的货号。
        /// </summary>
        public static DataTable Select_SuitProduct_Shopping(Parameter.Select_SuitProduct_Shopping parameter)
        {
            SqlCommand cmd = new SqlCommand();
            // @SuitCode is bound inside the join, so SKUs whose product is not in that suit's
            // SuitDetail are dropped.
            cmd.Parameters.Add("@SuitCode", SqlDbType.NVarChar, 15).Value = (parameter.SuitID ?? "").Trim();
            cmd.Parameters.Add("@HouseCode", SqlDbType.VarChar, 10).Value = GetHouseCode(parameter.HouseCode);
            // If one product appears in several SuitDetail rows of the same suit, each of its SKUs
            // repeats once per row.
            cmd.CommandText = "select c.ClothesCode, c.ProductCode, p.ProductName, p.Unit, p.VPrice, d.Price, d.Amount, c.Size, c.Color,"
                + " isnull((select sum(s.ForOrder) from Storage as s where s.ProductCode = c.ClothesCode and s.HouseCode = @HouseCode), 0) as PForOrder"
                + " from Clothes as c inner join Product as p on p.ProductCode = c.ProductCode"
                + " inner join SuitDetail as d on d.ProductCode = c.ProductCode and d.SuitCode = @SuitCode"
                + " where c.ClothesCode" + ParameterList.In(cmd, "@c", ParameterList.Split(parameter.ProductIDs))
                + " order by d.ID, c.ClothesCode";
            return new SqlConn().sqlExecute(cmd);
        }

        /// <summary>
        /// DIY 套装里所选的货号。返回两张表：
        /// [0] 属于该套装（SP_SelfDetail 的商品编号前缀）的货号行，列同 Select_Product_Shopping 的第一张表；
        /// [1] 这些商品的类别：productCode, cateid。
        /// </summary>
        public static DataSet Select_SelfSuitProduct_Shopping(Parameter.Select_SelfSuitProduct_Shopping parameter)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@HouseCode", SqlDbType.VarChar, 10).Value = GetHouseCode(parameter.HouseCode);
            cmd.Parameters.Add("@SelfCode", SqlDbType.NVarChar, 15).Value = (parameter.SuitID ?? "").Trim();
            // A SKU qualifies when its product code starts with any code listed for the DIY suit.
            // For example, a detail code "AB" matches products "AB01" and "AB02".
            string where = "c.ClothesCode" + ParameterList.In(cmd, "@c", ParameterList.Split(parameter.ProductIDs))
                + " and exists (select 1 from SP_SelfDetail as sd where sd.SelfCode = @SelfCode and c.ProductCode like sd.ProductCode + '%')";
            // Priced like regular cart items, with no extra column or join.
            cmd.CommandText = string.Format(ClothesSql, ProductPrice, "", "", where);
            return WithCategories(new SqlConn().sqlExecute(cmd));
        }

        #endregion

        #region 赠品和奖品

        /// <summary>
        /// 选中的赠品（旧促销规则 SP_Rules_Largess 的赠品），codes 为逗号分隔的货号。
        /// 每个规则的每个赠品一行：ProductCode（货号）, ProductID（规则里的赠品号）, RulesID, Price（赠品价）,
        /// amount（0，由调用方填数量）, ForOrder（仓库可订数）, Size, Color, ProductName, Unit, VPrice。
        /// </summary>
        public static DataTable get_non_data_fororder(string codes, string houseCode)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@HouseCode", SqlDbType.VarChar, 10).Value = GetHouseCode(houseCode);
            // The gift price comes from the rule, not the product, and amount is a constant 0. A
            // SKU that is a gift in several rules yields one row per rule.
            cmd.CommandText = "select c.ClothesCode as ProductCode, l.ProductID, l.RulesID, l.Price, 0 as amount,"
                + " isnull((select sum(s.ForOrder) from Storage as s where s.ProductCode = c.ClothesCode and s.HouseCode = @HouseCode), 0) as ForOrder,"
                + " c.Size, c.Color, p.ProductName, p.Unit, p.VPrice"
                + " from SP_Rules_Largess as l inner join Clothes as c on c.ClothesCode = l.ProductID"
                + " inner join Product as p on p.ProductCode = c.ProductCode"
                + " where l.ProductID" + ParameterList.In(cmd, "@c", ParameterList.Split(codes))
                + " order by l.RulesID, l.ID";
            return new SqlConn().sqlExecute(cmd);
        }

        /// <summary>
        /// 检查选中的赠品（Cookie NotMustHasSKU，格式 "规则号$货号|数量,货号|数量@规则号$..."）：
        /// 每个货号都须是该规则的赠品（SP_Rules_Largess），赠品总件数不超过 qty，
        /// 赠品总价（赠品价×数量）不超过 money。没有选赠品时为 true。
        /// </summary>
        public static bool check_non_Product(string data, double money, int qty)
        {
            // Each entry pairs a rule ID with a SKU and quantity. Repeats are kept, so a SKU
            // chosen twice counts twice toward the totals.
            List<KeyValuePair<int, KeyValuePair<string, int>>> chosen = new List<KeyValuePair<int, KeyValuePair<string, int>>>();
            List<string> skus = new List<string>();
            if (!string.IsNullOrEmpty(data))
            {
                foreach (string rule in data.Split(new char[] { '@' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] parts = rule.Split('$');
                    int rulesID;
                    // A rule part that is not a number rejects the whole selection. A rule with no
                    // '$' part is skipped.
                    if (!int.TryParse(parts[0].Trim(), out rulesID))
                        return false;
                    if (parts.Length < 2)
                        continue;
                    foreach (string item in parts[1].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] pq = item.Split('|');
                        string sku = pq[0].Trim();
                        // Quantity defaults to 1 when the '|' part is missing, and a non-numeric
                        // quantity rejects everything. For example, "3$A01M|2,B02L" gives
                        // (3,A01M,2) and (3,B02L,1).
                        int amount = 1;
                        if (pq.Length > 1 && !int.TryParse(pq[1].Trim(), out amount))
                            return false;
                        if (sku == "")
                            continue;
                        chosen.Add(new KeyValuePair<int, KeyValuePair<string, int>>(rulesID, new KeyValuePair<string, int>(sku, amount)));
                        if (!skus.Contains(sku))
                            skus.Add(sku);
                    }
                }
            }
            // When nothing was parsed, including null or empty data, the selection counts as
            // valid.
            if (chosen.Count == 0)
                return true;

            SqlCommand cmd = new SqlCommand();
            // Fetches every rule row for the chosen SKUs in one query. Matching against rule IDs
            // happens in memory below.
            cmd.CommandText = "select l.RulesID, l.ProductID, l.Price from SP_Rules_Largess as l where l.ProductID" + ParameterList.In(cmd, "@c", skus);
            DataTable table = new SqlConn().sqlExecute(cmd);

            int totalQty = 0;
            double totalMoney = 0;
            foreach (KeyValuePair<int, KeyValuePair<string, int>> one in chosen)
            {
                DataRow found = null;
                foreach (DataRow row in table.Rows)
                {
                    if (Convert.ToInt32(row["RulesID"]) == one.Key
                        && string.Equals(row["ProductID"].ToString().Trim(), one.Value.Key, StringComparison.OrdinalIgnoreCase))
                    {
                        found = row;
                        break;
                    }
                }
                // A SKU that this rule does not offer fails the check, even if another rule offers
                // it.
                if (found == null)
                    return false;
                totalQty += one.Value.Value;
                // For example, two units priced 9.9 and one priced 5 give totalQty 3 and
                // totalMoney 24.8.
                totalMoney += Convert.ToDouble(found["Price"]) * one.Value.Value;
            }
            // The small tolerance stops floating-point sums from failing a limit they exactly
            // reach.
            return totalQty <= qty && totalMoney <= money + 0.0001;
        }

        /// <summary>
        /// 奖品的库存，codes 为逗号分隔的货号：每个货号一行，[0] ForOrder（仓库可订数）, [1] ProductCode（货号）
        /// </summary>
        public static DataTable Prize_Product_fororder(string codes, string houseCode)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@HouseCode", SqlDbType.VarChar, 10).Value = GetHouseCode(houseCode);
            // SKUs missing from Clothes produce no row. ForOrder is 0 when Storage has no rows for
            // the warehouse.
            cmd.CommandText = "select isnull((select sum(s.ForOrder) from Storage as s where s.ProductCode = c.ClothesCode and s.HouseCode = @HouseCode), 0) as ForOrder,"
                + " c.ClothesCode as ProductCode from Clothes as c where c.ClothesCode" + ParameterList.In(cmd, "@c", ParameterList.Split(codes))
                + " order by c.ClothesCode";
            return new SqlConn().sqlExecute(cmd);
        }

        #endregion

        #region 旧活动的商品清单（Cart_SalesCodes）

        /// <summary>
        /// 加鞋活动（Cart_SalesCodes 的 0727 行）。返回两张表：
        /// [0] Codes（鞋的商品编号）, IsPromotion, Price（每双减的钱）, SuitRowNo；没有该行时无行；
        /// [1] clothescode：这些鞋的全部货号。
        /// </summary>
        public static DataSet GetCodes_0727()
        {
            DataSet ds = new DataSet();
            // The settings and the SKU list come from two separate queries, each with its own
            // command bound to kind 0727.
            DataTable setting = new SqlConn().sqlExecute(SalesCodesCommand(
                "select k.Codes, k.IsPromotion, k.Price, k.SuitRowNo from Cart_SalesCodes as k where k.Kind = @Kind", "0727"));
            setting.TableName = "Table";
            ds.Tables.Add(setting);
            DataTable shoes = new SqlConn().sqlExecute(SalesCodesCommand(
                "select c.ClothesCode as clothescode from Clothes as c inner join Cart_SalesCodes as k on k.Kind = @Kind"
                + " and ',' + replace(k.Codes, ' ', '') + ',' like '%,' + c.ProductCode + ',%' order by c.ClothesCode", "0727"));
            shoes.TableName = "Table1";
            ds.Tables.Add(shoes);
            return ds;
        }

        /// <summary>
        /// 加裙子活动（Cart_SalesCodes 的 0408 行）：[0] Codes（触发活动的商品编号前缀）, [1] SuitCodes（减价商品的编号前缀）,
        /// [2] IsPromotion, [3] Price（减的钱）, [4] SuitRowNo；没有该行时无行
        /// </summary>
        public static DataTable GetCodes_0408()
        {
            // No TOP clause is used, so every 0408 row is returned.
            return new SqlConn().sqlExecute(SalesCodesCommand(
                "select k.Codes, k.SuitCodes, k.IsPromotion, k.Price, k.SuitRowNo from Cart_SalesCodes as k where k.Kind = @Kind", "0408"));
        }

        /// <summary>
        /// 财付通支付减 60 的商品编号，逗号分隔（Cart_SalesCodes 的 TenPay 行）；没有时为空串
        /// </summary>
        public static string TenPay_SalesProductID
        {
            // The value is queried on every access and is not cached.
            get { return GetSalesCodes("TenPay"); }
        }

        /// <summary>
        /// 特价活动的商品编号，逗号分隔（Cart_SalesCodes 的 Sales1、Sales2 ... 行）；没有时为空串
        /// </summary>
        public static string getSalesProductID(int type)
        {
            // For example, type 2 reads the row whose Kind is "Sales2".
            return GetSalesCodes("Sales" + type);
        }

        private static string GetSalesCodes(string kind)
        {
            DataTable table = new SqlConn().sqlExecute(SalesCodesCommand("select k.Codes from Cart_SalesCodes as k where k.Kind = @Kind", kind));
            // A missing row or NULL Codes yields an empty string. If several rows exist, only the
            // first one returned is used.
            if (table.Rows.Count == 0 || table.Rows[0][0] == DBNull.Value)
                return "";
            return table.Rows[0][0].ToString().Trim();
        }

        private static SqlCommand SalesCodesCommand(string sql, string kind)
        {
            SqlCommand cmd = new SqlCommand(sql);
            // Every Cart_SalesCodes lookup binds the kind as a parameter rather than placing it in
            // the SQL text.
            cmd.Parameters.Add("@Kind", SqlDbType.VarChar, 20).Value = kind;
            return cmd;
        }

        #endregion

        #region 参数

        private static string GetHouseCode(string houseCode)
        {
            // Null, empty or whitespace-only codes fall back to the default warehouse; any other
            // code is trimmed.
            return string.IsNullOrEmpty(houseCode) || houseCode.Trim() == "" ? DefaultHouseCode : houseCode.Trim();
        }

        #endregion
    }
}
