/*
 * Static data-access methods for a clothing-advice section. Categories live in w_ClothsCollege,
 * articles in w_ClothesTopicList, article-to-product links in w_ClothesAndProduct, and per-page
 * article bodies in w_ClothesTopicPageList. Reads build SQL text, run it through
 * SqlConn.sqlExecute and return the DataTable as is; writes go through the DBOper table classes
 * with SET and WHERE strings, or through SqlConn.sqlUpdate for the page table. Deletes cascade by
 * hand, links before articles and articles before categories, and DelTypeDB reads the article ids
 * before it removes those articles. InsContentDB_Page returns the new topic id as text; page rows
 * are added by InsContentDB_Pagechild and read back in PageIndex order by
 * GetContentDB_pageByContentID.
 */
using System;
using System.Web;
using System.Data;
using System.Text.RegularExpressions;
using Selnotec.PMethod.Sql;
using Selnotec.www.DatasInfo.DataLayer.DBOper;
using Selnotec.PMethod;
using Selnotec.www.DatasInfo.DataLayer.DataClasses;
using DBOper = Selnotec.www.DatasInfo.DataLayer.DBOper;

namespace Selnotec.www.Rules.ClothesCollege
{
    /// <summary>
    /// 搭配学院
    /// </summary>
    public class ClothesCollegeBL
    {
        /// <summary>
        /// 转义SQL字符串值中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SafeSqlValue(string value)
        {
            // A null value maps to an empty string, so a null argument becomes '' in the SQL
            // instead of failing inside Replace.
            if (value == null)
            {
                return string.Empty;
            }
            // Doubling turns O'Neil into O''Neil, which a quoted SQL literal reads back as the
            // single apostrophe.
            return value.Replace("'", "''");
        }

        /// <summary>
        /// 获取推荐搭配一级分类
        /// </summary>
        /// <returns></returns>
        public static DataTable GetAllTypeDB()
        {
            // Returns every row of w_ClothsCollege whatever its PCID, so child categories come
            // back too, in no set order.
            string str_SQL = "SELECT CID,CName,PCID,CInfo";
            str_SQL += " FROM w_ClothsCollege";
            SqlConn temp_conn = new SqlConn();
            DataTable dt = temp_conn.sqlExecute(str_SQL);
            return dt;
        }

        /// <summary>
        /// 添加分类
        /// </summary>
        /// <param name="str_TypeName"></param>
        /// <param name="str_TypeDescript"></param>
        /// <returns></returns>
        public static bool InsTypeDB(string str_PTypeID, string str_TypeName, string str_TypeDescript)
        {
            // Convert.ToInt32 throws FormatException on a non-numeric parent id before anything is
            // inserted; a null id converts to 0.
            bool flag = DBOper.w_ClothsCollege.Insert(new w_ClothsCollege { CName = str_TypeName,PCID=Convert.ToInt32(str_PTypeID), CInfo=str_TypeDescript});
            return flag;
        }

        /// <summary>
        /// 修改分类
        /// </summary>
        /// <param name="str_ID"></param>
        /// <param name="str_Name"></param>
        /// <param name="str_Descript"></param>
        /// <returns></returns>
        public static bool UpdTypeDB(string str_ID, string str_PID, string str_Name, string str_Descript)
        {
            bool flag = false;
            // The SET clause writes PCID as a quoted literal like every other value, leaving the
            // conversion to the database.
            string str_Set = "CName='" + SafeSqlValue(str_Name) + "',";
            str_Set = str_Set + "CInfo='" + SafeSqlValue(str_Descript) + "',";
            str_Set = str_Set + "PCID='" + SafeSqlValue(str_PID) + "' ";
            string str_Condition = "CID='" + SafeSqlValue(str_ID) + "'";
            int result = DBOper.w_ClothsCollege.Update(str_Set, str_Condition);
            // Zero updated rows means no category had that CID, and the method then reports false.
            if (result > 0)
            {
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// 删除分类下的所有内容
        /// </summary>
        /// <param name="str_TypeID"></param>
        /// <returns></returns>
        public static bool DelTypeDB(string str_TypeID)
        {
            bool flag = false;
            // The category's article ids must be read before the articles are deleted, because the
            // product links are keyed by CTLID, not by CID.
            DataTable cdt = ContentDBByTypeID(str_TypeID);
            if (cdt != null)
            {
                // Only runs with at least one row, so the condition is never the invalid "CTLID in
                // (".
                if (cdt.Rows.Count != 0)
                {
                    string CTLID = "";
                    string strCondition = "CTLID in (";
                    for (int i = 0; i < cdt.Rows.Count; i++)
                    {
                        CTLID = cdt.Rows[i]["CTLID"].ToString();
                        // Every id but the last is followed by a comma, and the last closes the
                        // list; rows 3, 7 and 9 give "CTLID in (3,7,9)".
                        if (i < cdt.Rows.Count - 1)
                        {
                            strCondition = strCondition + CTLID + ",";
                        }
                        else
                        {
                            strCondition = strCondition + CTLID + ")";
                        }
                    }
                    int delResult = DBOper.w_ClothesAndProduct.Delete(strCondition);
                }
            }
            string CondContent = "CID='" + SafeSqlValue(str_TypeID) + "'";
            // Removes every article of the category once its product links are gone.
            int delCResult = DBOper.w_ClothesTopicList.Delete(CondContent);
            //删除分类
            string cond = "CID='" + SafeSqlValue(str_TypeID) + "'";
            int del = DBOper.w_ClothsCollege.Delete(cond);
            // The result reflects only the category delete, so a category with no articles still
            // returns true when its row existed.
            if (del > 0)
            {
                flag = true;
            }
            else 
            {
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// 根据类别ID获取分类内容
        /// </summary>
        /// <param name="str_TypeID"></param>
        /// <returns></returns>
        public static DataTable GetTypeDBByID(string str_TypeID)
        {
            string str_SQL = "SELECT CID,CName,PCID,CInfo";
            str_SQL += " FROM w_ClothsCollege";
            str_SQL += " WHERE CID='" + SafeSqlValue(str_TypeID) + "'";
            SqlConn temp_conn = new SqlConn();
            DataTable dt = temp_conn.sqlExecute(str_SQL);
            return dt;
        }

        /// <summary>
        /// 根据类别ID获取文章内容
        /// </summary>
        /// <param name="str_TypeID"></param>
        /// <returns></returns>
        public static DataTable ContentDBByTypeID(string str_TypeID)
        {
            // CID is not selected here; DelTypeDB uses this table only for its CTLID column.
            string str_SQL = "SELECT CTLID,w_CTLNameEn,CTLName,CTLContent,CTLAddDate,CTLUpdateDate";
            str_SQL += " FROM w_ClothesTopicList";
            str_SQL += " WHERE CID='" + SafeSqlValue(str_TypeID) + "'";
            SqlConn temp_conn = new SqlConn();
            DataTable dt = temp_conn.sqlExecute(str_SQL);
            return dt;
        }

        /// <summary>
        /// 获取所有关联文章
        /// </summary>
        /// <returns></returns>
        public static DataTable ContentAllDB()
        {
            // Unlike ContentDBByTypeID, this includes CID so each article can be tied to its
            // category.
            string str_SQL = "SELECT CTLID,CID,w_CTLNameEn,CTLName,CTLContent,CTLAddDate,CTLUpdateDate";
            str_SQL += " FROM w_ClothesTopicList";
            SqlConn temp_conn = new SqlConn();
            DataTable dt = temp_conn.sqlExecute(str_SQL);
            return dt;
        }
        /// <summary>
        /// 获取推荐商品
        /// </summary>
        /// <param name="str_TypeID"></param>
        /// <returns></returns>
        public static DataTable GetProductImgDB(string str_TypeID)
        {
            string str_SQL = "SELECT w_ProductPhotos.PhotoPath";
            str_SQL += " FROM Product INNER JOIN w_ProductPhotos";
            str_SQL += " ON Product.ProductCode";
            str_SQL += "=w_ProductPhotos.ProductCode";
            str_SQL += " WHERE PhotoType=1 ";
            // The argument is matched against w_ProductPhotos.ProductCode, and only PhotoType 1
            // photos of products with IsOff 0 and IsShow 1 are returned.
            str_SQL = str_SQL + " AND IsOff=0 AND IsShow=1 AND w_ProductPhotos.ProductCode='" + SafeSqlValue(str_TypeID) + "'";
            SqlConn temp_conn = new SqlConn();
            DataTable dt = temp_conn.sqlExecute(str_SQL);
            return dt;
        }

        /// <summary>
        /// 添加内容
        /// </summary>
        /// <param name="str_TypeID"></param>
        /// <param name="str_TitleNameEn"></param>
        /// <param name="str_TitleName"></param>
        /// <param name="str_Content"></param>
        /// <returns></returns>
        public static bool InsContentDB(string str_TypeID, string str_TitleNameEn, string str_TitleName, string str_Content)
        {
            // CTLUpdateDate is left unset on insert, CTLAddDate takes local server time, and a
            // non-numeric category id throws before the insert.
            bool flag = DBOper.w_ClothesTopicList.Insert(new w_ClothesTopicList {CTLName=str_TitleName,
            w_CTLNameEn=str_TitleNameEn,CTLContent=str_Content,CTLAddDate=DateTime.Now,CID=Convert.ToInt32(str_TypeID)});
            return flag;
        }

        /// <summary>
        /// 根据ID获取文章内容
        /// </summary>
        /// <param name="str_ContentID"></param>
        /// <returns></returns>
        public static DataTable GetContentDBByContentID(string str_ContentID)
        {
            string str_SQL = "SELECT CTLID,w_CTLNameEn,CTLName,CTLContent,CTLAddDate,CTLUpdateDate";
            str_SQL += " FROM w_ClothesTopicList";
            str_SQL += " WHERE CTLID='" + SafeSqlValue(str_ContentID) + "'";
            SqlConn temp_conn = new SqlConn();
            DataTable dt = temp_conn.sqlExecute(str_SQL);
            return dt;
        }

        /// <summary>
        /// 修改文章
        /// </summary>
        /// <param name="str_ContentID"></param>
        /// <param name="str_TitleNameEn"></param>
        /// <param name="str_TitleName"></param>
        /// <param name="str_Content"></param>
        /// <returns></returns>
        public static bool UpdContentDB(string str_ContentID, string str_TitleNameEn, string str_TitleName, string str_Content, string str_Type)
        {
            bool flag = false;
            string str_Set = "w_CTLNameEn='" + SafeSqlValue(str_TitleNameEn) + "',";
            str_Set = str_Set + "CTLName='" + SafeSqlValue(str_TitleName) + "',";
            // An empty str_Type leaves the article's category unchanged; str_Type must not be
            // null, since Equals is called on it.
            if (!str_Type.Equals(""))
            {
                str_Set = str_Set + "CID='" + SafeSqlValue(str_Type) + "',";
            }
            str_Set = str_Set + "CTLContent='" + SafeSqlValue(str_Content) + "', ";
            // The "s" format gives the culture-independent pattern yyyy-MM-ddTHH:mm:ss, which the
            // database can parse as a datetime literal.
            str_Set = str_Set + "CTLUpdateDate='" + DateTime.Now.ToString("s") + "'";
            string str_Condition = "CTLID='" + SafeSqlValue(str_ContentID) + "'";
            int result = DBOper.w_ClothesTopicList.Update(str_Set, str_Condition);
            if (result > 0)
            {
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// 删除文章
        /// </summary>
        /// <param name="str_ContentID"></param>
        /// <returns></returns>
        public static bool DelContentDB(string str_ContentID)
        {
            bool flag = false;

            //删除文章产品链接
            DelContentProductDB(str_ContentID);

            //删除文章
            string cond = "CTLID='" + SafeSqlValue(str_ContentID) + "'";
            // The link delete's result is not checked, so an article without links is still
            // deleted; page rows in w_ClothesTopicPageList are removed separately by
            // DelePageContent.
            int del = DBOper.w_ClothesTopicList.Delete(cond);
            // Returns true only when the article row itself was deleted.
            if (del > 0)
            {
                flag = true;
            }
            else 
            {
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// 获取文章关联商品
        /// </summary>
        /// <param name="str_ContentID"></param>
        /// <returns></returns>
        public static DataTable GetContentImgDB(string str_ContentID)
        {
            string str_SQL = "SELECT CTLID,ProductCode";
            str_SQL += " FROM w_ClothesAndProduct";
            str_SQL += " WHERE CTLID='" + SafeSqlValue(str_ContentID) + "'";
            SqlConn temp_conn = new SqlConn();
            DataTable dt = temp_conn.sqlExecute(str_SQL);
            return dt;
        }

        /// <summary>
        /// 更改文章商品关联
        /// </summary>
        /// <param name="str_ProductID"></param>
        /// <param name="str_ContentID"></param>
        /// <param name="int_Count"></param>
        /// <returns></returns>
        public static bool UpdContentProductDB(string[] str_ProductID, string str_ContentID, int int_Count)
        {
            // flag stays true unless an insert fails, so an array of only empty strings returns
            // true with nothing written.
            bool flag = true;
            bool flag2 = false;
            // With int_Count above zero the old links are deleted first; when no old link existed
            // the delete reports false and the method returns false without inserting anything.
            if (int_Count > 0)
            {
                bool flag1 = DelContentProductDB(str_ContentID);
                if (flag1)
                {
                    foreach (string str in str_ProductID)
                    {
                        // Empty ids are skipped rather than inserted as blank product codes.
                        if (!str.Equals(""))
                        {
                            flag2 = InsContentProductDB(str_ContentID, str);
                            if (!flag2)
                            {
                                flag = false;
                                // Stops at the first failed insert; links inserted before it stay
                                // in place.
                                break;
                            }
                        }

                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                foreach (string str in str_ProductID)
                {
                    if (!str.Equals(""))
                    {
                        flag2 = InsContentProductDB(str_ContentID, str);
                        if (!flag2)
                        {
                            flag = false;
                            break;
                        }
                    }

                }
            }
            return flag;
        }

        /// <summary>
        /// 删除之前文章产品关联
        /// </summary>
        /// <param name="str_ContentID"></param>
        /// <returns></returns>
        public static bool DelContentProductDB(string str_ContentID)
        {
            bool flag = false;

            string cond = "CTLID='" + SafeSqlValue(str_ContentID) + "'";
            int del = DBOper.w_ClothesAndProduct.Delete(cond);
            // Deleting zero rows counts as false, so a content id with no links reports false even
            // though nothing went wrong.
            if (del > 0)
            {
                flag = true;
            }
            else
            {
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// 插入文章商品关联
        /// </summary>
        /// <param name="str_ContentID"></param>
        /// <param name="str_ProductID"></param>
        /// <returns></returns>
        public static bool InsContentProductDB(string str_ContentID, string str_ProductID)
        {
            // A non-numeric content id throws FormatException from Convert.ToInt32 before the
            // insert.
            bool flag = DBOper.w_ClothesAndProduct.Insert(new w_ClothesAndProduct {CTLID=Convert.ToInt32(str_ContentID),
              ProductCode=str_ProductID});
            return flag;
        }

        /// <summary>
        /// 截取与处理文章输入
        /// </summary>
        /// <param name="text"></param>
        /// <param name="maxLength"></param>
        /// <returns></returns>
        public static string ValidateInputDB(string text, int maxLength)
        {
            // Remove special html characters
            text = text.Trim();
            // text must not be null, because Trim runs before this check; whitespace-only input
            // returns empty.
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            // Truncation happens before tags are removed, so maxLength counts raw markup, and a
            // tag cut short such as a trailing "<b" has no ">" and survives the later patterns.
            if (text.Length > maxLength)
                text = text.Substring(0, maxLength);
            // Collapses every run of two or more whitespace characters, newlines included, into
            // one space, before tags become newlines, so those newlines survive this step.
            text = Regex.Replace(text, @"[\s]{2,}", " "); //two or more spaces
            // <br>, <BR/> and runs of them become one newline, as does any opening <p ...> tag;
            // "<br />" with a space does not match here and is removed by the general tag rule.
            text = Regex.Replace(text, @"(<[b|B][r|R]/*>)+|(<[p|P](.|\n)*?>)", "\n");// <br>
            // Whitespace around &nbsp; is also consumed, so "<br>&nbsp;" first becomes "\n&nbsp;"
            // and then a single space, dropping the newline.
            text = Regex.Replace(text, @"(\s*&[n|N][b|B][s|S][p|P];\s*)+", " ");// &nbsp;
            // Strips every remaining tag, such as </p> or <span class="x">, leaving only text.
            text = Regex.Replace(text, @"<(.|\n)*?>", string.Empty);// any other tags 
            // Quotes are doubled last, so the result is ready for a quoted SQL literal and would
            // be doubled again if passed through SafeSqlValue.
            text = text.Replace("'", "''");
            return text;
        }

        /// <summary>
        /// 搜索文章标题
        /// </summary>
        /// <param name="str_Key"></param>
        /// <returns></returns>
        public static DataTable SearchContentData(string str_Key)
        {
            string str_SQL = "SELECT CTLID,CID,w_CTLNameEn,CTLName,CTLContent,CTLAddDate,CTLUpdateDate";
            str_SQL += " FROM w_ClothesTopicList";
            // Percent and underscore in the key stay LIKE wildcards, and an empty key matches
            // every non-null CTLName.
            str_SQL += " WHERE CTLName LIKE '%" + SafeSqlValue(str_Key) + "%'";
            SqlConn temp_conn = new SqlConn();
            DataTable dt = temp_conn.sqlExecute(str_SQL);
            return dt;
        }

        /// <summary>
        /// The full body p is also stored as CTLContent in the main row, and the id returned by
        /// Insert_page is passed back unchanged as text.
        /// </summary>
        public static string InsContentDB_Page(string str_TypeID, string str_TitleNameEn, string str_TitleName,string p)
        {
            //当插入文章时 采用插入主表 返回自增TopicID,将TopicID和内容一起插入子表中
            string topid = DBOper.w_ClothesTopicList.Insert_page(new w_ClothesTopicList { CTLName = str_TitleName,
                w_CTLNameEn = str_TitleNameEn, CTLContent = p, CTLAddDate = DateTime.Now, CID = Convert.ToInt32(str_TypeID) });
            return topid;
        }

        public static void InsContentDB_Pagechild(string str_TypeID, string p, int p_3)
        {
            try
            {
                // No column names are listed, so the three values fill the table's columns in
                // declared order; p_3 is written unquoted as an integer.
                string sql = "insert into w_ClothesTopicPageList values("+StringOper.SqlSafeString(str_TypeID,false)+",'" + StringOper.SqlSafeString(p,false) + "'," + p_3 + ")";
                SqlConn conn = new SqlConn();
                conn.sqlUpdate(sql);
            }
            catch(Exception ex)
            {
                // Any failure from building or running the insert propagates to the caller.
                throw ex;
            }
        }

        /// <summary>
        /// 根据文章的ID删除子表中的值
        /// </summary>
        /// <param name="str_ContentID"></param>
        /// <returns></returns>
        public static bool DelePageContent(string str_ContentID)
        {
            try
            {
                string sql = "Delete w_ClothesTopicPageList where TopicID=" + StringOper.SqlSafeString(str_ContentID, false);
                // True only when at least one row was deleted.
                return new SqlConn().sqlUpdate(sql)>0;
            }
            catch (Exception)
            {
                // An exception also yields false, so the caller cannot tell a failed command from
                // a topic with no page rows.
                return false;
            }
        }

        /// <summary>
        /// 根据文章的ID获取子分页表中的信息
        /// </summary>
        /// <param name="str_ContentID"></param>
        /// <returns></returns>
        public static DataTable GetContentDB_pageByContentID(string str_ContentID)
        {
            // Returns only the page text, ordered by PageIndex ascending so the pages can be
            // joined in sequence.
            string str_SQL = "SELECT PagerContent FROM w_ClothesTopicPageList "
                +" WHERE TopicID="+ StringOper.SqlSafeString(str_ContentID,false)+ "order by PageIndex asc";
            SqlConn temp_conn = new SqlConn();
            DataTable dt = temp_conn.sqlExecute(str_SQL);
            return dt;
        }
    }
}
