/*
 * Adds a reply to a question and refreshes the question's reply count in one batch, returning how
 * many question rows were found.
 */
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 问题回复表 N_Question_Reply
    /// </summary>
    public static class N_Question_Reply
    {
        /// <summary>
        /// 对一个问题插入一条回复，并把问题的回复数加一
        /// </summary>
        /// <param name="qid">问题编号 N_Question.QID</param>
        /// <param name="userId">回复的用户</param>
        /// <param name="reContent">回复内容</param>
        /// <returns>插入的回复数：1；问题不存在或内容为空时为 0</returns>
        public static int InsertQuestionReply(int qid, int userId, string reContent)
        {
            // Null or empty content returns 0 without touching the database.
            if (string.IsNullOrEmpty(reContent))
                return 0;
            // insert ... select from N_Question inserts only when the question exists; ReCount is
            // recounted from the reply rows rather than incremented, so after this batch it equals
            // their number; the final select counts the question rows with that QID.
            SqlCommand cmd = new SqlCommand(
                "insert into N_Question_Reply (QID,UserID,ReContent,AddTime) select QID,@UserID,@ReContent,getdate() from N_Question where QID=@QID;"
                + " update N_Question set ReCount=(select count(*) from N_Question_Reply where QID=@QID) where QID=@QID;"
                + " select count(*) from N_Question where QID=@QID");
            cmd.Parameters.Add("@QID", SqlDbType.Int).Value = qid;
            cmd.Parameters.Add("@UserID", SqlDbType.Int).Value = userId;
            cmd.Parameters.Add("@ReContent", SqlDbType.NVarChar, 1000).Value = reContent;
            DataTable dt = new SqlConn().sqlExecute(cmd);
            // Example: if QID 7 does not exist, nothing is inserted, the count is 0, and 0 is
            // returned.
            return dt.Rows.Count > 0 ? System.Convert.ToInt32(dt.Rows[0][0]) : 0;
        }
    }
}
