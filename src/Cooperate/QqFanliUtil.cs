/*
 * Tracks visitors who arrive through the rebate partner. IsQqFanliSign checks the partner's
 * signature over the incoming parameters, and AddQqFanliParaToCookie copies those parameters into
 * cookies. It also stores the club level next to an HMAC-SHA256 tag computed over the account and
 * level. GetQqLevel later rereads the account, level and tag cookies and returns the level only if
 * the recomputed tag still matches. RemoveQqFanliParaFromCookie deletes the entry cookies again.
 * Cookie names such as ID and COOPERATETYPE are inherited from CooperateUtil.
 */
using System;
using System.Collections;
using System.Text;
using System.Web;
using System.Security.Cryptography;
using Selnotec.www.Rules.Shopping;

namespace Selnotec.www.Rules.Cooperate
{
    public class QqFanliUtil:CooperateUtil
    {

        /// <summary>
        /// QQ返利值的第一个KEY
        /// </summary>
        public const string QQFANLI_KEY_1 = "YOUR_QQFANLI_KEY_1";

        /// <summary>
        /// QQ返利值的第二个KEY
        /// </summary>
        public const string QQFANLI_KEY_2 = "YOUR_QQFANLI_KEY_2";

        /// <summary>
        /// 用户是否QQ返利合作伙伴商城的用户
        /// </summary>
        public const int QQFANLI_COOPERATETYPE = 2;

        /// <summary>
        /// QQ返利中用户积分的MD5（已经从客户端过来并且验证通过的）
        /// </summary>
        public const string QQFANLI_QQLEVE_M = "QQFANLI_QQLEVEL_M";
        /// <summary>
        /// QQ返利中用户积分的值。
        /// </summary>
        public const string QQFANLI_QQLEVE = "QQFANLI_QQLEVEL";
        /// <summary>
        /// QQ返利中的ID
        /// </summary>
        public const string QQFANLI_ACCT = "QQFANLI_ACCT";
        /// <summary>
        /// QQ返利俱乐部信息
        /// </summary>
        public const string QQFANLI_CLUBINFO = "QQFANLI_CLUBINFO";
        /// <summary>
        /// 返利的URL
        /// </summary>
        public const string QQFANLI_URL = "QQFANLI_URL";
        /// <summary>
        /// QQ返利中时间戳
        /// </summary>
        public const string QQFANLI_TS = "QQFANLI_TS";
        /// <summary>
        /// QQ返利中的KEY
        /// </summary>
        public const string QQFANLI_VKEY = "QQFANLI_VKEY";
        /// <summary>
        /// QQ返利中用户姓名
        /// </summary>
        public const string QQFANLI_NICKNAME = "QQFANLI_NICKNAME";

        /// <summary>
        /// Expects acct, url, ts, nickname and clubinfo entries. If clubinfo does not parse as an
        /// int, int.Parse throws after the first five cookies are already written, and no level
        /// cookies are set.
        /// </summary>
        public static void AddQqFanliParaToCookie(Hashtable h)
        {
            
            CookieHelper.WriteCookie(QqFanliUtil.ID, (string)h["acct"]);
            CookieHelper.WriteCookie(QqFanliUtil.QQFANLI_URL, (string)h["url"]);
            CookieHelper.WriteCookie(QqFanliUtil.QQFANLI_TS, (string)h["ts"]);
            // The nickname is URL-encoded before storage, and GetQqFanliNickName decodes it on the
            // way back out.
            CookieHelper.WriteCookie(QqFanliUtil.QQFANLI_NICKNAME,HttpContext.Current.Server.UrlEncode((string)h["nickname"]));
            CookieHelper.WriteCookie(QqFanliUtil.COOPERATETYPE, QqFanliUtil.QQFANLI_COOPERATETYPE.ToString());
            // SetQqLevel writes the plain level cookie as a side effect and returns the tag stored
            // here. GetQqLevel needs both cookies plus the ID cookie.
            CookieHelper.WriteCookie(QqFanliUtil.QQFANLI_QQLEVE_M, SetQqLevel((string)h["acct"], int.Parse((string)h["clubinfo"])));
        }
        public static void RemoveQqFanliParaFromCookie()
        {
            CookieHelper.RemoveCookie(QqFanliUtil.ID);
            CookieHelper.RemoveCookie(QqFanliUtil.QQFANLI_URL);
            CookieHelper.RemoveCookie(QqFanliUtil.QQFANLI_TS);
            CookieHelper.RemoveCookie(QqFanliUtil.QQFANLI_NICKNAME);        
            CookieHelper.RemoveCookie(QqFanliUtil.COOPERATETYPE);
            CookieHelper.RemoveCookie(QqFanliUtil.QQFANLI_QQLEVE_M);
        }

        /// <summary>
        /// 是否是QQ返利的用户
        /// </summary>
        /// <returns></returns>
        public static bool IsQqFanliUser()
        {
            return CooperateUtil.IsCooperateUser(QQFANLI_COOPERATETYPE);
        }
        /// <summary>
        /// 验签名
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static bool IsQqFanliSign(Hashtable parameters, string signValue, HttpRequest request)
        {
            StringBuilder sb = new StringBuilder();
            // Keys are sorted with the default string comparer, so the result does not depend on
            // Hashtable order. Only values are joined, with no key names or separators. Empty
            // values and the vkey, key and nickname entries are skipped. Example: acct "a1", ts
            // "9", nickname "n" gives "a19".
            ArrayList akeys = new ArrayList(parameters.Keys);
            akeys.Sort();
            foreach (string k in akeys)
            {
                string v = (string)parameters[k];
                if (null != v && "".CompareTo(v) != 0 && "vkey".CompareTo(k) != 0 && "key".CompareTo(k) != 0 && "nickname".CompareTo(k) != 0)
                {
                    sb.Append(v);
                }
            }        
            //1. 某些返回值以网站申请的KEY1值为加密密钥;也有返回值以KEY2为密钥
            string sign = Md5Util.GetQqFanliMd5(sb.ToString(), CooperateUtil.GetCharset(request), QQFANLI_KEY_1, QQFANLI_KEY_2).ToLower();
            
            // The comparison ignores case. A null signValue throws here instead of returning
            // false.
            return signValue.ToLower().Equals(sign.ToLower());
        }

        public static string GetQqFanliNickName()
        {
            return HttpContext.Current.Server.UrlDecode(CookieHelper.ReadCookie(QqFanliUtil.QQFANLI_NICKNAME));
        }

        private static string SetQqLevel(string acct, int qqlevel)
        {
            CookieHelper.WriteCookie(QQFANLI_QQLEVE, qqlevel.ToString());
            return GetQqLevelSign(acct, qqlevel);
        }

        private static string GetQqLevelSign(string acct, int qqlevel)
        {
            // The HMAC key is QQFANLI_KEY_1 encoded as UTF-8, while the message is encoded as
            // gb2312. Changing either encoding would stop existing cookie tags from matching. The
            // message is the account, then the level digits, then "qqlevel"; account "a1" with
            // level 3 gives "a13qqlevel". The result is lowercase hex with the dashes removed.
            using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(QQFANLI_KEY_1)))
            {
                byte[] hash = hmac.ComputeHash(Encoding.GetEncoding("gb2312").GetBytes(acct + qqlevel + "qqlevel"));
                return BitConverter.ToString(hash).Replace("-", "").ToLower();
            }
        }

        public static int GetQqLevel()
        {

            int qqlevel;
            string qqlevel_m = CookieHelper.ReadCookie(QQFANLI_QQLEVE_M);
            string acct = CookieHelper.ReadCookie(ID);
            string level_ori = CookieHelper.ReadCookie(QQFANLI_QQLEVE);
            // If the level cookie is missing or not numeric, TryParse leaves qqlevel at 0 and the
            // tag check decides the outcome.
            int.TryParse(level_ori, out qqlevel);

            // The method returns -1 whenever the stored tag differs from the recomputed one,
            // including when the tag cookie is absent.
            if (GetQqLevelSign(acct, qqlevel) == qqlevel_m)
            {
                return qqlevel;
            }
            else
                return -1;
        }
    }
}
