/*
 * Reads, writes and deletes cookies through HttpContext.Current, so every method needs a live HTTP
 * request. Writers scope the cookie to ".selnotec.com" when the request host contains that name,
 * which lets subdomains share it. Values are URL-encoded on write unless isEncode is false, and
 * URL-decoded on read unless isDecode is false, so a reader and writer should agree on encoding.
 * Removal sends an empty, already-expired cookie under the same domain rule.
 */
using System;
using System.Linq;
using System.Web;
namespace Selnotec.www.Rules.Shopping
{
    /// <summary>
    /// Cookie辅助类
    /// </summary>
    public class CookieHelper
    {
        #region 读COOKIE
        /// <summary>
        /// 读COOKIE
        /// </summary>
        /// <param name="cookieName">COOKIE标识</param>
        /// <returns></returns>
        public static string ReadCookie(string cookieName)
        {
            string result = "";
            // HttpContext.Current is null outside a request, which would throw here.
            HttpCookie cookie = HttpContext.Current.Request.Cookies[cookieName];
            // A missing cookie, or one with no values, yields an empty string rather than null.
            if (cookie != null && cookie.Values.Count > 0)
            {
                result = HttpContext.Current.Server.UrlDecode(cookie.Value);
            }
            return result;
        }
        /// <summary>
        /// 读COOKIE
        /// </summary>
        /// <param name="cookieName">COOKIE标识</param>
        /// <param name="isDecode">如果是脚本获得的COOKIE需要URL解码，则为True</param>
        /// <returns></returns>
        public static string ReadCookie(string cookieName, bool isDecode)
        {
            string result = "";
            HttpCookie cookie = HttpContext.Current.Request.Cookies[cookieName];
            if (cookie != null && cookie.Values.Count > 0)
            {
                // Pass false when the stored value was written unencoded, to avoid decoding it a
                // second time.
                if (isDecode)
                {
                    result = HttpContext.Current.Server.UrlDecode(cookie.Value);
                }
                else
                {
                    result = cookie.Value;
                }
            }
            return result;
        }
        #endregion

        #region 写COOKIE
        /// <summary>
        /// 写COOKIE 超时
        /// </summary>
        public static void WriteCookie(string cookieName, string data, DateTime expires)
        {
            HttpCookie cookie = new HttpCookie(cookieName);
            if (HttpContext.Current.Request.Url.Host.Contains("selnotec.com"))
            {
                cookie.Domain = ".selnotec.com";
            }
            // Setting Expires makes the cookie persistent until that time instead of lasting only
            // for the browser session.
            cookie.Expires = expires;
            cookie.Value = HttpContext.Current.Server.UrlEncode(data);
            HttpContext.Current.Response.Cookies.Add(cookie);
        }
        public static void WriteCookie(string cookieName, string data, DateTime expires, bool isEncode)
        {
            HttpCookie cookie = new HttpCookie(cookieName);
            // This overload matches only hosts containing ".selnotec.com", so a request on the
            // bare domain leaves the cookie host-only, unlike the other writers.
            if (HttpContext.Current.Request.Url.Host.Contains(".selnotec.com"))
            {
                cookie.Domain = ".selnotec.com";
            }
            cookie.Expires = expires;
            cookie.Value = isEncode ? HttpContext.Current.Server.UrlEncode(data) : data;
            HttpContext.Current.Response.Cookies.Add(cookie);
        }

        /// <summary>
        /// 写COOKIE 不超时
        /// </summary>
        public static void WriteCookie(string cookieName, string data, bool isEncode)
        {
            HttpCookie cookie = new HttpCookie(cookieName);
            if (HttpContext.Current.Request.Url.Host.Contains("selnotec.com"))
            {
                cookie.Domain = ".selnotec.com";
            }
            // No Expires is set, so the browser drops this cookie when the session ends.
            cookie.Value = isEncode ? HttpContext.Current.Server.UrlEncode(data) : data;
            HttpContext.Current.Response.Cookies.Add(cookie);
        }
        /// <summary>
        /// 写COOKIE 不超时
        /// </summary>
        public static void WriteCookie(string cookieName, string data)
        {
            HttpCookie cookie = new HttpCookie(cookieName);
            if (HttpContext.Current.Request.Url.Host.Contains("selnotec.com"))
            {
                cookie.Domain = ".selnotec.com";
            }
            cookie.Value = HttpContext.Current.Server.UrlEncode(data);
            HttpContext.Current.Response.Cookies.Add(cookie);
        }
        #endregion

        #region 删除COOKIE
        /// <summary>
        /// 删除COOKIE
        /// </summary>
        public static void RemoveCookie(string cookieName)
        {
            HttpCookie cookie = new HttpCookie(cookieName);
            // The browser only replaces the stored cookie if the domain matches the one used when
            // writing, so this mirrors the writers' host test.
            if (HttpContext.Current.Request.Url.Host.IndexOf("selnotec.com") > -1)
            {
                cookie.Domain = ".selnotec.com";
            }
            // An expiry one day in the past tells the browser to discard the cookie immediately.
            cookie.Expires = DateTime.Now.AddDays(-1);
            cookie.Value = "";
            HttpContext.Current.Response.Cookies.Add(cookie);
        }
        #endregion
    }
}
