/*
 * Maps province, city and area names to a storehouse code by walking the Province, City and Area
 * tables through their father links.
 */
using Selnotec.PMethod.Sql;
using Selnotec.PMethod;
using System.Data;
namespace Selnotec.www.Rules.Shopping
{
    public class AreaStorehouse
    {
        /// <summary>
        /// 查询用户地区对应的仓库编码
        /// </summary>
        /// <param name="Province"></param>
        /// <param name="City"></param>
        /// <param name="Area"></param>
        /// <returns></returns>
        public static string Select(string Province,string City,string Area)
        {
            string HouseCode = "0101";
            // The nested IN subqueries find the named area only under the named city inside the
            // named province, so the same area name under another city doesn't match.
            string sql = "Select * from AreaStorehouse where AreaID in(";
            sql += "Select AreaID From Area(nolock) Where Area='" + StringOper.SqlSafeString(Area, true) + "' and father in(";
            sql += "Select CityID From City(nolock) Where CityName='" + StringOper.SqlSafeString(City, true) + "' and father in(";
            sql += "Select ProvinceID From Province(nolock) Where Province='" + StringOper.SqlSafeString(Province, true) + "'";
            sql += ")))";
            DataTable Temp = new SqlConn().sqlExecute(sql);
            if (Temp != null && Temp.Rows.Count > 0)
            {
                // With several matches the first row returned is used, since there is no ORDER BY;
                // with no match the default set above is kept.
                HouseCode = Temp.Rows[0]["HouseCode"].ToString();
            }
            return HouseCode;
        }
    }
}
