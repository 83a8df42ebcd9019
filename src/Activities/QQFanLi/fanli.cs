/*
 * Signs in, without a password, a member whose login name a partner has vouched for.
 * UserLoginMethod looks the user up through GetUserInfo and refuses anyone in w_FanLi_BlackList.
 * It then sets the login cookies, raises the session sign-up and records the login. getqqfanli
 * returns the partner's user-ID cookie only when the source name is the QQ fanli source.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;
using Selnotec.www.Rules.Cooperate;

namespace Selnotec.www.Rules.Activities.QQFanLi
{
    /// <summary>
    /// QQ返利等合作伙伴带来的会员的登录
    /// </summary>
    public class fanli
    {
        /// <summary>
        /// QQ返利的来源标识（Cookie websourcename 的值）
        /// </summary>
        public const string QQFANLI_SOURCE = "qqfanli";

        /// <summary>
        /// 会员是否在合作登录的黑名单（表 w_FanLi_BlackList）中；黑名单中的会员不能由合作伙伴自动登录
        /// </summary>
        /// <param name="userid">会员编号</param>
        public static bool CheckUserInblacklist(string userid)
        {
            int id;
            // A user ID that does not parse as an int counts as not blacklisted, and no query is
            // run.
            if (!int.TryParse(userid, out id))
                return false;
            SqlCommand cmd = new SqlCommand("select count(*) from w_FanLi_BlackList where UserID=@UserID");
            cmd.Parameters.Add("@UserID", SqlDbType.Int).Value = id;
            DataTable dt = new SqlConn().sqlExecute(cmd);
            // count(*) yields one row even with no match, so Rows[0][0] is 0 in that case.
            return Convert.ToInt32(dt.Rows[0][0]) > 0;
        }

        /// <summary>
        /// 来源为QQ返利时页头称呼会员所用的QQ账号（Cookie 中合作伙伴的用户标识）；其他来源为空串
        /// </summary>
        /// <param name="websourcename">来源标识</param>
        public static string getqqfanli(string websourcename)
        {
            // The source is compared after trimming and ignoring case, so " QQFanLi " matches.
            // Null or any other source returns an empty string.
            if (websourcename == null || !string.Equals(websourcename.Trim(), QQFANLI_SOURCE, StringComparison.OrdinalIgnoreCase))
                return "";
            return Shopping.CookieHelper.ReadCookie(QqFanliUtil.ID);
        }

        /// <summary>
        /// 不用密码按登录名登录合作伙伴已验证过的会员；黑名单中的会员不登录
        /// </summary>
        /// <param name="userName">登录名（Email）</param>
        /// <returns>已登录为 true</returns>
        public static bool UserLoginMethod(string userName)
        {
            DataTable dt = GetUserInfo(userName);
            // Only the first row is used if several users share the UserName.
            if (dt == null || dt.Rows.Count == 0)
                return false;
            // The blacklist is checked before any cookie or session is touched, so a refused user
            // gets no partial login.
            if (CheckUserInblacklist(dt.Rows[0]["UserID"].ToString()))
                return false;
            Selnotec.login.DatasInfo.DataLayer.DataClasses.Users user = new Selnotec.login.DatasInfo.DataLayer.DataClasses.Users(dt.Rows[0]);
            // The same new GUID goes to both SetCookies and addALoginUser, so the cookie and the
            // recorded login carry one value.
            string security = Guid.NewGuid().ToString();
            Selnotec.login.Rules.Users.UserLogin.SetCookies(user, security);
            Selnotec.SessionState.HttpContext.OnSignUp(user.UserID);
            Selnotec.login.Rules.Users.UserLogin.addALoginUser(security, user.UserID, Selnotec.PMethod.Users.getUserHostAddress());
            return true;
        }

        /// <summary>
        /// 按登录名取会员（写库连接，刚注册的会员也能取到）
        /// </summary>
        /// <param name="userName">登录名</param>
        /// <returns>会员的行；没有时没有行</returns>
        public static DataTable GetUserInfo(string userName)
        {
            SqlCommand cmd = new SqlCommand("select * from Users where UserName=@UserName");
            cmd.Parameters.Add("@UserName", SqlDbType.NVarChar, 50).Value = userName ?? "";
            SqlConns sqlconn = new SqlConns();
            // The flag must be set before sqlExecute for it to affect this query. The connection
            // is closed explicitly after the read.
            sqlconn.isReadOnly = 0;
            DataTable dt = sqlconn.sqlExecute(cmd);
            sqlconn.SqlClose();
            return dt;
        }
    }
}
