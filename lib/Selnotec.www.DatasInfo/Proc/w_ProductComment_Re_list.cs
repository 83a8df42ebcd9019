/*
 * Reads one page of replies to a question. The question ID and the paging values go onto one
 * command. PageQuery wraps the column list, source and sort order into a paged select. The total
 * count comes back through a parameter that is read after the table is filled.
 */
using System.Data;
using System.Data.SqlClient;

namespace Selnotec.www.DatasInfo.Proc
{
    /// <summary>
    /// 问题的回复
    /// </summary>
    public static class w_ProductComment_Re_list
    {
        /// <summary>
        /// 一页问题（QID）的回复，先回复的在前
        /// </summary>
        /// <param name="parameter">查询参数；RecordCount 写回回复总数</param>
        /// <returns>RowNo,ID,QID,UserID,UserName,ReContent,AddTime</returns>
        public static DataTable Select_ProductComments(Parameter.w_ProductComment_Re_list parameter)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@QID", SqlDbType.Int).Value = PageQuery.ParseInt(parameter.QID);
            SqlParameter count = PageQuery.AddPaging(cmd, parameter.PageIndex, parameter.PageSize, 10);
            // Sorting by AddTime and then ID gives replies with equal times a fixed order, so
            // consecutive pages neither repeat nor skip rows.
            cmd.CommandText = PageQuery.PageSql(
                "r.ID,r.QID,r.UserID,isnull(u.UserName,'') as UserName,r.ReContent,r.AddTime",
                " from N_Question_Reply r left join Users u on u.UserID=r.UserID where r.QID=@QID",
                "r.AddTime,r.ID");
            DataTable dt = PageQuery.FillTable(cmd);
            // RecordCount is taken from the parameter AddPaging returned, and only after FillTable
            // has run the command.
            parameter.RecordCount = PageQuery.ToInt(count.Value);
            return dt;
        }
    }
}
