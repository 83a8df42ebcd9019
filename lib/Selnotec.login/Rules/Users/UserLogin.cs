/*
 * Signs a member in either by ID or by login name and password, then keeps the sign-in as a random
 * token shared by a browser cookie and a w_LoginUser row. Both paths load the Users row first;
 * SignIn then creates the token, writes the cookie and inserts the row. GetCookies later accepts
 * the cookie only while a row with the same token and member ID exists. Display names travel in
 * the cookie protected by MachineKey under one fixed purpose, which EncryptCookies and
 * DecryptCookies must share.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Security;
using Selnotec.login.DatasInfo.Proc;
using Selnotec.login.Rules.Struct;
using Selnotec.PMethod.Sql;

namespace Selnotec.login.Rules.Users
{
    /// <summary>
    /// 会员登录。登录后会员记在 Cookie "UserLogin" 中（UserID、会话号 Security，以及加密的 UserName、NewUserName），
    /// 这次登录记在表 w_LoginUser；GetCookies 读回 Cookie，会话号与会员在 w_LoginUser 中对得上才算已登录
    /// </summary>
    public class UserLogin
    {
        /// <summary>
        /// 登录 Cookie 的名字
        /// </summary>
        public const string COOKIE_NAME = "UserLogin";

        /// <summary>
        /// Cookie 中加密值的用途（MachineKey.Protect 的 purpose）
        /// </summary>
        private const string COOKIE_PURPOSE = "Selnotec.login.UserLogin";

        /// <summary>
        /// 按会员编号直接登录（合作伙伴已验证过的会员）
        /// </summary>
        /// <returns>有此会员并已登录为 true</returns>
        public static bool UserLoginMethod(int userID)
        {
            DataTable dt = UserCenter.GetUserInfo(userID);
            // Unknown ID: nothing is written and no cookie is set.
            if (dt == null || dt.Rows.Count == 0)
                return false;
            return SignIn(new DatasInfo.DataLayer.DataClasses.Users(dt.Rows[0]), Selnotec.PMethod.Users.getUserHostAddress());
        }

        /// <summary>
        /// 用登录名和密码（明文）登录
        /// </summary>
        /// <param name="userName">登录名</param>
        /// <param name="password">密码明文</param>
        /// <param name="ip">访问者 IP</param>
        /// <returns>登录名和密码对得上并已登录为 true</returns>
        public static bool UserLoginMethod(string userName, string password, string ip)
        {
            // A null or empty name, or a null password, fails before any query; an empty password
            // is still hashed and checked.
            if (string.IsNullOrEmpty(userName) || password == null)
                return false;
            // The password is hashed here because the table holds hashes, not plain text.
            DataTable dt = UserCenter.GetUserInfo(userName, Config.MD5StringEncrypt(password));
            if (dt == null || dt.Rows.Count == 0)
                return false;
            return SignIn(new DatasInfo.DataLayer.DataClasses.Users(dt.Rows[0]), ip);
        }

        private static bool SignIn(DatasInfo.DataLayer.DataClasses.Users user, string ip)
        {
            // A new GUID for each sign-in; its 36-character text fits the VarChar(36) Security
            // parameters.
            string security = Guid.NewGuid().ToString();
            // Cookie and row carry the same token; if the row is not inserted, GetCookies rejects
            // the cookie.
            SetCookies(user, security);
            addALoginUser(security, user.UserID, ip);
            // Returns true once both steps have run; the callers' false results come only from the
            // lookups before this.
            return true;
        }

        /// <summary>
        /// 把会员写入登录 Cookie
        /// </summary>
        /// <param name="user">会员</param>
        /// <param name="security">这次登录的会话号，须再用 addALoginUser 记下</param>
        public static void SetCookies(DatasInfo.DataLayer.DataClasses.Users user, string security)
        {
            HttpCookie cookie = new HttpCookie(COOKIE_NAME);
            // On hosts under the site's domain the cookie is given the parent domain, so its
            // subdomains share the sign-in; elsewhere it stays host-only.
            if (HttpContext.Current.Request.Url.Host.Contains("selnotec.com"))
            {
                cookie.Domain = ".selnotec.com";
            }
            // HttpOnly keeps page scripts from reading the cookie; with no Expires set, the
            // browser keeps it only for its session.
            cookie.HttpOnly = true;
            // UserID and Security are plain text; GetCookies relies on them only after checking
            // the pair against w_LoginUser.
            cookie["UserID"] = user.UserID.ToString();
            cookie["Security"] = security;
            cookie["UserName"] = EncryptCookies(user.UserName);
            cookie["NewUserName"] = EncryptCookies(user.TrueName);
            // Set replaces any UserLogin cookie already added to this response.
            HttpContext.Current.Response.Cookies.Set(cookie);
        }

        /// <summary>
        /// 记下一次登录（表 w_LoginUser），并把 IP 和时间记为会员的上次登录
        /// </summary>
        /// <param name="security">登录 Cookie 中的会话号</param>
        /// <param name="userID">会员编号</param>
        /// <param name="ip">访问者 IP</param>
        public static void addALoginUser(string security, int userID, string ip)
        {
            // One batch: the login row that GetCookies checks, plus the member's last IP and login
            // time.
            SqlCommand cmd = new SqlCommand("insert into w_LoginUser (Security,UserID,LoginIP,LoginTime) values (@Security,@UserID,@LoginIP,getdate());"
                + " update Users set LastIP=@LoginIP,LastLogin=getdate() where UserID=@UserID");
            cmd.Parameters.Add("@Security", SqlDbType.VarChar, 36).Value = security ?? "";
            cmd.Parameters.Add("@UserID", SqlDbType.Int).Value = userID;
            // The cast lets ?? combine a string with DBNull; a null IP is stored as NULL.
            cmd.Parameters.Add("@LoginIP", SqlDbType.VarChar, 40).Value = (object)ip ?? DBNull.Value;
            new SqlConn().sqlUpdate(cmd);
        }

        /// <summary>
        /// 读回登录 Cookie
        /// </summary>
        /// <returns>登录信息；没有登录或 Cookie 与登录记录对不上时 UserID 为 0</returns>
        public static LoginInfo GetCookies()
        {
            LoginInfo info = new LoginInfo();
            HttpCookie cookie = HttpContext.Current.Request.Cookies[COOKIE_NAME];
            int userID;
            // A missing cookie, a non-numeric or non-positive UserID, or an empty Security returns
            // UserID 0 without any query.
            if (cookie == null || !int.TryParse(cookie["UserID"], out userID) || userID <= 0 || string.IsNullOrEmpty(cookie["Security"]))
                return info;
            SqlCommand cmd = new SqlCommand("select count(*) from w_LoginUser where Security=@Security and UserID=@UserID");
            cmd.Parameters.Add("@Security", SqlDbType.VarChar, 36).Value = cookie["Security"];
            cmd.Parameters.Add("@UserID", SqlDbType.Int).Value = userID;
            DataTable dt = new SqlConn().sqlExecute(cmd);
            // count(*) always yields one row. Example: cookie UserID=15 with its own token gives
            // 15; changing UserID to 16 with the same token finds no row, so 0.
            if (Convert.ToInt32(dt.Rows[0][0]) > 0)
                info.UserID = userID;
            return info;
        }

        /// <summary>
        /// 解密登录 Cookie 中加密的值（UserName、NewUserName）
        /// </summary>
        /// <returns>原文；空值或不是本站加密的值时为空串</returns>
        public static string DecryptCookies(string value)
        {
            if (string.IsNullOrEmpty(value))
                return "";
            try
            {
                // UrlTokenDecode returns null for too-short input and throws FormatException for
                // malformed text; both end as an empty string.
                byte[] data = HttpServerUtility.UrlTokenDecode(value);
                if (data == null)
                    return "";
                // Unprotect throws CryptographicException for altered data or data protected under
                // another purpose.
                byte[] plain = MachineKey.Unprotect(data, COOKIE_PURPOSE);
                return plain == null ? "" : Encoding.UTF8.GetString(plain);
            }
            catch (CryptographicException)
            {
                return "";
            }
            catch (FormatException)
            {
                return "";
            }
        }

        private static string EncryptCookies(string value)
        {
            if (string.IsNullOrEmpty(value))
                return "";
            // Empty stays empty, matching DecryptCookies; URL token encoding keeps the value free
            // of characters that cookies or URLs treat specially.
            return HttpServerUtility.UrlTokenEncode(MachineKey.Protect(Encoding.UTF8.GetBytes(value), COOKIE_PURPOSE));
        }
    }
}
