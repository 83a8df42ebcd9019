/*
 * Keeps checkout state in browser cookies: a card entry, a cash balance and an order-log flag.
 * Each writer builds a new cookie, scopes it to the shared parent domain when the request host
 * contains that domain, and adds it to the response. Each reader returns the raw request cookie
 * value or the empty string, leaving callers to split the '$'-separated fields.
 */
using System;
using System.Web;

namespace Selnotec.www.Rules.Shopping
{
    public class ShoppingCookie
    {
        /// <summary>
        /// 存储点卡号
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="CardPassWord"></param>
        /// <param name="NewMoney"></param>
        /// <param name="settrue"></param>
          public static void Shopping_setCard(string CardID, string CardPassWord, double NewMoney, string settrue,string CardTypeValue)
        {
            // The value layout is flag$CardID$CardPassWord$NewMoney$CardTypeValue, with NewMoney
            // formatted by double.ToString under the current culture. For CardID "A1", password
            // "p", 50, flag "1" and type "2" the value is 1$A1$p$50$2.
            string strValue = settrue + "$" + CardID + "$" + CardPassWord + "$" + NewMoney + "$" + CardTypeValue;

            HttpCookie mycookie = new HttpCookie("CardInfo");
            // This host test includes the leading dot, so a request to the bare parent domain
            // leaves Domain unset here, whereas the bank and order-log writers test without the
            // dot.
            if (HttpContext.Current.Request.Url.Host.IndexOf(".selnotec.com") > -1)
            {
                mycookie.Domain = ".selnotec.com";
            }
            mycookie.HttpOnly = true; //含卡密码：不给页面脚本读，关闭浏览器即失效
            mycookie.Value = strValue;
            HttpContext.Current.Response.Cookies.Add(mycookie);
        }
        /// <summary>
        /// 删除点卡号
        /// </summary>
        public static void Del_Shopping_Card()
        {
            HttpCookie mycookie = new HttpCookie("CardInfo");
            if (HttpContext.Current.Request.Url.Host.IndexOf(".selnotec.com") > -1)
            {
                mycookie.Domain = ".selnotec.com";
            }
            // Deletion works by sending the same name with an empty value and a past expiry. The
            // Domain must match the one used when writing, or the browser keeps the original
            // cookie.
            mycookie.Expires = System.DateTime.Now.AddDays(-1);
            mycookie.Value = "";
            HttpContext.Current.Response.Cookies.Add(mycookie);
        }

        /// <summary>
        /// 获得点卡号
        /// </summary>
        /// <returns></returns>
        public static string Shopping_getCard()
        {
            string strValue = "";
            HttpCookie myCookie = HttpContext.Current.Request.Cookies["CardInfo"];
            if (myCookie != null)
            {
                // Returns the whole raw value, not one field; the result stays empty when the
                // cookie is missing or carries no values.
                if (myCookie.Values.Count > 0)
                {
                        strValue = myCookie.Value;
                }

            }
            return strValue;
        }



        /// <summary>
        /// 存储新的购物卡帐户金额
        /// </summary>
        /// <param name="NewMoney"></param>
        /// <param name="settrue"></param>
        public static void Shopping_setBank(double NewMoney, string settrue)
        {
            // The value is flag$NewMoney, so (25.5, "1") gives 1$25.5.
            string strValue = settrue + "$" + NewMoney;
            HttpCookie mycookie = new HttpCookie("BankInfo");
            if (HttpContext.Current.Request.Url.Host.IndexOf("selnotec.com") > -1)
            {
                mycookie.Domain = ".selnotec.com";
            }
            // Shopping_Expires_Day is a static field read only here within this class; the cookie
            // lives that many days from the moment of writing.
            mycookie.Expires = System.DateTime.Now.AddDays(Shopping_Expires_Day);
            mycookie.Value = strValue;
            HttpContext.Current.Response.Cookies.Add(mycookie);
        }

          /// <summary>
        /// 获得现金余额
        /// </summary>
        /// <returns></returns>
        public static string Shopping_getBank()
        {
            string strValue = "";
            HttpCookie myCookie = HttpContext.Current.Request.Cookies["BankInfo"];
            if (myCookie != null)
            {
                if (myCookie.Values.Count > 0)
                {
                        strValue = myCookie.Value;
                }
            }
            return strValue;
        }


        /// <summary>
          /// 设置
        /// </summary>
        public static void Shopping_set_ForOrder_log()
        {
            string strValue = "yes";
            HttpCookie mycookie = new HttpCookie("ForOrder_log");
            if (HttpContext.Current.Request.Url.Host.IndexOf("selnotec.com") > -1)
            {
                mycookie.Domain = ".selnotec.com";
            }
            // Each write restarts the seven-day lifetime.
            mycookie.Expires = System.DateTime.Now.AddDays(7);
            mycookie.Value = strValue;
            HttpContext.Current.Response.Cookies.Add(mycookie);
        }
        /// <summary>
        /// 获取
        /// </summary>
        /// <returns></returns>
        public static string Shopping_get_ForOrder_log()
        {
            string strValue = "";
            HttpCookie myCookie = HttpContext.Current.Request.Cookies["ForOrder_log"];
            if (myCookie != null)
            {
                if (myCookie.Values.Count > 0)
                {
                    strValue = myCookie.Value;
                }
            }
            return strValue;
        }

        /// <summary>
        /// 重设
        /// </summary>
        public static void Shopping_set_ForOrder_log_value(string setvalue)
        {

            // Stores any caller-supplied value under the same name, with the same domain rule and
            // seven-day lifetime as Shopping_set_ForOrder_log.
            string strValue = setvalue;
            HttpCookie mycookie = new HttpCookie("ForOrder_log");
            if (HttpContext.Current.Request.Url.Host.IndexOf("selnotec.com") > -1)
            {
                mycookie.Domain = ".selnotec.com";
            }
            mycookie.Expires = System.DateTime.Now.AddDays(7);
            mycookie.Value = strValue;
            HttpContext.Current.Response.Cookies.Add(mycookie);

        }

        //购物车cookies 过期时间
        static double Shopping_Expires_Day = 15; //购物车cookies 的过期时间为15天
    }
}
