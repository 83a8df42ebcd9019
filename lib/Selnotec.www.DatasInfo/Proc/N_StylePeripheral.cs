/*
 * Loads the preview data for one style page in a single six-statement batch that shares one
 * @StyleID parameter. For questions, comments and buyer photos in turn, it returns the five newest
 * rows followed by their total count.
 */
using System.Data;
using System.Data.SqlClient;

namespace Selnotec.www.DatasInfo.Proc
{
    /// <summary>
    /// 款式外围：提问、评论、买家秀
    /// </summary>
    public static class N_StylePeripheral
    {
        /// <summary>
        /// 一个款式最新的 5 个问题、5 条评论、5 张买家秀，各带总数
        /// </summary>
        /// <param name="styleId">款式编号</param>
        /// <returns>
        /// [0] 问题（QID,StyleID,Title,Content,UserID,UserName,ReCount,AddTime,ReText），[1] 问题总数；
        /// [2] 评论（列同 ProductComments_List.Select_ProductComments），[3] 评论总数；
        /// [4] 买家秀（ID,UserID,UserName,StyleID,Title,FileName,AddTime），[5] 买家秀总数
        /// </returns>
        public static DataSet Search(int styleId)
        {
            // The photo source is kept in one string so the list and its count apply the same
            // shown-and-style filter.
            string photoFrom = " from w_UserUpFile f left join Users u on u.UserID=f.UserID where f.IsShow=1 and f.StyleID=@StyleID";
            // The statements run in the order the result tables are documented, so callers' table
            // indexes depend on it; each count reuses the same from part without top 5, giving the
            // full total.
            SqlCommand cmd = new SqlCommand(
                "select top 5 " + PageQuery.QuestionColumns + "," + PageQuery.ReText + " as ReText" + PageQuery.QuestionFrom
                + " and sq.StyleID=@StyleID order by q.AddTime desc,q.QID desc;"
                + " select count(*)" + PageQuery.QuestionFrom + " and sq.StyleID=@StyleID;"
                + " select top 5 " + PageQuery.AssessColumns + PageQuery.AssessFrom + " and sp.StyleID=@StyleID order by a.AddTime desc,a.ID desc;"
                + " select count(*)" + PageQuery.AssessFrom + " and sp.StyleID=@StyleID;"
                + " select top 5 f.ID,f.UserID,isnull(u.UserName,'') as UserName,f.StyleID,f.Title,f.FileName,f.AddTime" + photoFrom
                + " order by f.AddTime desc,f.ID desc;"
                + " select count(*)" + photoFrom);
            cmd.Parameters.Add("@StyleID", SqlDbType.Int).Value = styleId;
            return PageQuery.Fill(cmd);
        }
    }
}
