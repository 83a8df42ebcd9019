/*
 * Fetches the five newest shown comments for one style, using the shared comment columns and
 * source in PageQuery.
 */
using System.Data;
using System.Data.SqlClient;

namespace Selnotec.www.DatasInfo.Proc
{
    /// <summary>
    /// 买家的评论
    /// </summary>
    public static class N_BuyerComment
    {
        /// <summary>
        /// 款式最新的 5 条显示中的评论
        /// </summary>
        /// <param name="styleID">款式编号</param>
        /// <returns>[0] 评论（列同 ProductComments_List.Select_ProductComments，无 RowNo）</returns>
        public static DataSet SearchByStyleID(string styleID)
        {
            // AssessFrom already ends in a where clause, so the style filter is appended with and;
            // ties on AddTime fall back to the higher ID.
            SqlCommand cmd = new SqlCommand("select top 5 " + PageQuery.AssessColumns + PageQuery.AssessFrom
                + " and sp.StyleID=@StyleID order by a.AddTime desc,a.ID desc");
            cmd.Parameters.Add("@StyleID", SqlDbType.Int).Value = PageQuery.ParseInt(styleID);
            return PageQuery.Fill(cmd);
        }
    }
}
