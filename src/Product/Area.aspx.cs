/*
 * Looks up the province, city and area hierarchy for address pickers, aliasing columns so callers
 * can bind the same names at every level. It also resolves a province, city and area name triple
 * to one area ID, whose shipping options GetAreaExpressInfo lists. Queries that match by name only
 * return rows flagged IsShow = 1.
 */
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Selnotec.PMethod;
using Selnotec.PMethod.Sql;
using System.Data.SqlClient;
using Selnotec.www.DatasInfo.DataLayer.DBOper;

namespace Selnotec.www.Rules.Product
{
    public class Area
    {
        /// <summary>
        /// 等级为顶级的省份
        /// </summary>
        /// <returns></returns>
        public static DataTable Select_Top()
        {
            // Returns provinces except the three IDs excluded in the filter text passed to
            // Province.Select.
            return Province.Select("provinceID!=710000 and provinceID!=810000 and provinceID!=820000");
        }

        public static DataTable Select(string ParentValue)
        {
            DataTable dt = null;
            string qry_Sel = "000000";
            string strsql = "";

            // An empty ParentValue returns null. A null one passes this test and then fails at
            // Substring, and any value shorter than four characters makes Substring throw.
            if (ParentValue != "")
            {
                // Characters 2 and 3 of the parent code decide the level: "00" marks a province
                // code, so its cities are listed, while anything else is treated as a city code
                // whose areas are listed. Example: "440000" gives "00" and a City query; "440100"
                // gives "01" and an Area query.
                qry_Sel = ParentValue.Substring(2, 2);
                if (qry_Sel != "00")
                {
                    strsql = "Select AreaID as ProvinceID,AreaName as ProvinceName From Area Where father='" + StringOper.SqlSafeString(ParentValue, true) + "'";
                }
                else
                {
                    strsql = "Select CityID as ProvinceID,CityName as ProvinceName From City Where father='" + StringOper.SqlSafeString(ParentValue, true) + "'";
                }
                SqlConn conn = new SqlConn();
                dt = conn.sqlExecute(strsql);
            }
            return dt;
        }

        public static DataTable Select_City(string Province)
        {
            // Cities are matched by province name, not ID, and the name column is aliased Province
            // here rather than ProvinceName as in Select.
            string strSql = "Select CityID as ProvinceID,CityName as Province From City Where father in (Select ProvinceID From Province Where Province='" + StringOper.SqlSafeString(Province, true) + "') and IsShow=1";
            return new SqlConn().sqlExecute(strSql);
        }

        public static DataTable Select_Area(string City, string Province)
        {
            // The province lookup uses top 1, so if two provinces share a name, only one of them
            // narrows the city.
            string strSql = "Select AreaID as ProvinceID,Area as Province From Area Where father in (Select CityID From City Where CityName='" + StringOper.SqlSafeString(City, true) + "' and father=(select top 1 provinceID from Province  where province ='"+ StringOper.SqlSafeString(Province, true) +"')) and IsShow=1";
            return new SqlConn().sqlExecute(strSql);
        }

        public string GetAreaID(string province, string city, string area)
        {
            System.Text.StringBuilder sqlBuilder = new System.Text.StringBuilder();
            sqlBuilder.AppendLine(" select areaID from area AS a");
            sqlBuilder.AppendLine(" WHERE EXISTS");
            sqlBuilder.AppendLine(" (");
            sqlBuilder.AppendLine(" 	select * from city AS c");
            sqlBuilder.AppendLine(" 	WHERE EXISTS");
            sqlBuilder.AppendLine(" 	(");
            sqlBuilder.AppendLine(" 		select * from province");
            sqlBuilder.AppendLine(" 		WHERE province = @province");
            sqlBuilder.AppendLine(" 		AND c.father = provinceID");
            sqlBuilder.AppendLine(" 	)");
            sqlBuilder.AppendLine(" 	AND cityname = @city");
            sqlBuilder.AppendLine(" 	AND cityID = a.father");
            sqlBuilder.AppendLine(" )");
            sqlBuilder.AppendLine(" AND area = @area");
            sqlBuilder.AppendLine(" AND a.IsShow = 1");

            SqlCommand command = new SqlCommand(sqlBuilder.ToString());
            command.Parameters.Add(new SqlParameter("@province", SqlDbType.NVarChar,40) { Value = province });
            command.Parameters.Add(new SqlParameter("@city", SqlDbType.NVarChar,50) { Value = city });
            command.Parameters.Add(new SqlParameter("@area", SqlDbType.NVarChar,60) { Value = area });

            SqlConn conn = new SqlConn();
            DataTable dt = conn.sqlExecute(command);
            // Only a single exact match gives an ID; no match or several matches return null, so
            // callers must treat null as not resolved.
            if (dt.Rows.Count == 1)
            {
                return dt.Rows[0][0].ToString();
            }
            return null;
        }

        public System.Data.DataTable GetAreaExpressInfo(string areaID)
        {
            // Lists the warehouse, transfer method, time limit, price and remark for each enabled
            // transfer of a shown area, read WITH(NOLOCK) over the DBCONNSTR connection.
            System.Text.StringBuilder sqlBuilder = new System.Text.StringBuilder();
            sqlBuilder.AppendLine(" SELECT ");
            sqlBuilder.AppendLine(" 	w.warehouseName,");
            sqlBuilder.AppendLine(" 	t.Transferway,");
            sqlBuilder.AppendLine(" 	LimitTime,");
            sqlBuilder.AppendLine(" 	IsReplacement,");
            sqlBuilder.AppendLine(" 	IsPos,");
            sqlBuilder.AppendLine(" 	a.remark,");
            sqlBuilder.AppendLine(" 	transferprice");
            sqlBuilder.AppendLine(" FROM areaexpress AS e WITH(NOLOCK)");
            sqlBuilder.AppendLine(" INNER JOIN areatransfer AS at WITH(NOLOCK) ON e.AreaID = at.AreaID AND e.TransferID = at.TransferID");
            sqlBuilder.AppendLine(" INNER JOIN [transfer] AS t WITH(NOLOCK) ON at.transferID = t.transferID");
            sqlBuilder.AppendLine(" INNER JOIN warehouse as w WITH(NOLOCK) ON e.HouseCode = w.warehouseID");
            sqlBuilder.AppendLine(" INNER JOIN area AS a WITH(NOLOCK) ON e.AreaID = a.AreaID");
            // AppendFormat adds no line break, so the AND clauses that follow land on the same
            // text line; their leading spaces keep the tokens apart.
            sqlBuilder.AppendFormat(" WHERE a.AreaID = '{0}'", StringOper.SqlSafeString(areaID, true));
            sqlBuilder.AppendLine(" AND t.IsEnable = 1");
            sqlBuilder.AppendLine(" AND w.[Enable] = 1");
            sqlBuilder.AppendLine(" AND a.IsShow = 1");

            SqlConn conn = new SqlConn("DBCONNSTR", true);
            return conn.sqlExecute(sqlBuilder.ToString());
        }
    }
}
