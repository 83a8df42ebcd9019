/*
 * Keeps a partner visitor's entered email in the Cooperate_Email cookie and reads partner
 * configuration rows from w_Cooperate_User by source. Set_Cooperate_Email adds the cookie to the
 * response, and Get_Cooperate_Email reads it from the request. A value set during one request is
 * therefore visible to Get_Cooperate_Email only on a later request.
 */
using System;

using System.Web;
using System.Web.UI;

using System.Data.SqlClient;
using System.Data;
using Selnotec.Util.Extensions;
using System.Linq;

using Selnotec.www.Rules.SelnotecXml.GiveGift;
using Selnotec.www.Rules.Users;
using Selnotec.www.Rules.Activities.QQFanLi;

namespace Selnotec.www.Rules.Shopping
{
    /// <summary>
    /// 合作用户表处理
    /// </summary>
    public class UnionUser
    {
        #region Set_Cooperate_Email
        /// <summary>
        /// 写cookies
        /// </summary>
        /// <param name="data">写入的数据</param>
        public static void Set_Cooperate_Email(string data)
        {
            HttpCookie cookies = new HttpCookie("Cooperate_Email");
            // When the host matches, the parent domain shares the cookie across subdomains; for
            // other hosts the domain stays unset and the browser ties the cookie to the current
            // host. No expiry is set, so the cookie lasts only for the browser session.
            if (HttpContext.Current.Request.Url.Host.IndexOf("shop.example") > -1)
            {
                cookies.Domain = ".shop.example";
            }
            cookies.Value = data;
            System.Web.HttpContext.Current.Response.Cookies.Add(cookies);
        }
        #endregion Set_Cooperate_Email

        #region Get_Cooperate_Email
        /// <summary>
        /// 获取用户输入邮箱
        /// </summary>
        public static string Get_Cooperate_Email()
        {
            string strEmail = "";
            HttpCookie hc = HttpContext.Current.Request.Cookies["Cooperate_Email"];
            if (hc != null)
            {
                // A cookie that is present but carries no values yields an empty string, the same
                // as a missing cookie.
                if (hc.Values.Count > 0)
                {
                    strEmail = hc.Value;
                }
            }
            return strEmail;
        }
        #endregion Get_Cooperate_Email

        /// <summary>
        /// 根据请求来源获取合作用户信息
        /// </summary>
        public static DataRow GetCooperateUserInfo(string source)
        {
            DataTable dt = null;
            DataRow dr = null;
            Selnotec.PMethod.Sql.SqlConns conn = new Selnotec.PMethod.Sql.SqlConns();
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "select * from w_Cooperate_User where source=@Source";
            cmd.CommandType = CommandType.Text;
            // The source is sent as a parameter with a size of 50.
            SqlParameter parSource = new SqlParameter("@Source", SqlDbType.NVarChar, 50);
            parSource.Value = source;
            cmd.Parameters.Add(parSource);
            // Query errors are swallowed and the connection is closed either way, so null comes
            // back both after an error and for an unknown source. Only the first matching row is
            // returned.
            try
            {
                dt = conn.sqlExecute(cmd);
            }
            catch
            {
            }
            conn.SqlClose();
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    dr = dt.Rows[0];
                }
            }
            return dr;
        }
    }
}
