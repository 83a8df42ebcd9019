using System.Web;

namespace Selnotec.Util.Extensions
{
    /// <summary>
    /// Cookie 辅助类
    /// </summary>
    public static class CookieHelper
    {
        /// <summary>
        /// 读请求中的 Cookie，值经 URL 解码；没有该 Cookie 或它没有值时为空串
        /// </summary>
        /// <param name="cookieName">Cookie 名称</param>
        public static string ReadCookie(string cookieName)
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies[cookieName];
            if (cookie == null || cookie.Values.Count == 0)
                return "";
            return HttpContext.Current.Server.UrlDecode(cookie.Value);
        }
    }
}
