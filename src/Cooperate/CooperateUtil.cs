/*
 * Helpers for partner-referred visitors: cookie key names, title templates keyed by cooperate
 * type, charset-aware URL encoding with a GB2312 fallback, a Unix timestamp, a zero-padded random
 * digit string, and checks that tie the cookie mark to the logged-in user. The IsCooperateUser
 * overloads read the mark and type cookies, look the mark up through User.GetMarkData, and compare
 * the stored user id with the id from the login cookie. GetRequestUrl defers to User.CheckUser,
 * and when that returns false it sends the visitor to the add-info page with the original target
 * appended as the query string.
 */
namespace Selnotec.www.Rules.Cooperate
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Security.Cryptography;
    using System.Text;
    using System.Web;
    using Selnotec.login.Rules.Struct;
    using Selnotec.login.Rules.Users;
    using Selnotec.www.Rules.Shopping;

    public class CooperateUtil
    {
        public const double COOKIE_VALID_DAY = 0d;
        /// <summary>
        /// Cookie names used across the partner flow; ID holds the partner mark, and COOPERATETYPE
        /// holds the partner type as a decimal string such as "2", which User and the checks below
        /// read back.
        /// </summary>
        public const string COOPERATETYPE = "COOPERATETYPE";
        public const string SIGN_TYPE = "COOPERATE_SIGN_TYPE";
        public const string SIGN_ENCRYPT_KEYID = "COOPERATE_SIGN_ENCRYPT_KEYID";
        public const string INPUT_CHARSET = "COOPERATE_INPUT_CHARSET";
        public const string SERVICE = "COOPERATE_SERVICE";
        public const string CHNID = "COOPERATE_CHNID";
        public const string CHTYPE = "COOPERATE_CHTYPE";
        public const string ID = "COOPERATE_ID";
        public const string REQUEST_TOKEN = "COOPERATE_REQUEST_TOKEN";
        public const string SIGN = "COOPERATE_SIGN";

        /// <summary>
        /// Title templates keyed by the cooperate type as a string; only key "2" exists, so other
        /// types get no title. In User.ShowUser, {0} receives the member/user word, {1} the
        /// nickname and {2} the display name.
        /// </summary>
        public static Hashtable TITLE = new Hashtable() { { "2", "QQ{0}：{1}({2})" } };
        /// <summary>
        /// Two-placeholder variant used by User.ShowUserCenterTitle: {0} is the member/user word
        /// and {1} is the nickname.
        /// </summary>
        public static Hashtable UsercentTITLE = new Hashtable() { { "2", "尊敬的QQ{0}：{1}" } };

        public static string UrlEncode(string instr, string charset)
        {
            // Null, empty or whitespace-only input returns an empty string instead of encoded
            // whitespace.
            if (instr == null || instr.Trim() == "")
            {
                return "";
            }
            string res;
            // Encoding.GetEncoding throws on an unknown charset name, which drops into the GB2312
            // retry, so a bad charset name never reaches the caller as an error.
            try
            {
                res = HttpUtility.UrlEncode(instr, Encoding.GetEncoding(charset));
            }
            catch (Exception)
            {
                res = HttpUtility.UrlEncode(instr, Encoding.GetEncoding("GB2312"));
            }
            return res;
        }

        public static string UrlDecode(string instr, string charset)
        {
            if (instr == null || instr.Trim() == "")
            {
                return "";
            }
            string res;
            // Same fallback as UrlEncode: an unknown charset name decodes as GB2312, so callers
            // must pass the charset the sender actually used.
            try
            {
                res = HttpUtility.UrlDecode(instr, Encoding.GetEncoding(charset));
            }
            catch (Exception)
            {
                res = HttpUtility.UrlDecode(instr, Encoding.GetEncoding("GB2312"));
            }
            return res;
        }

        public static uint UnixStamp()
        {
            // The epoch is converted to local time so that subtracting it from local Now gives
            // elapsed seconds; Convert.ToUInt32 rounds the fractional seconds to the nearest whole
            // number.
            return Convert.ToUInt32((DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1))).TotalSeconds);
        }

        public static string BuildRandomStr(int length)
        {
            byte[] bytes = new byte[4];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(bytes);
            }
            // Masking with int.MaxValue clears the sign bit, so the number is non-negative and has
            // at most 10 digits.
            int number = BitConverter.ToInt32(bytes, 0) & int.MaxValue;
            string str = number.ToString();
            // A longer string keeps its leading digits and a shorter one is left-padded with
            // zeros. For example, 48213 with length 8 gives "00048213", and with length 3 it gives
            // "482".
            if (str.Length > length)
            {
                str = str.Substring(0, length);
            }
            else if (str.Length < length)
            {
                int count = length - str.Length;
                while (count > 0)
                {
                    str = str.Insert(0, "0");
                    count--;
                }
            }
            return str;
        }

        /// <summary>
        /// Tries types 1 and 2 in turn; the type cookie can equal only one of them, so at most one
        /// pass reaches the database. The method returns true when that mark's stored user id
        /// equals the login cookie's user id. A mark row holding 0 never matches, because the login
        /// id must be positive.
        /// </summary>
        public static bool IsCooperateUser()
        {
            List<int> types = new List<int>() { 1, 2 };
            foreach (int type in types)
            {
                string markId = CookieHelper.ReadCookie(ID);
                string cotype = CookieHelper.ReadCookie(COOPERATETYPE);
                if (string.IsNullOrEmpty(cotype) || cotype != type.ToString())
                {
                    continue;
                }
                DataTable dt = User.GetMarkData(markId, type);
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Column 0 of the single row that GetMarkData selects is the user id, compared
                    // as trimmed text against the login id.
                    string userid = dt.Rows[0][0].ToString().Trim();
                    LoginInfo info = UserLogin.GetCookies();
                    if (info.UserID > 0)
                    {
                        if (info.UserID.ToString().Trim() == userid)
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same check for one given type; it returns false before any database call when the type
        /// cookie is missing or differs.
        /// </summary>
        public static bool IsCooperateUser(int cooperateType)
        {
            string markId = CookieHelper.ReadCookie(ID);
            string cotype = CookieHelper.ReadCookie(COOPERATETYPE);
            if (string.IsNullOrEmpty(cotype))
                return false;
            if (cotype != cooperateType.ToString())
                return false;
            DataTable dt = User.GetMarkData(markId, cooperateType);
            if (dt != null && dt.Rows.Count > 0)
            {
                string userid = dt.Rows[0][0].ToString().Trim();
                LoginInfo info = UserLogin.GetCookies();
                if (info.UserID > 0)
                {
                    if (info.UserID.ToString().Trim() == userid)
                        return true;
                }
            }
            return false;
        }

        public static string GetCharset(HttpRequest request)
        {
            // BodyName of the request's content encoding, such as "utf-8", in the form UrlEncode
            // and UrlDecode accept as a charset.
            return request.ContentEncoding.BodyName;
        }

        /// <summary>
        /// userid is passed to CheckUser as the mark id. When the mark does not resolve to a linked
        /// account, the result is the add-info page with redirectUrl as its raw query string, for
        /// example "/Login/addinfo.aspx?/cart.aspx".
        /// </summary>
        public static string GetRequestUrl(string userid, string redirectUrl, int cooperateType)
        {
            if (User.CheckUser(userid, cooperateType))
            {
                return redirectUrl;
            }
            return "/Login/addinfo.aspx?" + redirectUrl;
        }

        /// <summary>
        /// Same as above, but the level overload of CheckUser may raise the linked account's VIP
        /// level before returning.
        /// </summary>
        public static string GetRequestUrl(string userid, string redirectUrl, int cooperateType, int level)
        {
            if (User.CheckUser(userid, cooperateType, level))
            {
                return redirectUrl;
            }
            return "/Login/addinfo.aspx?" + redirectUrl;
        }
    }
}
