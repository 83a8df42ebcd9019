/*
 * Reads college categories, topic articles and the pages of multi-page articles, and also lists,
 * adds and deletes recommendations. The raw queries are built by joining SQL strings and run
 * through SqlConn.sqlExecute, and any numeric ID in them is first passed through SqlNumber. The
 * paged article list and the recommendation calls go through the DBOper data layer instead. Page
 * bodies returned by getPageContent are first passed through BackHtml.
 */
using System.Data;
using Selnotec.www.DatasInfo.DataLayer;
using Selnotec.www.DatasInfo.DataLayer.DataClasses;
using Selnotec.PMethod;
using DBOper = Selnotec.www.DatasInfo.DataLayer.DBOper;

namespace Selnotec.www.Rules.ClothesCollege
{
    public class SchoolBL
    {
        /// <summary>
        /// 获取所有搭配学院类型，返回DataTable
        /// </summary>
        /// <version>2010-05-27</version>
        public static System.Data.DataTable GetAllTypeDB()
        {
            string str_Sql = "SELECT CID,CName,PCID,CInfo";
            str_Sql += " FROM w_ClothsCollege";

            System.Data.DataTable tab = new Selnotec.PMethod.Sql.SqlConn().sqlExecute(str_Sql);

            return tab;
        }

        
        /// <summary>
        /// 根据分类ID获取文章列表，返回DataTable
        /// </summary>
        /// <version>2010-05-27</version>
        public static System.Data.DataTable ContentDBByTypeID(string str_TypeID)
        {
            string str_Sql = "SELECT CTLID,w_CTLNameEn,CTLName,CTLContent,CTLAddDate,CTLUpdateDate";
            str_Sql += " FROM w_ClothesTopicList";
            // SqlNumber turns the ID into plain digits before it is appended, so an ID that is not
            // a number throws before any query is built.
            str_Sql += " WHERE CID=" + SqlNumber(str_TypeID);

            System.Data.DataTable tab = new Selnotec.PMethod.Sql.SqlConn().sqlExecute(str_Sql);

            return tab;
        }

        /// <summary>
        /// 根据文章ID获取，返回DataTable
        /// </summary>
        /// <version>2010-05-27</version>
        public static System.Data.DataTable GetContentDBByContentID(string str_ContentID)
        {
            string str_Sql = "SELECT CTLID,w_CTLNameEn,CTLName,CTLContent,CTLAddDate,CTLUpdateDate";
            str_Sql += " FROM w_ClothesTopicList";
            str_Sql += " WHERE CTLID=" + SqlNumber(str_ContentID);

            System.Data.DataTable tab = new Selnotec.PMethod.Sql.SqlConn().sqlExecute(str_Sql);

            return tab;
        } 
        
        /// <summary>
        /// 根据分类ID获取文章列表，返回DataTable（分页）
        /// </summary>
        /// <version>2011-05-12</version>
        public static System.Data.DataTable ContentDBByTypeID(string str_TypeID, int int_PageIndex, int int_PageSize, ref int recordCount)
        {
              string sql = "CID={0}";
              // Unlike the unpaged overload, this one escapes the ID with SqlSafeString and does
              // not parse it. The text is only the condition fragment; Select_ adds the rest,
              // sorts on CTLAddDate and fills recordCount through the ref parameter.
              sql = string.Format(sql, Selnotec.PMethod.StringOper.SqlSafeString(str_TypeID, true));

              return DBOper.w_ClothesTopicList.Select_(sql, "CTLAddDate", int_PageIndex, int_PageSize, ref recordCount);
        }

        /// <summary>
        /// 获取所有
        /// </summary>
        /// <version>2011-05-12</version>
        public static DataTable GetCommendList()
        {
            return DBOper.w_ClothsCollegeCommend.Select();
        }
        /// <summary>
        /// 添加
        /// </summary>
        /// <version>2011-05-12</version>
        public static bool AddCommend(w_ClothsCollegeCommend obj)
        {
            return DBOper.w_ClothsCollegeCommend.Insert(obj);
        }
        public static bool DelCommend(string where)
        {
            // Delete gives the number of affected rows: any positive count maps to true and zero
            // to false. The where text is passed on as given.
            return DBOper.w_ClothsCollegeCommend.Delete(where) > 0;
        }
        /// <summary>
        /// 根据文章ID获取
        /// </summary>
        /// <version>2011-05-12</version>
        public static DataTable GetContentDBByContentID_pager(string id)
        {
            // Lists the page rows of one topic in ascending PageIndex order; each id can then be
            // handed to getPageContent.
            string str_Sql = "SELECT id,PageIndex FROM w_ClothesTopicPageList  WHERE TopicID="+SqlNumber(id)+" order by PageIndex asc";
            System.Data.DataTable tab = new Selnotec.PMethod.Sql.SqlConn().sqlExecute(str_Sql);
          return tab;
        }
        /// <summary>
        /// 根据文章ID获取
        /// </summary>
        /// <version>2011-05-12</version>
        public static string getPageContent(string p)
        {
            string str_Sql = "SELECT PagerContent FROM w_ClothesTopicPageList  WHERE  [id]=" + SqlNumber(p); ;
            System.Data.DataTable tab = new Selnotec.PMethod.Sql.SqlConn().sqlExecute(str_Sql);
            // A null table or no matching row yields an empty string; otherwise the first column
            // of the first row is unescaped by BackHtml.
            if (tab != null && tab.Rows.Count > 0)
                return BackHtml(tab.Rows[0][0].ToString());
            else
                return "";
        }
        private static string SqlNumber(string value)
        {
            // Parses with invariant culture and integer style, which allows surrounding whitespace
            // and a leading sign, then prints the value back: " 42 " gives "42" and "-7" stays
            // "-7". Empty, null, non-numeric or out-of-range input throws.
            return long.Parse(value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        protected static string BackHtml(string str_Html)
        {
            // The forms with a semicolon must be replaced first: "&lt;b&gt;" becomes "<b>", but
            // running the "&lt" replacement first would leave "<;b>;".
            str_Html = str_Html.Replace("&lt;", "<");
            str_Html = str_Html.Replace("&gt;", ">");
            str_Html = str_Html.Replace("&lt", "<");
            str_Html = str_Html.Replace("&gt", ">");
            // Turns the literal digit tokens back into a double quote and a single quote.
            str_Html = str_Html.Replace("750920", "\"");
            str_Html = str_Html.Replace("750910", "'");
            return str_Html;
        }
    }
}
