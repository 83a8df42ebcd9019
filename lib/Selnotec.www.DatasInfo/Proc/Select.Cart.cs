/*
 * Resolves a delivery area to its ID. For a cart, it reports stock in the warehouses serving that
 * area and the shortfall for each SKU. CheckSplitOrder parses the cart string and gathers
 * warehouse codes for the area, its city and its province. It then sums Storage stock for those
 * SKUs and warehouses and compares the totals with the ordered quantities in memory.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.Proc
{
    /// <summary>
    /// 购物车分单：收货地区的仓库及其库存
    /// </summary>
    public static partial class Select
    {
        /// <summary>
        /// 地区编号（Area.AreaID）：按区县名、城市名和省名查；没有时为 0
        /// </summary>
        public static int GetAreaId(string area, string city, string province)
        {
            SqlCommand cmd = new SqlCommand("select a.AreaID from Area as a inner join City as c on c.CityID = a.father"
                + " inner join Province as p on p.ProvinceID = c.father"
                + " where a.Area = @Area and c.CityName = @City and p.Province = @Province order by a.AreaID");
            // Null becomes empty and values are trimmed, so a missing name matches nothing and the
            // method returns 0.
            cmd.Parameters.Add("@Area", SqlDbType.NVarChar, 60).Value = (area ?? "").Trim();
            cmd.Parameters.Add("@City", SqlDbType.NVarChar, 50).Value = (city ?? "").Trim();
            cmd.Parameters.Add("@Province", SqlDbType.NVarChar, 40).Value = (province ?? "").Trim();
            DataTable table = new SqlConn().sqlExecute(cmd);
            // If several areas share the same names, the lowest AreaID wins because of the ORDER
            // BY.
            return table.Rows.Count == 0 ? 0 : Convert.ToInt32(table.Rows[0][0]);
        }

        /// <summary>
        /// 分单库存。procode 为购物车的货号、数量（Shopping_Car.GetProductCodes），如 "A01M,2,0|B02L,1,0"。
        /// 发往地区 areaId 的仓库为 AreaStorehouse 里该区县、其城市或其省份的仓库（都没有时为 0101）。返回两张表：
        /// [0] 分单库存：ProductCode（货号）, WarehouseId, amount（该仓库可订数），只列有货的，同一货号库存多的仓库在前；
        /// [1] 预订库存：这些仓库的库存合计不够购物车数量的货号：ProductCode, amount（缺的数量）。
        /// </summary>
        public static DataSet CheckSplitOrder(int areaId, string procode)
        {
            // Keys ignore case, so "a01m" and "A01M" merge into one entry. skus keeps first-seen
            // order for the shortage table.
            Dictionary<string, int> ordered = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            List<string> skus = new List<string>();
            foreach (string item in (procode ?? "").Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = item.Split(',');
                string sku = parts[0].Trim();
                int amount;
                // Entries with a blank SKU, no quantity or a non-numeric quantity are skipped, and
                // a third field is ignored. For example, "A01M,2,0|A01M,1,0" gives A01M a total of
                // 3.
                if (sku == "" || parts.Length < 2 || !int.TryParse(parts[1].Trim(), out amount))
                    continue;
                if (!ordered.ContainsKey(sku))
                {
                    ordered[sku] = 0;
                    skus.Add(sku);
                }
                ordered[sku] += amount;
            }

            // The second subquery takes Area.father, which is the city. The third climbs one more
            // level to the province through City.father.
            SqlCommand houses = new SqlCommand("select distinct HouseCode from AreaStorehouse where AreaID = @AreaID"
                + " or AreaID = (select father from Area where AreaID = @AreaID)"
                + " or AreaID = (select c.father from City as c inner join Area as a on a.father = c.CityID where a.AreaID = @AreaID)");
            houses.Parameters.Add("@AreaID", SqlDbType.Int).Value = areaId;
            List<string> houseCodes = new List<string>();
            foreach (DataRow row in new SqlConn().sqlExecute(houses).Rows)
                houseCodes.Add(row[0].ToString().Trim());
            // When no level has a warehouse configured, stock is checked only at the default
            // warehouse.
            if (houseCodes.Count == 0)
                houseCodes.Add(DefaultHouseCode);

            SqlCommand cmd = new SqlCommand();
            // Only rows with positive ForOrder are summed, so a SKU with no stock in these
            // warehouses produces no row at all.
            cmd.CommandText = "select s.ProductCode, s.HouseCode as WarehouseId, sum(s.ForOrder) as amount from Storage as s"
                + " where s.ProductCode" + ParameterList.In(cmd, "@c", skus) + " and s.HouseCode" + ParameterList.In(cmd, "@h", houseCodes) + " and s.ForOrder > 0"
                + " group by s.ProductCode, s.HouseCode order by s.ProductCode, amount desc, s.HouseCode";
            DataTable stock = new SqlConn().sqlExecute(cmd);
            stock.TableName = "Table";

            DataTable shortage = new DataTable("Table1");
            shortage.Columns.Add("ProductCode", typeof(string));
            shortage.Columns.Add("amount", typeof(int));
            foreach (string sku in skus)
            {
                int inStock = 0;
                foreach (DataRow row in stock.Rows)
                {
                    if (string.Equals(row["ProductCode"].ToString().Trim(), sku, StringComparison.OrdinalIgnoreCase))
                        inStock += Convert.ToInt32(row["amount"]);
                }
                // For example, 3 ordered with 1 in warehouse A and 1 in B gives inStock 2 and a
                // shortage row of 1. A SKU with no stock rows shows its full ordered amount.
                if (inStock < ordered[sku])
                    shortage.Rows.Add(sku, ordered[sku] - inStock);
            }

            DataSet ds = new DataSet();
            ds.Tables.Add(stock);
            ds.Tables.Add(shortage);
            return ds;
        }
    }
}
