/*
 * Looks up rows of the Users table with parameterized commands, either by login name plus stored
 * password hash or by member ID, and returns the DataTable produced by SqlConn.
 */
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.login.DatasInfo.Proc
{
    /// <summary>
    /// 会员中心的查询
    /// </summary>
    public static class UserCenter
    {
        /// <summary>
        /// 按登录名和密码（已经 MD5 的，见 Rules.Config.MD5StringEncrypt）查会员；对不上时没有行
        /// </summary>
        public static DataTable GetUserInfo(string userName, string md5Password)
        {
            SqlCommand cmd = new SqlCommand("select * from Users where UserName=@UserName and UserPwd=@UserPwd");
            // Null becomes an empty string so the parameter is still sent and the query simply
            // matches nothing.
            cmd.Parameters.Add("@UserName", SqlDbType.NVarChar, 50).Value = userName ?? "";
            // Thirty-two characters hold the hex hash from MD5StringEncrypt, which the caller must
            // apply first; a plain-text password never matches.
            cmd.Parameters.Add("@UserPwd", SqlDbType.VarChar, 32).Value = md5Password ?? "";
            return new SqlConn().sqlExecute(cmd);
        }

        /// <summary>
        /// 按会员编号查会员；没有时没有行
        /// </summary>
        internal static DataTable GetUserInfo(int userID)
        {
            // select * so that the Users constructor finds every column it reads.
            SqlCommand cmd = new SqlCommand("select * from Users where UserID=@UserID");
            cmd.Parameters.Add("@UserID", SqlDbType.Int).Value = userID;
            return new SqlConn().sqlExecute(cmd);
        }
    }
}
