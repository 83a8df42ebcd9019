/*
 * Reads and edits product categories, their properties (w_CategoryProperty) and property values
 * (w_CateProValue) in a SQL Server database, along with the rows that link products to categories
 * and styles. Every method is static and stands alone. Each one builds a SqlCommand, either text
 * or a stored procedure, and runs it on a new SqlConn or SqlConns, or it goes through the DBOper
 * table wrappers, so no state is kept between calls. The two property readers turn raw property
 * rows into display tables, replacing flag columns with Chinese labels. Deletions that touch
 * several tables run as separate commands, one after another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod;
using Selnotec.PMethod.Sql;
using Selnotec.www.DatasInfo;
using Selnotec.www.DatasInfo.DataLayer.DataClasses;
using DBOper = Selnotec.www.DatasInfo.DataLayer.DBOper;
using Selnotec.www.DatasInfo.Proc;

namespace Selnotec.www.Rules.ProductCategory
{
    /// <summary>
    /// Has only static members, so callers use it without creating an instance and nothing is
    /// cached between calls.
    /// </summary>
    public class w_ProductCategory
    {
        /// <summary>
        /// Returns true when no category row has PARENTID equal to pcid, meaning the category has
        /// no children. A null pcid is sent as DBNull, and "PARENTID = NULL" matches no row, so the
        /// result is true.
        /// </summary>
        public static bool IsPcidLast(string pcid)
        {
            string str = "SELECT * FROM W_PRODUCTCATEGORYS WHERE PARENTID = @PCID";
            SqlCommand cmd = new SqlCommand(str);
            cmd.Parameters.AddWithValue("@PCID", (object)pcid ?? DBNull.Value);
            DataTable dt = new SqlConn().sqlExecute(cmd);
            // Only the row count matters here; the selected columns are never read.
            if (dt.Rows.Count > 0)
                return false;
            else
                return true;
        }
        /// <summary>
        /// 获取分类数量
        /// </summary>
        /// <param name="pcid"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static DataTable GetAllCategoryCount(int pcid, int type)
        {
            // Passes both arguments straight to N_GetCateCount.Search and returns its table
            // unchanged.
            return N_GetCateCount.Search(pcid, type);
        }

        /// <summary>
        /// Builds one w_CategoryProperty per row whose PCID equals CategoryID. A null or empty
        /// result gives an empty list, never null.
        /// </summary>
        public static List<w_CategoryProperty> GetProperty(int CategoryID)
        {
            List<w_CategoryProperty> myProperty = new List<w_CategoryProperty>();
            DataTable dt = DBOper.w_CategoryProperty.Select(" " + "PCID" + "=" + CategoryID.ToString() + " ");
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow anrow in dt.Rows)
                {
                    myProperty.Add(getAnInstance(anrow));
                }
            }
            return myProperty;
        }


        /// <summary>
        /// Same output shape as GetAllProperty, but it gathers properties from every category that
        /// w_CateSelect links to CategoryID through w_p_PCID. The CASE in ORDER BY gives 0 to rows
        /// from other categories and 1 to the category's own rows. With CategoryID 7 linked to
        /// itself and to 3, category 3's properties come first and category 7's come last.
        /// </summary>
        public static DataTable GetAllPropertyAllDeeps(int CategoryID)
        {
            string sql = "select w_CategoryProperty.* from w_CategoryProperty "
                       + "inner join w_CateSelect on w_CateSelect.PCID=w_CategoryProperty.PCID "
                       + "where w_CateSelect.w_p_PCID=" + CategoryID.ToString() + "  "
                       + "order by case when w_CateSelect.w_P_PCID=w_CateSelect.PCID then 1 else 0 end";
            SqlConn conn = new SqlConn();
            DataTable dt_temp = conn.sqlExecute(sql);
            DataTable dt_end = new DataTable();
            // The first 15 source columns are copied by position, so the query result must have at
            // least 15 columns, or indexing throws. Their values later go in as strings, because
            // these DataColumns have no type set.
            dt_end.Columns.Add(new DataColumn(dt_temp.Columns[0].ColumnName.ToString()));
            dt_end.Columns.Add(new DataColumn(dt_temp.Columns[1].ColumnName.ToString()));
            dt_end.Columns.Add(new DataColumn(dt_temp.Columns[2].ColumnName.ToString()));
            dt_end.Columns.Add(new DataColumn(dt_temp.Columns[3].ColumnName.ToString()));
            dt_end.Columns.Add(new DataColumn(dt_temp.Columns[4].ColumnName.ToString()));
            dt_end.Columns.Add(new DataColumn(dt_temp.Columns[5].ColumnName.ToString()));
            dt_end.Columns.Add(new DataColumn(dt_temp.Columns[6].ColumnName.ToString()));
            dt_end.Columns.Add(new DataColumn(dt_temp.Columns[7].ColumnName.ToString()));
            dt_end.Columns.Add(new DataColumn(dt_temp.Columns[8].ColumnName.ToString()));
            dt_end.Columns.Add(new DataColumn(dt_temp.Columns[9].ColumnName.ToString()));
            dt_end.Columns.Add(new DataColumn(dt_temp.Columns[10].ColumnName.ToString()));
            dt_end.Columns.Add(new DataColumn(dt_temp.Columns[11].ColumnName.ToString()));
            dt_end.Columns.Add(new DataColumn(dt_temp.Columns[12].ColumnName.ToString()));
            dt_end.Columns.Add(new DataColumn(dt_temp.Columns[13].ColumnName.ToString()));
            dt_end.Columns.Add(new DataColumn(dt_temp.Columns[14].ColumnName.ToString()));
            // The two extra columns hold the Chinese texts for validity and for the search flag.
            // They are the last two values of each row array below.
            dt_end.Columns.Add(new DataColumn("IsValid_Str"));
            dt_end.Columns.Add(new DataColumn("ForSearch_Str"));

            string showtype = "";
            string recommend = "True";
            string recommend_str = "是";
            string isvalid = "False";
            string isvalid_str = "无效";
            foreach (DataRow dr_temp in dt_temp.Rows)
            {
                // CPShowType must convert to an int. A DBNull or non-numeric value makes
                // Convert.ToInt32 throw, and the whole call fails.
                switch (Convert.ToInt32(dr_temp["CPShowType"]))
                {
                    case 1:
                        showtype = "下拉框";
                        break;
                    case 3:
                        showtype = "复选框";
                        break;
                    default: break;
                }
                // CPIsQuery "0" gives "False"/"否", and any other text, including an empty one from
                // DBNull, keeps the defaults "True"/"是".
                if (dr_temp["CPIsQuery"].ToString() == "0")
                {
                    recommend = "False";
                    recommend_str = "否";
                }
                // A CPIsValid of "1" is written out as "True"/"有效", and anything else as
                // "False"/"无效". The same mapping is used in GetAllProperty, so both tables read
                // the flag the same way.
                if (dr_temp["CPIsValid"].ToString() == "1")
                {
                    isvalid = "True";
                    isvalid_str = "有效";
                }
                // The row array is positional. Slots 9, 11 and 14 take the derived showtype,
                // isvalid and recommend in place of the source values, then come IsValid_Str and
                // ForSearch_Str. The array must stay 17 long to match the columns.
                dt_end.Rows.Add(new string[]{dr_temp[0].ToString(),
dr_temp[1].ToString(),
dr_temp[2].ToString(),
dr_temp[3].ToString(),
dr_temp[4].ToString(),
dr_temp[5].ToString(),
dr_temp[6].ToString(),
dr_temp[7].ToString(),
dr_temp[8].ToString(),
showtype,
dr_temp[10].ToString(),
isvalid,
dr_temp[12].ToString(),
dr_temp[13].ToString(),
recommend,
isvalid_str,
recommend_str});
                // The two flag checks above only ever switch values away from the defaults, so the
                // defaults are restored here. Without this, a row with CPIsQuery "0" would make
                // every later row read "False" too.
                recommend = "True";
                recommend_str = "是";
                isvalid = "False";
                isvalid_str = "无效";
            }
            return dt_end;
        }

        /// <summary>
        /// 根据类目id获得类目属性列表
        /// </summary>
        /// <param name="CategoryID"></param>
        /// <returns></returns>
        public static DataTable GetAllProperty(int CategoryID)
        {
            // Reads only the properties whose PCID equals CategoryID, then builds the same
            // 17-column string table as GetAllPropertyAllDeeps.
            DataTable dt_temp = DBOper.w_CategoryProperty.Select(" " + "PCID" + "=" + CategoryID.ToString() + " ");
            DataTable dt_end = new DataTable();
            dt_end.Columns.Add(new DataColumn(dt_temp.Columns[0].ColumnName.ToString()));
            dt_end.Columns.Add(new DataColumn(dt_temp.Columns[1].ColumnName.ToString()));
            dt_end.Columns.Add(new DataColumn(dt_temp.Columns[2].ColumnName.ToString()));
            dt_end.Columns.Add(new DataColumn(dt_temp.Columns[3].ColumnName.ToString()));
            dt_end.Columns.Add(new DataColumn(dt_temp.Columns[4].ColumnName.ToString()));
            dt_end.Columns.Add(new DataColumn(dt_temp.Columns[5].ColumnName.ToString()));
            dt_end.Columns.Add(new DataColumn(dt_temp.Columns[6].ColumnName.ToString()));
            dt_end.Columns.Add(new DataColumn(dt_temp.Columns[7].ColumnName.ToString()));
            dt_end.Columns.Add(new DataColumn(dt_temp.Columns[8].ColumnName.ToString()));
            dt_end.Columns.Add(new DataColumn(dt_temp.Columns[9].ColumnName.ToString()));
            dt_end.Columns.Add(new DataColumn(dt_temp.Columns[10].ColumnName.ToString()));
            dt_end.Columns.Add(new DataColumn(dt_temp.Columns[11].ColumnName.ToString()));
            dt_end.Columns.Add(new DataColumn(dt_temp.Columns[12].ColumnName.ToString()));
            dt_end.Columns.Add(new DataColumn(dt_temp.Columns[13].ColumnName.ToString()));
            dt_end.Columns.Add(new DataColumn(dt_temp.Columns[14].ColumnName.ToString()));
            dt_end.Columns.Add(new DataColumn("IsValid_Str"));
            dt_end.Columns.Add(new DataColumn("ForSearch_Str"));

            string showtype = "";
            string recommend = "True";
            string recommend_str = "是";
            string isvalid = "False";
            string isvalid_str = "无效";
            foreach (DataRow dr_temp in dt_temp.Rows)
            {
                switch (Convert.ToInt32(dr_temp["CPShowType"]))
                {
                    case 1:
                        showtype = "下拉框";
                        break;
                    case 3:
                        showtype = "复选框";
                        break;
                    default: break;
                }
                if (dr_temp["CPIsQuery"].ToString() == "0")
                {
                    recommend = "False";
                    recommend_str = "否";
                }
                if (dr_temp["CPIsValid"].ToString() == "1")
                {
                    isvalid = "True";
                    isvalid_str = "有效";
                }
                dt_end.Rows.Add(new string[]{dr_temp[0].ToString()
, dr_temp[1].ToString()
, dr_temp[2].ToString()
, dr_temp[3].ToString()
, dr_temp[4].ToString()
, dr_temp[5].ToString()
, dr_temp[6].ToString()
, dr_temp[7].ToString()
, dr_temp[8].ToString()
, showtype
, dr_temp[10].ToString()
, isvalid
, dr_temp[12].ToString()
, dr_temp[13].ToString()
, recommend
, isvalid_str
, recommend_str});
                // Restores the defaults for the next row, because the checks above never set them
                // back.
                recommend = "True";
                recommend_str = "是";
                isvalid = "False";
                isvalid_str = "无效";
            }
            return dt_end;
        }

        /// <summary>
        /// 获取产品目录(全部类目)
        /// </summary>
        /// <returns></returns>
        public static DataTable GetAllCategory()
        {
            // Returns every row of w_ProductCategorys through the DBOper wrapper, with no filter
            // or ordering.
            DataTable allCategory = DBOper.w_ProductCategorys.Select();
            return allCategory;
        }

        /// <summary>
        /// 获取产品目录(SortValue为1或0),并根据排序值排序
        /// </summary>
        /// <returns></returns>
        public static DataTable GetAllCategory(int SortValue)
        {
            // Only 0 and 1 query the database. Any other value returns a new DataTable with no
            // columns and no rows.
            if (SortValue == 1 || SortValue == 0)
            {
                SqlConn cnn = new SqlConn();
                SqlCommand cmd;
                if (SortValue == 1)
                {
                    // Ascending by sortvalue. It adds "show" (the PCID from
                    // w_SpecialCategory_ForStyle, or NULL when the category has no row there) and
                    // "treeShow" (the default value of the IsShowOnTheLeftListTree property, or 0
                    // when the category lacks that property).
                    cmd = new SqlCommand("select a.*,b.sortvalue,c.pcid as show ,ISNULL(d.cpdefaultvalue,0) AS treeShow from w_productcategorys a (nolock) "
                + " left outer join w_categorysort b (nolock) on a.pcid=b.pcid "
                + " left join w_SpecialCategory_ForStyle c(nolock) on a.pcid=c.pcid "
                + " left join w_CategoryProperty d(nolock) on d.pcid = a.pcid AND d.CPNameEN = 'IsShowOnTheLeftListTree' "
                + " order by b.sortvalue asc");
                    return cnn.sqlExecute(cmd);
                }
                else
                {
                    // Descending by sortvalue, with no style or tree columns. Callers must not
                    // expect "show" or "treeShow" in this result.
                    cmd = new SqlCommand(@"select a.*,b.sortvalue from w_productcategorys a (nolock) left outer join w_categorysort b (nolock) on a.pcid=b.pcid order by b.sortvalue desc");
                    return cnn.sqlExecute(cmd);
                }
            }
            else
            {
                return new DataTable();
            }
        }
        /// <summary>
        /// 获得一个属性
        /// </summary>
        /// <param name="CPID"></param>
        /// <returns></returns>
        public static w_CategoryProperty GetAProperty(int CPID)
        {
            w_CategoryProperty myProperty = new w_CategoryProperty();
            DataTable dt = DBOper.w_CategoryProperty.Select(" " + "CPID" + "=" + CPID.ToString() + " ");
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow anrow in dt.Rows)
                {
                    myProperty = getAnInstance(anrow);
                }
            }
            return myProperty;
        }
        /// <summary>
        /// 产生一个w_CategoryProperty实例
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public static w_CategoryProperty getAnInstance(DataRow dr)
        {
            // All row-to-object mapping goes through the w_CategoryProperty(DataRow) constructor,
            // so GetProperty and GetAProperty map rows the same way.
            return new w_CategoryProperty(dr);
        }
        /// <summary>
        /// 增加一个产品属性
        /// </summary>
        /// <param name="alist"></param>
        /// <returns></returns>
        public static bool AddProperty(w_CategoryProperty alist)
        {
            // A null argument returns false without touching the database. Otherwise the result is
            // whatever the DBOper insert reports.
            bool ifsuccess = false;
            if (alist != null)
            {
                ifsuccess = DBOper.w_CategoryProperty.Insert(alist);
            }
            return ifsuccess;
        }
        /// <summary>
        /// 修改一个产品属性
        /// </summary>
        /// <param name="alist"></param>
        /// <returns></returns>
        public static int UpdateProperty(w_CategoryProperty alist)
        {
            // -1 marks a null argument, so callers can tell it apart from an update that changed
            // zero rows.
            int ifsuccess = -1;
            if (alist != null)
            {
                ifsuccess = DBOper.w_CategoryProperty.Update(alist);
            }
            return ifsuccess;
        }

        /// <summary>
        /// Removes a product's category and style links, but keeps any link where the product is
        /// the DefaultProduct of a style. The LEFT JOIN with "StyleID IS NULL" deletes only the
        /// rows that have no such style match. Only the first delete's row count is returned.
        /// </summary>
        public static int RemoveCategory(string ProductCode)
        {
            SqlCommand cmd = new SqlCommand();
            SqlConn conn = new SqlConn();

            string strTestCode = @"DELETE w_ProductsAndCategorys FROM w_ProductsAndCategorys LEFT OUTER JOIN 
w_ProductStyles ON dbo.w_ProductsAndCategorys.PCID=dbo.w_ProductStyles.PCID 
AND dbo.w_ProductsAndCategorys.ProductCode = dbo.w_ProductStyles.DefaultProduct 
WHERE w_ProductsAndCategorys.ProductCode=@ProductCode AND w_ProductStyles.StyleID IS null";
            cmd.CommandText = strTestCode;
            cmd.CommandType = CommandType.Text;
            cmd.Parameters.AddWithValue("@ProductCode", (object)ProductCode ?? DBNull.Value);
            int returnValue = conn.sqlUpdate(cmd);
            // A new command and connection are created for the second delete, and its affected-row
            // count is ignored.
            cmd = new SqlCommand();
            strTestCode = @"DELETE w_ProductsAndStyles FROM w_ProductsAndStyles 
LEFT OUTER JOIN w_ProductStyles ON dbo.w_ProductsAndStyles.StyleID = dbo.w_ProductStyles.StyleID 
AND dbo.w_ProductsAndStyles.ProductCode = dbo.w_ProductStyles.DefaultProduct 
 WHERE ProductCode=@ProductCode AND w_ProductStyles.StyleID IS NULL";
            cmd.CommandText = strTestCode;
            cmd.CommandType = CommandType.Text;
            cmd.Parameters.AddWithValue("@ProductCode", (object)ProductCode ?? DBNull.Value);
            conn = new SqlConn();
            conn.sqlUpdate(cmd);

            return returnValue;
        }

        /// <summary>
        /// 根据相应的节点编号取出该节点的所有子节点
        /// </summary>
        /// <param name="RootCode">要查询的节点编号</param>
        /// <returns>返回两个字段(CategoryName,PCID的DataTable)</returns>
        public static DataTable GetCategorys(int RootCode)
        {
            // Parameter type is Int, so RootCode is sent as an integer and matched against
            // parentid. The result has only the direct children, not deeper levels.
            SqlParameter arg1 = new SqlParameter("@CategoryCode", SqlDbType.Int);
            arg1.Value = RootCode;
            SqlConn conn = new SqlConn();
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = "select CategoryName,PCID from w_productcategorys where parentid=@CategoryCode";
            cmd.Parameters.Add(arg1);
            return conn.sqlExecute(cmd);
        }

        /// <summary>
        /// 根据相应的节点编号取出该节点的所有子节点 NEW !!! 专门为树移动节点而生 重构树 后添加排序列表
        /// </summary>
        /// <param name="RootCode">要查询的节点编号</param>
        /// <returns>返回带排序的子节点DataTable</returns>
        public static DataTable GetCategorys_V3(int RootCode)
        {
            // The w_ProductCategorysWithSort procedure returns the children of RootCode along with
            // their sort data. isReadOnly is set to 1 before the procedure runs.
            SqlCommand com = new SqlCommand("w_ProductCategorysWithSort");
            com.CommandType = CommandType.StoredProcedure;
            com.Parameters.Add("@parentID", SqlDbType.Int);
            com.Parameters[0].Value = RootCode;
            DataSet ds = new DataSet();
            SqlConns cons = new SqlConns();
            cons.isReadOnly = 1;
            try
            {
                // ExecProcedures returns an object array whose first element is the DataSet. Any
                // exception here is swallowed, leaving ds as the empty DataSet created above.
                ds = ((object[])cons.ExecProcedures(com))[0] as DataSet;
            }
            catch { }
            cons.SqlClose();
            return ds.Tables[0];
        }



        /// <summary>
        /// 获取子节点的所有产品信息
        /// </summary>
        /// <param name="CategoryCode">子节点编号</param>
        /// <param name="RootCode">根节点编号</param>
        /// <returns>返回产品信息的DataSet</returns>
        public static DataSet GetProducts(int CategoryCode, int RootCode)
        {
            // RootCode goes to @RootCategory and CategoryCode goes to @DirCategory. The parameter
            // order in the method signature is the reverse of the order here.
            SqlParameter[] sqlp = new SqlParameter[2]{
                         new SqlParameter("@RootCategory",SqlDbType.Int),
                   new SqlParameter("@DirCategory",SqlDbType.Int)
                };
            sqlp[0].Value = RootCode;
            sqlp[1].Value = CategoryCode;
            SqlConns conns = new SqlConns();
            conns.isReadOnly = 1;
            SqlCommand com = new SqlCommand("GetProductsByDirCategory");
            com.CommandType = CommandType.StoredProcedure;
            foreach (SqlParameter p in sqlp)
            {
                com.Parameters.Add(p);
            }
            DataSet ds = new DataSet();
            try
            {
                // SqlClose is called on both the success and the failure path. On failure the
                // caller gets an empty DataSet, not an exception.
                ds = (DataSet)(((object[])conns.ExecProcedures(com))[0]);
                conns.SqlClose();
            }
            catch
            {
                conns.SqlClose();
            }
            return ds;
        }

        //更新分类状态信息
        public static void UpdateProductCategorys(int DirCode, string MarkProductList, string UnMarkProductList)
        {
            // The two product lists are passed as strings to the UpdateCategory procedure, which
            // does all the parsing. Their format is whatever that procedure expects.
            SqlParameter[] sqlp = new SqlParameter[3]{
                         new SqlParameter("@DirCode",SqlDbType.Int),
                   new SqlParameter("@AddCategoryStr",SqlDbType.NVarChar,2000),
                   new SqlParameter("@DelCategoryStr",SqlDbType.NVarChar,2000)
                };
            sqlp[0].Value = DirCode;
            sqlp[1].Value = MarkProductList;
            sqlp[2].Value = UnMarkProductList;

            SqlConn conn = new SqlConn();
            SqlCommand com = new SqlCommand("UpdateCategory");

            com.CommandType = CommandType.StoredProcedure;
            foreach (SqlParameter p in sqlp)
            {
                com.Parameters.Add(p);
            }
            conn.sqlUpdate(com);
        }



        public static DataSet GetCategoryWays(string ProductID)
        {
            DataSet ds = new DataSet();
            SqlCommand cmd = new SqlCommand();
            // The result of w_Category_GetCategorysByPID_lxy is read into ds2. An error is
            // swallowed, and an empty DataSet comes back.
            cmd.CommandText = "w_Category_GetCategorysByPID_lxy";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@ProductCode", SqlDbType.NVarChar, 20).Value = ProductID;
            SqlConns conn = new SqlConns();
            conn.isReadOnly = 1;
            DataSet ds2 = new DataSet();
            try
            {
                ds2 = (DataSet)(((Object[])conn.ExecProcedures(cmd))[0]);
            }
            catch { }
            conn.SqlClose();
            return ds2;
        }
        public static void UpdateCategoryWays(string ProductCode, string CategoryWays)
        {
            SqlCommand cmd = new SqlCommand("w_Product_CategorysOutOrUpdate_lxy");
            cmd.CommandType = CommandType.StoredProcedure;
            // Optype is fixed at 2 for this call. The procedure decides what that operation means.
            cmd.Parameters.Add("@Optype", SqlDbType.Int).Value = 2;
            cmd.Parameters.Add("@ProductCode", SqlDbType.NVarChar, 100).Value = ProductCode;
            cmd.Parameters.Add("@ProductCategory", SqlDbType.NVarChar, 1000).Value = CategoryWays;
            SqlConn conn = new SqlConn();
            conn.sqlUpdate(cmd);
        }


        /// <summary>
        /// Inserts a w_CateProValue row unless one with the same CPID, name and date already
        /// exists. PCID is never sent to the database.
        /// </summary>
        public static void UpdateOrInsert(int CPID, int PCID, string CPVName, DateTime CPVDate)
        {
            string str = "SELECT COUNT(*) FROM w_CateProValue WHERE CPID=@CPID AND CPVName=@CPVN AND CPVDate=@CPVD";
            SqlParameter[] param = new SqlParameter[]{
                         new SqlParameter("@CPID",SqlDbType.Int),
                   new SqlParameter("@CPVN",SqlDbType.NVarChar,32),
                   new SqlParameter("@CPVD",SqlDbType.DateTime)
                };
            param[0].Value = CPID;
            param[1].Value = CPVName;
            param[2].Value = CPVDate;

            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = str;
            foreach (SqlParameter p in param)
            {
                cmd.Parameters.Add(p);
            }

            SqlConn conn = new SqlConn();
            DataTable dt = conn.sqlExecute(cmd);
            // COUNT(*) always returns exactly one row, so reading Rows[0][0] cannot go out of
            // range.
            if (Convert.ToInt32(dt.Rows[0][0]) > 0)
            {
                // The update is keyed like the check above, so only the matching value rows are
                // touched.
                string str2 = "UPDATE w_CateProValue SET CPVName=@CPVN, CPVDate=@CPVD WHERE CPID=@CPID AND CPVName=@CPVN AND CPVDate=@CPVD";
                // The same three SqlParameter objects are reused in a new order. Clearing
                // cmd.Parameters first detaches them, so they can be added again without the
                // "already contained by another collection" error.
                SqlParameter[] param2 = new SqlParameter[]{
                         param[1],
                         param[2],
                         param[0]
                };
                param2[2].Value = CPID;
                cmd.Parameters.Clear();
                cmd.CommandText = str2;
                foreach (SqlParameter p in param2)
                {
                    cmd.Parameters.Add(p);
                }
                conn.sqlUpdate(cmd);
            }
            else
            {
                // The INSERT has no column list, so the values fill the table's insertable columns
                // in the order they are declared: CPID, then name, then date.
                string str2 = "INSERT INTO w_CateProValue VALUES(@CPID,@CPVN,@CPVD)";
                cmd.Parameters.Clear();
                cmd.CommandText = str2;
                foreach (SqlParameter p in param)
                {
                    cmd.Parameters.Add(p);
                }
                conn.sqlUpdate(cmd);
            }
        }
        /// <summary>
        /// 获得属性对应的属性值
        /// </summary>
        /// <param name="str_AttributeID">属性ID</param>
        /// <returns>返回类型CPVID,CPVname,CPVDate</returns>
        public static DataTable GetAttributeValueData(string str_AttributeID)
        {
            string str = "SELECT CPVID,CPVname,CPVDate";
            str += " FROM w_CateProValue WHERE ";
            str += "CPID = @CPID";
            SqlCommand cmd = new SqlCommand(str);
            // The id is bound as a string through AddWithValue, so SQL Server converts it when
            // comparing with CPID. A null id matches no row.
            cmd.Parameters.AddWithValue("@CPID", (object)str_AttributeID ?? DBNull.Value);
            DataTable dt_AttributeValue = new SqlConn().sqlExecute(cmd);
            return dt_AttributeValue;
        }
        /// <summary>
        /// 获得属性对应的属性值标题
        /// </summary>
        /// <param name="str_AttributeID">属性ID</param>
        /// <param name="str_CategoryID">类目ID</param>
        /// <returns>类目标题 属性标题</returns>
        public static DataSet GetAttributeTitle(string str_AttributeID, string str_CategoryID)
        {
            string Str = "SELECT CategoryName";
            Str += " FROM w_ProductCategorys WHERE ";
            Str += "PCID = @PCID";
            SqlCommand cmd = new SqlCommand(Str);
            cmd.Parameters.AddWithValue("@PCID", (object)str_CategoryID ?? DBNull.Value);
            DataTable dt_CategoryName = new SqlConn().sqlExecute(cmd);

            string Str2 = "SELECT CPNameCN";
            Str2 += " FROM w_CategoryProperty WHERE ";
            Str2 += "CPID = @CPID";
            SqlCommand cmd2 = new SqlCommand(Str2);
            cmd2.Parameters.AddWithValue("@CPID", (object)str_AttributeID ?? DBNull.Value);
            DataTable dt_AttributeTitle = new SqlConn().sqlExecute(cmd2);

            // The tables come back in a fixed order: Tables[0] holds the category's CategoryName
            // and Tables[1] holds the property's CPNameCN. Either one can be empty if its id
            // matches no row.
            DataSet ds = new DataSet()
            {
                Tables = { dt_CategoryName, dt_AttributeTitle }
            };
            return ds;
        }

        /// <summary>
        /// 保存属性值
        /// </summary>
        /// <param name="str_AttributeID">属性ID</param>
        /// <param name="str_AttributeValue">属性值</param>
        /// <returns>结果</returns>
        public static bool InsertAttributeValue(string str_AttributeID, string str_AttributeValue)
        {
            // Convert.ToInt32 throws on a null-free non-numeric id before any insert is attempted;
            // the value text is stored as given, since the insert takes it as a parameter.
            bool addStatus = DBOper.w_CateProValue.Insert(
           new w_CateProValue
           {
               CPID = Convert.ToInt32(str_AttributeID),
               CPVname = str_AttributeValue,
               CPVDate = DateTime.Now
           });

            return addStatus;
        }

        /// <summary>
        /// 根据属性值ID获取属性值数据
        /// </summary>
        /// <param name="str_ID">属性值ID</param>
        /// <returns>返回属性值数据</returns>
        public static DataTable GetAttrValueByAttrID(string str_ID)
        {
            string str = "SELECT CPVname,CPVDate";
            str += " FROM w_CateProValue WHERE ";
            str += "CPVID = @CPVID";
            SqlCommand cmd = new SqlCommand(str);
            cmd.Parameters.AddWithValue("@CPVID", (object)str_ID ?? DBNull.Value);
            DataTable dt = new SqlConn().sqlExecute(cmd);
            return dt;
        }

        /// <summary>
        /// 更新属性值
        /// </summary>
        /// <param name="str_AttributeValue">属性值</param>
        /// <param name="str_ID">属性值ID</param>
        /// <returns>返回更新结果</returns>
        public static bool Upd_AttributeValue(string str_AttributeValue, string str_ID)
        {
            bool updStatus = false;

            SqlCommand cmd = new SqlCommand("UPDATE w_CateProValue SET CPVname=@CPVN WHERE CPVID=@CPVID");
            cmd.Parameters.AddWithValue("@CPVN", (object)str_AttributeValue ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@CPVID", (object)str_ID ?? DBNull.Value);

            // Returns true when at least one row changed. An unknown CPVID gives false.
            int intUpd = new SqlConn().sqlUpdate(cmd);
            if (intUpd > 0)
            {
                updStatus = true;
            }
            else
            {
                updStatus = false;
            }
            return updStatus;
        }

        /// <summary>
        /// 根据属性值ID删除该属性值
        /// </summary>
        /// <param name="str_AttrID">属性值ID</param>
        public static bool Del_AttrValue(string str_AttrID)
        {
            bool delStatus = false;

            SqlCommand cmd = new SqlCommand("DELETE FROM w_CateProValue WHERE CPVID=@CPVID");
            cmd.Parameters.AddWithValue("@CPVID", (object)str_AttrID ?? DBNull.Value);

            // The value row is deleted before its w_ProCatePro links, and the link delete runs
            // whether or not the value existed.
            int IntDel = new SqlConn().sqlUpdate(cmd);

            SqlCommand cmd2 = new SqlCommand("DELETE FROM w_ProCatePro WHERE CPVID=@CPVID");
            cmd2.Parameters.AddWithValue("@CPVID", (object)str_AttrID ?? DBNull.Value);
            int inrDel = new SqlConn().sqlUpdate(cmd2);

            // The result reflects only the w_CateProValue delete. The count of removed link rows
            // is ignored.
            if (IntDel > 0)
            {
                delStatus = true;
            }
            else
            {
                delStatus = false;
            }
            return delStatus;
        }

        /// <summary>
        /// 删除属性及属性值以及产品属性选择表中和该属性相关的数据
        /// </summary>
        /// <param name="CPID">属性ID</param>
        /// <returns>成功返回true,失败返回false</returns>
        public static bool Del_CateProVal(string CPID)
        {
            // Order matters here. First the product links of every value of this property are
            // deleted, one command per value, then the values, then the property itself.
            SqlCommand selCom = new SqlCommand("select * from w_cateprovalue where cpid=@CPID");
            selCom.Parameters.AddWithValue("@CPID", (object)CPID ?? DBNull.Value);
            DataTable dt = new SqlConn().sqlExecute(selCom);
            foreach (DataRow dr in dt.Rows)
            {
                new SqlConn().sqlUpdate("delete from w_procatepro where cpvid=" + dr["CPVID"].ToString());
            }

            string strSql = "DELETE FROM w_CateProValue WHERE CPID=@CPIA";
            SqlCommand sqlCom = new SqlCommand(strSql);
            sqlCom.Parameters.Add("@CPIA", SqlDbType.Int).Value = Convert.ToInt32(CPID);
            SqlConn sqlConn01 = new SqlConn();
            sqlConn01.sqlUpdate(sqlCom);
            string strSql2 = "DELETE FROM w_CategoryProperty WHERE CPID=@CPID";
            SqlCommand sqlCom2 = new SqlCommand(strSql2);
            sqlCom2.Parameters.Add("@CPID", SqlDbType.Int).Value = Convert.ToInt32(CPID);


            // Returns true only when exactly one w_CategoryProperty row was deleted. A missing
            // CPID gives false, even though the earlier deletes have already run.
            return (new SqlConn().sqlUpdate(sqlCom2) == 1);
        }
    }
}
