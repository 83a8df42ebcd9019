/*
 * Reads product and style reviews and shapes them for display. Several static methods pass a style
 * id through StringOper.SqlSafeString and forward to a data-layer wrapper. The two
 * GetStyleAssessList overloads map review rows into StyleAssessDTO objects with the user name
 * masked and wrap them in a PagedList with the total count. GetStartsStr renders an average score
 * as five image tags, and GetTop5Assess queries the newest featured reviews directly.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Selnotec.www.DatasInfo.Proc.Parameter;
using Selnotec.www.DatasInfo.Proc;
using Selnotec.www.DatasInfo.DataLayer;
using Selnotec.www.Rules;
using Selnotec.PMethod;
using Selnotec.PMethod.Sql;
using Selnotec.Services.Products.ForSale.Service;
using Selnotec.Services.Products.ForSale.DTO;
using Selnotec.Services;

namespace Selnotec.www.Rules.Product
{
    public class w_ProductComments
    {
        #region 取分页方式的评论列表
        /// <summary>
        /// 取分页方式的评论列表
        /// </summary>
        /// <param name="asp">声明ProductComments_List类的对象实例</param>
        /// <returns>返回Datatable</returns>
        public static DataTable SelectCommentsByPage(DatasInfo.Proc.Parameter.ProductComments_List asp)
        {

            // Sanitizes StyleID on the caller's own object, so the changed value is visible to the
            // caller after the call.
            asp.StyleID = StringOper.SqlSafeString(asp.StyleID, true);
            DataTable dt;

                dt = DatasInfo.Proc.ProductComments_List.Select_ProductComments(asp);
     
            return dt;
        }
        #endregion

        #region 取分页方式的评论列表
        /// <summary>
        /// 取分页方式的评论列表
        /// </summary>
        /// <param name="ProductCode"></param>
        /// <param name="PageIndex"></param>
        /// <param name="PageSize"></param>
        /// <param name="RecordCount"></param>
        /// <returns></returns>
        public static DataTable SelectCommentsByPage(string ProductCode, int PageIndex, int PageSize, ref int RecordCount)
        {
            // Only ProductID and paging are set. RecordCount is read back from the same object
            // after the query, so it holds whatever Select_ProductComments left in that field.
            DatasInfo.Proc.Parameter.ProductComments_List asp = new DatasInfo.Proc.Parameter.ProductComments_List();
            asp.ProductID = ProductCode;
            asp.PageIndex = PageIndex;
            asp.PageSize = PageSize;
            DataTable dt = SelectCommentsByPage(asp);
            RecordCount = asp.RecordCount;
            return dt;
        }
        #endregion

        #region 我的评论数
        public static string GetMyCommentCount(string userID, int countType)
        {
            return DatasInfo.Proc.MyCommentCount.GetMyCommentCount(userID, countType);
        }
        #endregion

        #region 取购物评论
        /// <summary>
        /// 取购物评论
        /// </summary>
        /// <param name="styleID"></param>
        /// <param name="pl"></param>
        /// <returns></returns>
        public static DataSet GetProductComment(string styleID, ProductAssess pl)
        {
            styleID = StringOper.SqlSafeString(styleID, true);
            return DatasInfo.Proc.w_Product.GetProductComment(styleID, pl);
        }
        #endregion

        #region 取购物评论,(带排序)
        /// <summary>
        /// 取购物评论,(带排序)
        /// </summary>
        /// <param name="styleID"></param>
        /// <param name="pl"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public static DataSet GetProductCommentWithOrderBy(string styleID, ProductAssess pl, string orderBy)
        {
            styleID = StringOper.SqlSafeString(styleID, true);
            return DatasInfo.Proc.w_Product.GetProductCommentWithOrderBy(styleID, pl, orderBy);
        }
        #endregion

        #region 订单取最新评论
        /// <summary>
        ///订单取最新评论(对商品详细评论)
        /// </summary>
        /// <param name="styleID"></param>
        /// <returns></returns>
        public static DataSet GetTopAssessByProduct(string styleID)
        {
            styleID = StringOper.SqlSafeString(styleID, true);
            return DatasInfo.Proc.N_BuyerComment.SearchByStyleID(styleID);
        }
        #endregion

        #region 取得一个款的评论列表

        /// <summary>
        /// Maps every row returned by GetOneStyleAssess. The rating columns are parsed with
        /// int.Parse, so a null value, which converts to an empty string, throws and no list is
        /// returned. IsHot is true only when the column text is exactly "True", the text a bit
        /// column gives. A null table yields an empty list with the reported count kept.
        /// </summary>
        public PagedList<StyleAssessDTO> GetStyleAssessList(int styleId)
        {
            int recordCount = 0;
            List<StyleAssessDTO> list = new List<StyleAssessDTO>();
            StyleAssessDTO styleAssess = null;
            DataTable styleQuestionAssesses = StyleAssess.GetOneStyleAssess(styleId, out recordCount);
            if (styleQuestionAssesses != null)
            {
                foreach (DataRow dr in styleQuestionAssesses.Rows)
                {
                    styleAssess = new StyleAssessDTO();
                    styleAssess.Title = dr["Title"].ToString();
                    styleAssess.Content = dr["Content"].ToString();
                    styleAssess.UserName = Config.HideImportantStr(dr["UserName"].ToString());
                    styleAssess.Colligation = int.Parse(dr["Colligation"].ToString());
                    styleAssess.Appearance = int.Parse(dr["Appearance"].ToString());
                    styleAssess.Comfort = int.Parse(dr["Comfort"].ToString());
                    styleAssess.ProductName = dr["ProductName"].ToString();
                    styleAssess.Size = dr["Size"].ToString();
                    styleAssess.IsHot = dr["IsHot"].ToString() == "True" ? true : false;
                    styleAssess.Match = int.Parse(dr["Match"].ToString());
                    styleAssess.AddTime = DateTimeUtil.Parse(dr["AddTime"].ToString());
                    list.Add(styleAssess);
                }
            }

            PagedList<StyleAssessDTO> pageList = new PagedList<StyleAssessDTO>(list, recordCount, 0);

            return pageList;
        }

        /// <summary>
        /// Same mapping over a table the caller already holds, plus four optional ratings that are
        /// set to -1 when the column holds DBNull.
        /// </summary>
        public PagedList<StyleAssessDTO> GetStyleAssessList(DataTable styleQuestionAssesses, int recordCount)
        {
            List<StyleAssessDTO> list = new List<StyleAssessDTO>();
            StyleAssessDTO styleAssess = null;
            if (styleQuestionAssesses != null)
            {
                foreach (DataRow dr in styleQuestionAssesses.Rows)
                {
                    styleAssess = new StyleAssessDTO();
                    styleAssess.Title = dr["Title"].ToString();
                    styleAssess.Content = dr["Content"].ToString();
                    styleAssess.UserName = Config.HideImportantStr(dr["UserName"].ToString());
                    styleAssess.Colligation = int.Parse(dr["Colligation"].ToString());
                    styleAssess.Appearance = int.Parse(dr["Appearance"].ToString());
                    styleAssess.Comfort = int.Parse(dr["Comfort"].ToString());
                    styleAssess.ProductName = dr["ProductName"].ToString();
                    styleAssess.Size = dr["Size"].ToString();
                    styleAssess.IsHot = dr["IsHot"].ToString() == "True" ? true : false;
                    styleAssess.Match = int.Parse(dr["Match"].ToString());
                    styleAssess.AddTime = DateTimeUtil.Parse(dr["AddTime"].ToString());
                    // Any failure in this block, including a missing column, is swallowed and the
                    // finally block still adds the row. Ratings assigned before the failure keep
                    // their values and the rest keep the DTO defaults. Failures in the earlier
                    // fields are not caught.
                    try
                    {
                        styleAssess.Thickness = dr["Thickness"] == DBNull.Value ? -1 : int.Parse(dr["Thickness"].ToString());
                        styleAssess.Weight = dr["Weight"] == DBNull.Value ? -1 : int.Parse(dr["Weight"].ToString());
                        styleAssess.Soft = dr["Soft"] == DBNull.Value ? -1 : int.Parse(dr["Soft"].ToString());
                        styleAssess.Breathable = dr["Breathable"] == DBNull.Value ? -1 : int.Parse(dr["Breathable"].ToString());
                    }
                    catch { }
                    finally
                    {
                        list.Add(styleAssess);
                    }
                   
                }
            }

            PagedList<StyleAssessDTO> pageList = new PagedList<StyleAssessDTO>(list, recordCount, 0);

            return pageList;
        }
        #endregion

        #region 传入浮点数进行页面绘制
        /// <summary>
        /// 传入一个浮点值，返回一串星级表样式的星号
        /// </summary>
        /// <param name="amount"></param>
        /// <returns></returns>
        public static string GetStartsStr(double amount)
        {
            // Rounds the score to the nearest half. Whole images fill the first floor(amount)
            // positions. The next position gets blank below 0.25, the half image from 0.25 to
            // under 0.75, or whole at 0.75 and above; the rest are blank. For 3.6, n = 3 and m =
            // 0.6, giving three whole, one half and one blank; 4.8 gives five whole.
            StringBuilder str = new StringBuilder();
            // Scores above 5 still give five whole images. A negative score such as -0.5 gives n =
            // -1, so no position matches and all five are blank. NaN cannot be parsed as an
            // integer and throws.
            int n = int.Parse(System.Math.Floor(amount).ToString());
            double m = amount - n;
            for (int i = 0; i < 5; i++)
            {
                if (i < n)
                {
                    str.Append("<img src=\"http://images.selnotec.com/NewSelnotec/Common/s1.gif\"/>");
                }
                else if (m < 0.25 && i == n)
                {
                    str.Append("<img src=\"http://images.selnotec.com/NewSelnotec/Common/s0.gif\"/>");
                }
                else if (m >= 0.25 && m < 0.75 && i == n)
                {
                    str.Append("<img src=\"http://images.selnotec.com/NewSelnotec/Common/s05.gif\"/>");
                }
                else if (m >= 0.75 && i == n)
                {
                    str.Append("<img src=\"http://images.selnotec.com/NewSelnotec/Common/s1.gif\"/>");
                }
                else
                {
                    str.Append("<img src=\"http://images.selnotec.com/NewSelnotec/Common/s0.gif\"/>");
                }
            }
            return str.ToString();
        }
        #endregion

        #region 取5条评论
        /// <summary>
        /// 取5条评论
        /// </summary>
        /// <returns></returns>
        public static DataTable GetTop5Assess()
        {
            // Uses the read-only connection and returns the five newest reviews with both IsShow
            // and IsHot set to 1, with product name and style id joined in. The name comes from
            // the review row when UserID is -9 and from Users otherwise. Because of the left join,
            // a review whose user row is missing gets a null name.
            SqlConns db = new SqlConns();
            db.isReadOnly = 1;

            SqlCommand cmd = new SqlCommand("select top 5 c.ProductName,a.ProductCode,a.Title,a.Content,case when a.UserID=-9 then a.UserName else b.username end as UserName,a.AddTime,d.StyleID from N_Style_Assess(nolock)a inner join Product(nolock) c on(a.productcode=c.Productcode)inner join N_Style_Product(nolock) d on(d.ProductCode=c.ProductCode)left join Users(nolock) b on (a.UserID=b.UserID)where a.IsShow=1 and a.IsHot=1 order by a.AddTime desc");
            DataTable dt = new DataTable();
            dt = db.sqlExecute(cmd);

            db.SqlClose();

            return dt;
        }
        #endregion
    }
}
