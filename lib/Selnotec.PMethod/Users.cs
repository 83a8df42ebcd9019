/*
 * Reads the client address from the current HTTP request, preferring the first proxy-forwarded
 * entry.
 */
using System.Web;

namespace Selnotec.PMethod
{
    /// <summary>
    /// 访问者信息
    /// </summary>
    public class Users
    {
        /// <summary>
        /// 访问者IP：先取代理转发的 X-Forwarded-For 的第一个地址，否则取 UserHostAddress
        /// </summary>
        public static string getUserHostAddress()
        {
            HttpRequest request = HttpContext.Current.Request;
            string ip = request.ServerVariables["HTTP_X_FORWARDED_FOR"];
            if (!string.IsNullOrEmpty(ip))
                ip = ip.Split(',')[0].Trim();
            if (string.IsNullOrEmpty(ip))
                ip = request.UserHostAddress;
            // Returns an empty string rather than null when neither source has a value.
            return ip ?? "";
        }
    }
}
