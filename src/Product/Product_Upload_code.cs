/*
 * Reads and writes product photo rows in w_Product_Color_Photo, joined to Product for product
 * names. Both paging methods follow one flow: build a SqlCommand with an InputOutput @RecordCount,
 * run it through a read-only SqlConns, close the connection, then take the first table from Rs[0]
 * and the count from the first element of Rs[1]. Any exception in either step is swallowed, so the
 * caller gets null and an unchanged RecordCount when a call fails. The other methods run single
 * parameterized statements through SqlConn.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.Rules.Product
{
    public class Product_Upload_code
    {
        /// <summary>
        /// 单个商品，分页查询产品的二维码，商品名称，类型
        /// </summary>
        /// <param name="ProductID"></param>
        /// <param name="IndexPage"></param>
        /// <param name="PageSize"></param>
        /// <param name="RecordCount"></param>
        /// <returns></returns>
        public static DataTable Select_code_oneProduct(string ProductID, int IndexPage, int PageSize, ref int RecordCount)
        {
            DataTable dt = null;
            // The batch repeats the CTE because a WITH clause covers only the one statement that
            // follows it. The first statement stores the total row count in @RecordCount and the
            // second returns the page. The page bounds are formatted in as integers: IndexPage 3
            // with PageSize 10 gives rows 21 to 30. The LEFT JOIN returns a product with no photo
            // as one row with a null Url, and otherwise returns one row per photo.
            string sql = string.Format(@"
            WITH cache AS(
                 SELECT ROW_NUMBER() OVER(ORDER BY b.ProductCode) AS ROWID
                       ,b.ProductCode AS ProductID
                       ,a.Url
                       ,b.ProductName
                 FROM   Product(NOLOCK) AS b
                        LEFT JOIN w_Product_Color_Photo(NOLOCK) AS a
                             ON  (a.ProductID=b.ProductCode)
                 WHERE b.ProductCode = @ProductID
             )

             select @RecordCount= count(*) from cache; 

            WITH cache AS(
                 SELECT ROW_NUMBER() OVER(ORDER BY b.ProductCode) AS ROWID
                       ,b.ProductCode AS ProductID
                       ,a.Url
                       ,b.ProductName
                 FROM   Product(NOLOCK) AS b
                        LEFT JOIN w_Product_Color_Photo(NOLOCK) AS a
                             ON  (a.ProductID=b.ProductCode)
                 WHERE b.ProductCode = @ProductID
             )

             SELECT *
                FROM   cache
                WHERE  ROWID BETWEEN {1} AND {2}
            ", ProductID, (PageSize * IndexPage - PageSize + 1), (PageSize * IndexPage));


            SqlCommand cmd = new SqlCommand(sql);
            cmd.Parameters.Add("@IndexPage", SqlDbType.Int).Value = IndexPage;
            cmd.Parameters.Add("@PageSize", SqlDbType.Int).Value = PageSize;
            cmd.Parameters.Add("@RecordCount", SqlDbType.Int).Value = RecordCount;
            cmd.Parameters.Add("@ProductID", SqlDbType.NVarChar, 15).Value = ProductID;
            // InputOutput lets the batch's assignment to @RecordCount come back to the caller
            // through Rs[1].
            cmd.Parameters["@RecordCount"].Direction = ParameterDirection.InputOutput;
            SqlConns Conns = new SqlConns();
            Conns.isReadOnly = 1;
            object[] Rs = null;
            try
            {
                Rs = Conns.ExecProcedures(cmd);
            }
            catch
            {

            }
            // Closing after the try releases the connection even when execution threw.
            Conns.SqlClose();
            try
            {
                DataSet ds = (DataSet)Rs[0];
                dt = ds.Tables[0];
                System.Collections.ArrayList al = (System.Collections.ArrayList)Rs[1];
                // A null first element leaves RecordCount at the value the caller passed in.
                if (al[0] != null) RecordCount = Convert.ToInt32(al[0]);

            }

            catch
            {

            }
            return dt;
        }

        /// <summary>
        /// 全部商品，分页查询产品的二维码，商品名称，类型
        /// </summary>
        /// <param name="ProductID"></param>
        /// <param name="IndexPage"></param>
        /// <param name="PageSize"></param>
        /// <param name="RecordCount"></param>
        /// <returns></returns>
        public static DataTable Select_code(string ProductID, int IndexPage, int PageSize, ref int RecordCount)
        {
            DataTable dt = null;
            // Follows the same flow as Select_code_oneProduct, but paging and the product filter
            // are left to the stored procedure, which receives IndexPage, PageSize and ProductID
            // as parameters.
            SqlCommand cmd = new SqlCommand("[w_Product_Code_List_V3]");
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@IndexPage", SqlDbType.Int).Value = IndexPage;
            cmd.Parameters.Add("@PageSize", SqlDbType.Int).Value = PageSize;
            cmd.Parameters.Add("@RecordCount", SqlDbType.Int).Value = RecordCount;
            cmd.Parameters.Add("@ProductID", SqlDbType.NVarChar, 15).Value = ProductID;
            cmd.Parameters["@RecordCount"].Direction = ParameterDirection.InputOutput;
            SqlConns Conns = new SqlConns();
            Conns.isReadOnly = 1;
            object[] Rs = null;
            try
            {
                Rs = Conns.ExecProcedures(cmd);
            }
            catch
            {

            }
            Conns.SqlClose();
            try
            {
                DataSet ds = (DataSet)Rs[0];
                dt = ds.Tables[0];
                System.Collections.ArrayList al = (System.Collections.ArrayList)Rs[1];
                if (al[0] != null) RecordCount = Convert.ToInt32(al[0]);

            }

            catch
            {

            }
            return dt;
        }

        public static DataTable  Select_codes(string ProductID)
        {
            // Returns all photo rows stored for the product code, with no paging and no join to
            // Product.
            SqlCommand cmd = new SqlCommand("select * from w_Product_Color_Photo(nolock) where ProductID=@ProductID");
            cmd.Parameters.Add("@ProductID", SqlDbType.NVarChar, 15).Value = ProductID;
            SqlConn Conn = new SqlConn();
            return Conn.sqlExecute(cmd);
        }
        /// <summary>
        /// 更新图片
        /// </summary>
        /// <param name="ProductID"></param>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static int Update_Code(string ProductID, string FileName)
        {
            // Every photo row with this ProductID gets the same Url. An UPDATE creates no row when
            // none exists, so Insert covers that case. FileName is sent as NVarChar(50).
            SqlCommand cmd = new SqlCommand("update w_Product_Color_Photo set Url=@Url where ProductID=@ProductID");
            cmd.Parameters.Add("@Url", SqlDbType.NVarChar, 50).Value = FileName;
            cmd.Parameters.Add("@ProductID", SqlDbType.NVarChar, 15).Value = ProductID;
            SqlConn Conn = new SqlConn();
            return Conn.sqlUpdate(cmd);
        }

        public static void Insert(string Url, string ProductID)
        {
            // Adds a photo row without checking for an existing one, so repeated calls leave
            // several rows for one product, and Select_code_oneProduct returns each of them. The
            // result of sqlUpdate is discarded.
            SqlCommand cmd = new SqlCommand("insert into w_Product_Color_Photo (Url,ProductID) values (@Url,@ProductID)");
            cmd.Parameters.Add("@Url", SqlDbType.NVarChar, 50).Value = Url;
            cmd.Parameters.Add("@ProductID", SqlDbType.NVarChar, 15).Value = ProductID;
            SqlConn Conn = new SqlConn();
            Conn.sqlUpdate(cmd);
        }
    }
}
