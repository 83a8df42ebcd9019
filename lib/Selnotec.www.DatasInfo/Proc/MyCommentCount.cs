/*
 * Counts the rows a user has in one of three comment tables and returns the count as text.
 */
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.Proc
{
    /// <summary>
    /// 用户的评论、提问、回复数
    /// </summary>
    public static class MyCommentCount
    {
        /// <summary>
        /// 用户写过的条数
        /// </summary>
        /// <param name="userID">用户编号</param>
        /// <param name="countType">0 评论（N_Style_Assess），1 提问（N_Question），2 回复（N_Question_Reply）</param>
        /// <returns>条数；用户编号不是数字或类型不认识时为 "0"</returns>
        public static string GetMyCommentCount(string userID, int countType)
        {
            int id;
            // A user ID that is not a whole number after trimming, including null, returns "0"
            // without a query.
            if (!int.TryParse((userID ?? "").Trim(), out id))
                return "0";
            string table;
            switch (countType)
            {
                case 0: table = "N_Style_Assess"; break;
                case 1: table = "N_Question"; break;
                case 2: table = "N_Question_Reply"; break;
                default: return "0";
            }
            // The table name is joined into the SQL text, but only from the three fixed names in
            // the switch; any other countType has already returned "0".
            SqlCommand cmd = new SqlCommand("select count(*) from " + table + " where UserID=@UserID");
            cmd.Parameters.Add("@UserID", SqlDbType.Int).Value = id;
            DataTable dt = new SqlConn().sqlExecute(cmd);
            return dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : "0";
        }
    }
}
