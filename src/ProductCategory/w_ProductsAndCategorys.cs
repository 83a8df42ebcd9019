/*
 * Reads product-to-category links and category hierarchy data, and sets the new-image flag on one
 * link row. Each call opens a new SqlConn and runs a stored procedure or parameterized SQL. String
 * results are the first cell of the first row, and root-category lookups return -1 when nothing
 * matches. GetCateIDByProCode instead passes a filter expression, built from a sanitized product
 * code, to the DBOper Select.
 */
namespace Selnotec.www.Rules.ProductCategory
{
    using System;
    using System.Data;
    using System.Linq;
    using System.Data.SqlClient;
    using Selnotec.PMethod.Sql;
    using Selnotec.www.DatasInfo.DataLayer.DBOper;
    using Selnotec.www.DatasInfo.Proc.Parameter;
    using Selnotec.www.DatasInfo.Proc;
    using Selnotec.PMethod;

    public class w_ProductsAndCategorys
    {
        /// <summary>
        /// 商品与类型的关联
        /// </summary>
        public static DataTable GetCateIDByProCode(string ProductCode)
        {
            // The sanitized code is quoted into a filter string, and rows are sorted by PCID
            // ascending. Example: "A01" gives ProductCode='A01'.
            string tmp_ProductCode =StringOper.SqlSafeString(ProductCode, true);
            DataTable Dt = new DataTable();
            Dt = Selnotec.www.DatasInfo.DataLayer.DBOper.w_ProductsAndCategorys.Select("ProductCode='" + tmp_ProductCode + "'", "PCID asc");
            return Dt;
        }

        /// <summary>
        /// 获取品牌类型别名
        /// </summary>
        public static string GetCateProCate(string CurrentCate)
        {
            SqlCommand sqldr = new SqlCommand("w_Category_GetProCateByPCID");
            sqldr.CommandType = CommandType.StoredProcedure;
            // CurrentCate is a string bound to an Int parameter. A value that isn't an integer
            // fails only when the command runs.
            sqldr.Parameters.Add("@PCID", SqlDbType.Int).Value = CurrentCate;
            // An empty result makes Rows[0] throw. Nothing here catches that, unlike GetCatePcids.
            return new SqlConn().sqlExecute(sqldr).Rows[0][0].ToString();
        }

        /// <summary>
        /// 获取类型的名字
        /// </summary>
        /// <param name="CateIDList">传的参数是以逗号分割的cpvid</param>
        public static string GetCateNames(string CateIDList)
        {
            SqlCommand sqldr = new SqlCommand("w_Category_GetNamesByCPVIDs");
            sqldr.CommandType = CommandType.StoredProcedure;
            // The comma-separated cpvid list is sent as NVarChar(300). ADO.NET cuts longer input
            // strings to that size.
            sqldr.Parameters.Add("@CateIDList", SqlDbType.NVarChar, 300).Value = CateIDList;
            return new SqlConn().sqlExecute(sqldr).Rows[0][0].ToString();
        }

        /// <summary>
        /// 获取类型对应PCID的列表
        /// </summary>
        /// <param name="CateIDList">传的参数是以逗号分割的cpvid</param>
        public static string GetCatePcids(string CateIDList)
        {
            SqlCommand sqldr = new SqlCommand("w_Category_GetPCIDsByCPVIDs");
            sqldr.CommandType = CommandType.StoredProcedure;
            sqldr.Parameters.Add("@CateIDList", SqlDbType.NVarChar, 300).Value = CateIDList;
            string r = "";
            // Any failure, including an empty result, is swallowed, and "" is returned.
            try
            {
                r = new SqlConn().sqlExecute(sqldr).Rows[0][0].ToString();
            }
            catch
            {
            }
            return r;
        }

        /// <summary>
        /// 获取Catalog
        /// </summary>
        public static string Select_CateParents(int PCID, int HasCateSel)
        {
            SqlCommand sqldr = new SqlCommand("w_Category_GetParentToRoot_WithLink");
            sqldr.CommandType = CommandType.StoredProcedure;
            sqldr.Parameters.Add("@PCID", SqlDbType.Int).Value = PCID;
            sqldr.Parameters.Add("@HasCateSel", SqlDbType.Int).Value = HasCateSel;
            // The same first-cell read is used. An empty result throws, as in GetCateProCate.
            return new SqlConn().sqlExecute(sqldr).Rows[0][0].ToString();
        }

        /// <summary>
        /// 获取类型链接
        /// </summary>
        public static DataTable Select_CateLink(int PCID)
        {
            // This variant returns the procedure's whole table instead of a single cell.
            SqlCommand sqldr = new SqlCommand("w_Category_GetParentToRoot_WithLink_v4");
            sqldr.CommandType = CommandType.StoredProcedure;
            sqldr.Parameters.Add("@PCID", SqlDbType.Int).Value = PCID;
            return new SqlConn().sqlExecute(sqldr);
        }


        /// <summary>
        /// 获取商品分类名，以>分割的字符串
        /// </summary>
        public static string Select_CateParents(int PCID)
        {
            // The single-argument overload calls a different procedure from the two-argument one.
            SqlCommand sqldr = new SqlCommand("w_Category_GetParentToRoot");
            sqldr.CommandType = CommandType.StoredProcedure;
            sqldr.Parameters.Add("@PCID", SqlDbType.Int).Value = PCID;
            return new SqlConn().sqlExecute(sqldr).Rows[0][0].ToString();
        }

        /// <summary>
        /// 根据商品编码获取所属大类分类ID
        /// </summary>
        public static int GetRootCateByProductCode(string ProductCode)
        {
            // Comma joins link the product's PCID through w_cateselect to a category whose
            // ParentID is 0. Only the first matching row is used.
            string strSql = "select c.pcid from w_productsandcategorys a,w_cateselect b,w_productcategorys c where a.pcid=b.w_p_pcid and a.productcode=@ProductCode and c.parentid=0 and c.pcid=b.pcid";
            SqlCommand SqlCmd = new SqlCommand();
            SqlCmd.CommandText = strSql;
            SqlCmd.Parameters.Add("@ProductCode", SqlDbType.NVarChar, 20).Value = ProductCode;
            SqlCmd.CommandType = CommandType.Text;
            DataTable dt = new SqlConn().sqlExecute(SqlCmd);
            // dt is not null-checked here, unlike in GetRootPCID. A table with no rows gives -1.
            return dt.Rows.Count > 0 ? Convert.ToInt32(dt.Rows[0][0].ToString()) : -1;
        }


        /// <summary>
        /// 根据PCID获取属性列表（编辑商品-启用类型使用）
        /// </summary>
        public static DataTable GetCanAddCatesByPCID(int PCID)
        {
            string strSql = "select  a.CPNameCN,a.cpid,b.cpvid,b.cpvname from w_CategoryProperty(nolock) a " +
                            "inner join w_CateProValue(nolock) b on a.CPID=b.CPID " +
                            "inner join w_cateselect(nolock) c on (c.pcid=a.pcid) " +
                            "where  a.cpisquery=1 and c.w_p_pcid=@PCID";
            // CommandType is left at its default, so the statement runs as plain text.
            SqlCommand SqlCmd = new SqlCommand(strSql);
            SqlCmd.Parameters.Add("@PCID", SqlDbType.Int).Value = PCID;
            return new SqlConn().sqlExecute(SqlCmd);
        }


        /// <summary>
        /// 根据Catesel的pcid查找主分类的PCID
        /// </summary>
        public static int GetRootPCID(int PCID)
        {
            // This is the same top-level lookup as GetRootCateByProductCode, keyed directly by a
            // w_CateSelect PCID instead of a product code.
            string strSql = "select a.PCID from w_ProductCategorys a,w_CateSelect b where a.PCID=b.PCID and a.ParentID=0 and b.w_P_PCID=@PCID";
            SqlCommand sqlcmd = new SqlCommand(strSql);
            sqlcmd.Parameters.Add("@PCID", SqlDbType.Int).Value = PCID;
            DataTable dt = new SqlConn().sqlExecute(sqlcmd);
            if (dt != null && dt.Rows.Count > 0)
            {
                return Convert.ToInt32(dt.Rows[0][0].ToString());
            }
            else
            {
                return -1;
            }
        }


        /// <summary>
        /// 设置或者关闭新品图片
        /// </summary>
        /// <param name="PACID">PID</param>
        /// <param name="CurrentVanle">当前选中设置值</param>
        public static void SetOrCancelNewImg(int PACID, int CurrentVanle)
        {
            string strSql = "UPDATE w_ProductsAndCategorys SET [IsNew] = @CurrentVanle WHERE [PACID] = @PACID";
            SqlCommand sqlcmd = new SqlCommand(strSql);
            // The int is sent as a Bit value: 0 clears IsNew and 1 sets it.
            sqlcmd.Parameters.Add("@CurrentVanle", SqlDbType.Bit).Value = CurrentVanle;
            sqlcmd.Parameters.Add("@PACID", SqlDbType.Int).Value = PACID;
            // The return value of sqlUpdate is ignored, so the caller cannot tell whether any row
            // matched PACID.
            new SqlConn().sqlUpdate(sqlcmd);
        }
    }
}
