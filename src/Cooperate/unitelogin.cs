/*
 * Carries a partner-site visitor into a signed-in site account. WriteCookies stores the partner
 * source, partner user id, names and email in one cookie, followed by a machine-key-protected copy
 * of that text. ISFirstlogin later accepts the cookie only when TryGetCookiePayload finds the copy
 * matching, then maps partner id and source to a site user id through GetUserInfo. UserLoginMethod
 * takes such a user id, loads the user row, refuses blacklisted users and writes the login cookies
 * and session record.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Selnotec.PMethod.Sql;
using Selnotec.PMethod;

namespace Selnotec.www.Rules.Cooperate
{
    public class unitelogin
    {
        /// <summary>
        /// 写第一次合作用户访问Cookies
        /// </summary>
        public static void WriteCookies(string websourcename, string cooperateuserid, string  cooperatename, string cooperateusername, string email)
        {
             // The fields must not contain '|', because ISFirstlogin reads source and partner id
             // by position after splitting; for source a and partner id 7 the payload must begin
             // a|7|.
             string cookieValue = websourcename + "|" + cooperateuserid + "|" + cooperatename  + "|" + cooperateusername + "|" + email;
             // URL-token encoding yields no '|', so the last '|' in the cookie always separates
             // the payload from its token.
             Shopping.CookieHelper.WriteCookie("cooperatepingansource", cookieValue + "|" + GetCookieToken(cookieValue));
        }

        /// <summary>
        /// Encrypts and signs the UTF-8 payload with the machine key, using the cookie name as
        /// purpose, so only data protected under that same purpose will unprotect in
        /// TryGetCookiePayload.
        /// </summary>
        private static string GetCookieToken(string value)
        {
            byte[] data = MachineKey.Protect(Encoding.UTF8.GetBytes(value), "cooperatepingansource");
            return HttpServerUtility.UrlTokenEncode(data);
        }

        /// <summary>
        /// Succeeds only when the text after the last '|' unprotects to exactly the text before it.
        /// A missing separator, an undecodable token, an unprotect failure or a mismatch all return
        /// false with payload left null. The argument must not be null.
        /// </summary>
        private static bool TryGetCookiePayload(string cookieValue, out string payload)
        {
            payload = null;
            int pos = cookieValue.LastIndexOf('|');
            if (pos < 0)
                return false;
            string value = cookieValue.Substring(0, pos);
            try
            {
                byte[] data = HttpServerUtility.UrlTokenDecode(cookieValue.Substring(pos + 1));
                if (data == null)
                    return false;
                byte[] plain = MachineKey.Unprotect(data, "cooperatepingansource");
                if (plain == null || Encoding.UTF8.GetString(plain) != value)
                    return false;
            }
            catch (CryptographicException)
            {
                return false;
            }
            catch (FormatException)
            {
                return false;
            }
            payload = value;
            return true;
        }

        /// <summary>
        /// 第二次在出现已登陆时，系统第一次判断是否是第一次到VANCL方式
        /// </summary>
        /// <returns></returns>
        public static string ISFirstlogin()
        {
            // Returns "null" when the cookie is absent, fails verification or lacks a non-empty
            // source and partner id. Otherwise it returns the site user id of the first matching
            // active mapping, or "0" when none matches.
            string firstvanclsource = Selnotec.www.Rules.Shopping.CookieHelper.ReadCookie("cooperatepingansource");
            string cooperateuserid = string.Empty, websourcename = string.Empty; ;
            string cookiePayload;
            if (!string.IsNullOrEmpty(firstvanclsource) && TryGetCookiePayload(firstvanclsource, out cookiePayload))
            {
                string[] arr = cookiePayload.Split('|');
                if (arr.Length > 1)
                {
                    if (!string.IsNullOrEmpty(arr[0]) && !string.IsNullOrEmpty(arr[1]))
                    {
                        cooperateuserid = arr[1];
                        websourcename = arr[0];
                    }
                }
            }

            if (string.IsNullOrEmpty(cooperateuserid) || string.IsNullOrEmpty(websourcename))
            {
                return "null";
            }
            else
            {
                DataTable dt = GetUserInfo("", cooperateuserid, websourcename);
                if (dt != null && dt.Rows.Count > 0)
                {
                    return dt.Rows[0]["userid"].ToString();
                }
            }

            return "0";
        }


        /// <summary>
        /// 取合作用户信息
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="cooperateuserid"></param>
        /// <param name="websourcename"></param>
        /// <returns></returns>
        public static DataTable GetUserInfo(string userid, string cooperateuserid, string websourcename)
        { 
            // Always requires CooperateState = 0 and adds one parameterized equality test per
            // non-empty argument, so three empty arguments return every row in that state. userid
            // must be numeric text because it is bound as Int.
            DataTable dt = new DataTable();
            SqlCommand cmd = new SqlCommand();

            string strWhere = " where CooperateState=0 ";

            if (!string.IsNullOrEmpty(userid))
            {
                strWhere += " and UserID=@userid";
                cmd.Parameters.Add("@userid", SqlDbType.Int).Value = userid;
            }
            if (!string.IsNullOrEmpty(cooperateuserid))
            {
                strWhere += " and CooperateUserId=@cooperateuserid";
                cmd.Parameters.AddWithValue("@cooperateuserid", cooperateuserid);
            }
            if (!string.IsNullOrEmpty(websourcename))
            {
                strWhere += " and Websource=@websourcename";
                cmd.Parameters.AddWithValue("@websourcename", websourcename);
            }


            string sqlText1 = " select * from w_CooperateVSUser(nolock) " + strWhere;
            cmd.CommandText = sqlText1;

            SqlConns myDBOper = new SqlConns();
            myDBOper.isReadOnly = 1;
            try
            {
                // Only when the read-only query yields null or no rows is the same command run
                // again with isReadOnly set to 0.
                dt = myDBOper.sqlExecute(cmd);
                if (dt == null || dt.Rows.Count == 0)
                {
                    myDBOper.isReadOnly = 0;
                    dt = myDBOper.sqlExecute(cmd);
                }
            }
            catch (Exception)
            {
            }
            // Exceptions are swallowed, so after a failure the caller gets the empty table made at
            // the start, or the null or empty first result.
            myDBOper.SqlClose();
            return dt;
        }

        /// <summary>
        /// 取用户信息
        /// </summary>
        /// <param name="userid"></param>
        /// <returns></returns>
        private static DataTable GetUserInfoByID(string  userid)
        {
            // Returns at most one row: LevelID from the user's first UserLevelInfo row, or 0 when
            // there is none, followed by every Users column. Exceptions propagate, but the finally
            // block still closes the connection.
            DataTable dt = null;
            string sql = "select top 1 LevelID=case when (exists(select LevelID from UserLevelInfo(nolock) where UserID=a.UserID)) then " +
                " (select top 1 LevelID from UserLevelInfo(nolock) where UserID=a.UserID) else 0 end,a.*  " +
                " from Users(nolock) as a  where a.userid=@userid";
            SqlCommand cmd = new SqlCommand(sql);
            cmd.Parameters.Add("@userid", SqlDbType.Int).Value = Selnotec.PMethod.StringOper.SqlSafeString(userid, true);
            SqlConns con = new SqlConns();
            con.isReadOnly = 0;
            try
            {
                dt = con.sqlExecute(cmd);
            }
            finally
            {
                con.SqlClose();
            }
            return dt;
        }

        /// <summary>
        /// 自动登陆方法
        /// </summary>
        /// <param name="usrid"></param>
        /// <returns></returns>
        public static bool UserLoginMethod(string usrid)
        {
            // Returns false when no user row exists or the user is blacklisted. The request
            // address becomes LastIP only when none is stored.
            string IP = HttpContext.Current.Request.UserHostAddress;
            DataTable dt = GetUserInfoByID(usrid);
            if (dt != null && dt.Rows.Count > 0)
            {
                if (Selnotec.www.Rules.Activities.QQFanLi.fanli.CheckUserInblacklist(dt.Rows[0]["userid"].ToString()))
                    return false;
                Selnotec.login.DatasInfo.DataLayer.DataClasses.Users user = new Selnotec.login.DatasInfo.DataLayer.DataClasses.Users(dt.Rows[0]);
                if (string.IsNullOrEmpty(user.LastIP))
                {
                    user.LastIP = IP;
                }

                // One GUID goes to both SetCookies and addALoginUser, so the cookie and the login
                // record name the same session.
                string sessionID = Guid.NewGuid().ToString();
                Selnotec.login.Rules.Users.UserLogin.SetCookies(user, sessionID);
                Selnotec.SessionState.HttpContext.OnSignUp(user.UserID);
                Selnotec.login.Rules.Users.UserLogin.addALoginUser(sessionID, user.UserID, user.LastIP);
                return true;
            }
            return false;
        }
    }
}
