/*
 * Builds one page of product comments, newest first, by adding a style or product filter to the
 * shared PageQuery.AssessFrom text and letting PageQuery handle paging. A non-empty StyleID always
 * takes precedence over ProductID. The parameter returned by PageQuery.AddPaging is read after the
 * fill, and its value becomes the total written back to the caller's object.
 */
using System.Data;
using System.Data.SqlClient;

namespace Selnotec.www.DatasInfo.Proc
{
    /// <summary>
    /// 评论的分页列表
    /// </summary>
    public static class ProductComments_List
    {
        /// <summary>
        /// 一页显示中的评论，新的在前：给出款式（StyleID）时为款式下各商品的评论，否则为商品（ProductID）的评论
        /// </summary>
        /// <param name="parameter">查询参数；RecordCount 写回评论总数</param>
        /// <returns>RowNo,ID,ProductCode,ProductName,StyleID,UserName,UserID,Title,Content,Colligation,Appearance,Comfort,Match,Size,Thickness,Weight,Soft,Breathable,IsHot,ReText,AddTime</returns>
        public static DataTable Select_ProductComments(Parameter.ProductComments_List parameter)
        {
            SqlCommand cmd = new SqlCommand();
            string from = PageQuery.AssessFrom;
            // A style filter replaces the product filter. When StyleID is empty, a null ProductID
            // is bound as an empty code, which matches no rows.
            if (!string.IsNullOrEmpty(parameter.StyleID))
            {
                from += " and sp.StyleID=@StyleID";
                cmd.Parameters.Add("@StyleID", SqlDbType.Int).Value = PageQuery.ParseInt(parameter.StyleID);
            }
            else
            {
                from += " and a.ProductCode=@ProductCode";
                cmd.Parameters.Add("@ProductCode", SqlDbType.NVarChar, 15).Value = parameter.ProductID ?? "";
            }
            // The trailing 10 is passed as this query's own fallback page size.
            SqlParameter count = PageQuery.AddPaging(cmd, parameter.PageIndex, parameter.PageSize, 10);
            cmd.CommandText = PageQuery.PageSql(PageQuery.AssessColumns, from, "a.AddTime desc,a.ID desc");
            DataTable dt = PageQuery.FillTable(cmd);
            parameter.RecordCount = PageQuery.ToInt(count.Value);
            return dt;
        }
    }
}
