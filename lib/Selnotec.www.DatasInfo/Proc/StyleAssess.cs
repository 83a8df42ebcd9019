/*
 * Returns the first page of ten shown reviews for one style, newest first with the ID as
 * tie-breaker, building the paged SQL and its total-count parameter through PageQuery and reading
 * the count back after the table is filled.
 */
using System.Data;
using System.Data.SqlClient;

namespace Selnotec.www.DatasInfo.Proc
{
    /// <summary>
    /// 款式的评论
    /// </summary>
    public static class StyleAssess
    {
        /// <summary>
        /// 一个款式最新的 10 条显示中的评论
        /// </summary>
        /// <param name="styleId">款式编号</param>
        /// <param name="recordCount">该款式显示中的评论总数</param>
        /// <returns>列同 ProductComments_List.Select_ProductComments</returns>
        public static DataTable GetOneStyleAssess(int styleId, out int recordCount)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@StyleID", SqlDbType.Int).Value = styleId;
            SqlParameter count = PageQuery.AddPaging(cmd, 1, 10, 10);
            cmd.CommandText = PageQuery.PageSql(PageQuery.AssessColumns, PageQuery.AssessFrom + " and sp.StyleID=@StyleID", "a.AddTime desc,a.ID desc");
            DataTable dt = PageQuery.FillTable(cmd);
            // The count parameter only holds the total after FillTable has run the command.
            recordCount = PageQuery.ToInt(count.Value);
            return dt;
        }
    }
}
