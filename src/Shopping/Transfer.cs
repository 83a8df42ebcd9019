/*
 * Answers delivery questions for an address given as province, city and area names. It finds the
 * transfer methods serving an area, the express company and storehouse code covering it, whether
 * that company's IsOwn flag is 1, and a single transfer row by id. Queries are built as SQL
 * strings, with every name first passed through StringOper.SqlSafeString. They run either through
 * DBOper.Transfer or through a new SqlConn per call. Lookups fall back to 0 for the express
 * company and "0101" for the storehouse. Check_Address joins the region names onto the street
 * text.
 */
using System;
using Selnotec.www.DatasInfo.DataLayer.DataClasses;
using System.Data;

namespace Selnotec.www.Rules.Shopping
{
    public class Transfer
    {        
        /// <summary>
        /// 根据地区ID取配送方式
        /// </summary>
        /// <param name="Area"></param>
        /// <returns></returns>
        public static DataTable Select(string Area)
        {
            // Area is compared with AreaTransfer.AreaID, so callers pass an area id here rather
            // than a name.
            string Where = "TransferID in(Select TransferID from AreaTransfer where AreaID='" + Selnotec.PMethod.StringOper.SqlSafeString(Area, true) + "')";
            return Selnotec.www.DatasInfo.DataLayer.DBOper.Transfer.Select(Where);
        }
        /// <summary>
        /// 根据详细地区取匹配的配送方式
        /// </summary>
        /// <param name="Province"></param>
        /// <param name="City"></param>
        /// <param name="Area"></param>
        /// <returns></returns>
        public static DataTable Select(string Province, string City, string Area) {
            // Nested subqueries match the area name only under a city with the given name, and
            // that city only under the given province. An area name shared by several cities
            // therefore resolves to the right one. Any level that fails to match yields an empty
            // table. The nolock hints read without shared locks, so uncommitted rows may appear.
            string sql = "Select * from Transfer(nolock) where TransferID in(Select TransferID from AreaTransfer(nolock) where AreaID in(";
            sql += "Select AreaID From Area(nolock) Where Area='" + Selnotec.PMethod.StringOper.SqlSafeString(Area,true) + "' and father in(";
            sql += "Select CityID From City(nolock) Where CityName='" + Selnotec.PMethod.StringOper.SqlSafeString(City,true) + "' and father in(";
            sql += "Select ProvinceID From Province(nolock) Where Province='" + Selnotec.PMethod.StringOper.SqlSafeString(Province,true) + "'";
            sql += "))))";
            Selnotec.PMethod.Sql.SqlConn sqlconn = new Selnotec.PMethod.Sql.SqlConn();
            DataTable dt = sqlconn.sqlExecute(sql);
            return dt;
        }
        #region 查询订单针对地址的物流信息
        /// <summary>
        /// 根据三级地址查询快递公司ID号
        /// </summary>
        /// <param name="Province"></param>
        /// <param name="City"></param>
        /// <param name="Area"></param>
        /// <returns></returns>
        public static int Select_ExpressCompanyID(string Province, string City, string Area)
        {
            // Returns 0 in four cases: a name is empty, no row matches, any exception occurs (it
            // is swallowed, e.g. a DBNull ExpressCompanyID), or the stored value is negative. Null
            // names pass the != "" test and go on to the query.
            int ExpressCompanyID = 0;
            if (Province != "" && City != "" && Area != "")
            {
                try {
                    // The city and province ids are cast to nvarchar before being compared with
                    // father. If a subquery returns more than one row, the database raises an
                    // error and the catch leaves 0.
                    string sql = "Select ExpressCompanyID from Area where area='" + Selnotec.PMethod.StringOper.SqlSafeString(Area, true) + "' and father=cast((Select cityID from City where CityName='" + Selnotec.PMethod.StringOper.SqlSafeString(City, true) + "' and  father = cast((";
                    sql += "Select provinceID From Province Where province ='" + Selnotec.PMethod.StringOper.SqlSafeString(Province,true) + "'";
                    sql += ") as nvarchar)) as nvarchar)";
                    DataTable dt = new Selnotec.PMethod.Sql.SqlConn().sqlExecute(sql);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        ExpressCompanyID = Convert.ToInt32(dt.Rows[0]["ExpressCompanyID"]);
                    }
                } catch { }
                if (ExpressCompanyID < 0) {
                    ExpressCompanyID = 0;
                }
            }
            return ExpressCompanyID;
        }

        /// <summary>
        /// 根据1级地址查询AreaStorehouse
        /// </summary>
        /// <param name="Province"></param>
        /// <param name="City"></param>
        /// <param name="Area"></param>
        /// <returns></returns>
        public static string Select_Housecode(string Province, string City, string Area) {
            // Tries the area, then the city, then the province, and the first AreaStorehouse row
            // found wins. Example: no row for the area but one for the city gives the city's code.
            // Each step uses top 1 by name alone, not limited to the parent region. "0101" stays
            // when all three miss or any name is null or empty. Exceptions from the queries are
            // not caught here.
            string HouseCode = "0101";
            if (Province != null && City != null && Area != null && Province != ""&& City != ""&& Area != "") {
                string sql = "select HouseCode from AreaStorehouse where AreaID=cast((select top 1 AreaID from Area where area='" + Selnotec.PMethod.StringOper.SqlSafeString(Area, true) + "' ) as nvarchar)";
                DataTable dt = new Selnotec.PMethod.Sql.SqlConn().sqlExecute(sql);
                if (dt != null && dt.Rows.Count > 0)
                {
                    HouseCode = dt.Rows[0]["HouseCode"].ToString();
                }
                else {
                    string sql1 = "select HouseCode from AreaStorehouse where AreaID=cast((select top 1 cityID from City where CityName='" + Selnotec.PMethod.StringOper.SqlSafeString(City, true) + "' ) as nvarchar)";
                    DataTable dt1 = new Selnotec.PMethod.Sql.SqlConn().sqlExecute(sql1);
                    if (dt1 != null && dt1.Rows.Count > 0)
                    {
                        HouseCode = dt1.Rows[0]["HouseCode"].ToString();
                    }
                    else {
                        string sql2 = "select HouseCode from AreaStorehouse where AreaID=cast((select top 1 provinceID from Province where province='" + Selnotec.PMethod.StringOper.SqlSafeString(Province, true) + "' ) as nvarchar)";
                        DataTable dt2 = new Selnotec.PMethod.Sql.SqlConn().sqlExecute(sql2);
                        if (dt2 != null && dt2.Rows.Count > 0)
                        {
                            HouseCode = dt2.Rows[0]["HouseCode"].ToString();
                        }
                    }
                }
            }
            return HouseCode;
        }
        /// <summary>
        /// 判断快递公司是否是网站自营配送
        /// </summary>
        /// <param name="ExpressCompanyID"></param>
        /// <returns></returns>
        public static bool Check_ExpressCompany(int ExpressCompanyID)
        {
            bool flag = false;
            // The int is appended directly into the SQL. With no matching row the result is false,
            // and a DBNull IsOwn makes Convert throw.
            string sql = "select IsOwn from ExpressCompany where ExpressCompanyID=" + ExpressCompanyID;
            DataTable dt = new Selnotec.PMethod.Sql.SqlConn().sqlExecute(sql);
            if (dt != null && dt.Rows.Count > 0)
            {
                if (Convert.ToInt32(dt.Rows[0]["IsOwn"]) == 1)
                {
                    flag = true;
                }
            }
            return flag;
        }
        #endregion
        #region 根据配送方式的ID
        /// <summary>
        /// 根据配送方式的ID
        /// </summary>
        /// <param name="TransferID"></param>
        /// <returns></returns>
        public static Selnotec.www.DatasInfo.DataLayer.DataClasses.Transfer Select_ID(string TransferID)
        {
            // Returns null when no row matches; otherwise it builds the object from the first row.
            Selnotec.www.DatasInfo.DataLayer.DataClasses.Transfer rt = null;
            string Where = "TransferID='" + Selnotec.PMethod.StringOper.SqlSafeString(TransferID, true) + "'";
            DataTable dt = Selnotec.www.DatasInfo.DataLayer.DBOper.Transfer.Select(Where);
            if (dt != null && dt.Rows.Count > 0)
            {
                rt = new Selnotec.www.DatasInfo.DataLayer.DataClasses.Transfer(dt.Rows[0]);
            }
            return rt;
        }
        #endregion

        /// <summary>
        /// 拼写收货地址
        /// </summary>
        /// <param name="Province"></param>
        /// <param name="Area"></param>
        /// <param name="City"></param>
        /// <param name="Address"></param>
        /// <returns></returns>
        public static string Check_Address(string Province, string Area, string City, string Address)
        {
            string strAddress = "";
            // For the four listed names the province is left out, since the city already carries
            // it. The parameter order is Province, Area, City, Address, but the text is joined as
            // City then Area. The match is exact, so "北京市", as TenpayAddress.Province produces it,
            // takes the else branch.
            if (Province == "北京" || Province == "天津" || Province == "上海" || Province == "重庆")
            {
                strAddress = City + Area;
            }
            else 
            {
                strAddress = Province + City + Area;
            }

            // If Address already contains the composed prefix anywhere, it is returned unchanged;
            // otherwise the prefix is placed in front of it. Example: "北京" with City "北京市", Area
            // "朝阳区" and Address "某路1号" gives "北京市朝阳区某路1号". A null Address throws here.
            if (Address.IndexOf(strAddress) > -1)
            {
                strAddress = Address;
            }
            else 
            {
                strAddress = strAddress + Address;
            }
            return strAddress;
        }
    }
}
