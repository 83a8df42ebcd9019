/*
 * Tracks which promotion source a visitor came from and reports the visitor's orders to external
 * tracking endpoints. The WebSource cookie holds a source name and a sub-source joined by "$".
 * WebSource_setCookie writes it on first contact, Check_Source_Value rewrites it when a later link
 * carries other values, and the Cookie_SplitMulti readers split it apart again. Each sender reads
 * the sub-source, builds a query string from the order and its detail rows, calls the endpoint and
 * stores that URL in a czbzyl cookie, which Ceshi_getCookieID reads back.
 */
using System.Linq;
using System.Text;
using System.Web;
using System.Data;
using System;
using System.Web.Security;
using Selnotec.www.DatasInfo.DataLayer;
using Selnotec.www.Rules.Else;
using System.Net;
using Selnotec.PMethod;
using DBOper = Selnotec.www.DatasInfo.DataLayer.DBOper;

namespace Selnotec.www.Rules.Shopping
{
    public class WebSource
    {
    }

    /// <summary>
    /// Every member is static and works on HttpContext.Current, so it only works inside a web
    /// request.
    /// </summary>
    public class WebSourceCookie
    {
        /// <summary>
        /// 设置cooki
        /// </summary>
        /// <version>2009-09-08 v1.0</version>
        /// <param name="WebSourceUserName">推广员</param>
        /// <param name="WebSourceSon_UserName">子推广员，传情子推广员，Zip包名称传ZipClass表示Zip，传Zip则需要子推广员</param>
        public static bool WebSource_setCookie(string WebSourceUserName, string WebSourceSon_UserName)
        {
            #region 根据渠道写入Cookie
            bool er = false;
            string sourceCookieStr = WebSource_GetCookie();
            // If there is no WebSource cookie yet, or it is empty, a new one is written. Otherwise
            // the work passes to Check_Source_Value, which only rewrites the cookie when the
            // values differ.
            if (sourceCookieStr == "")
            {
                HttpCookie setSourceCookie = new HttpCookie("WebSource");
                // If the request host contains the site's domain, the cookie is scoped to the
                // parent domain so that every subdomain shares it; on other hosts it stays
                // host-only. Each cookie written below uses the same test.
                if (HttpContext.Current.Request.Url.Host.IndexOf("selnotec.com") > -1)
                { setSourceCookie.Domain = ".selnotec.com"; }
                //设置cookie有效期
                setSourceCookie.Expires = System.DateTime.Now.AddDays(Expires_Else_Day);
                // The value is the name, then "$", then the sub-source: "abc" and "x1" give
                // "abc$x1", and an empty sub-source gives "abc$". The Cookie_SplitMulti readers
                // rely on this layout. The cookie lasts Expires_Else_Day, which is one day.
                setSourceCookie.Value = WebSourceUserName + "$" + WebSourceSon_UserName;
                HttpContext.Current.Response.Cookies.Add(setSourceCookie);
            }
            else
            {
                //第二次链接
                Check_Source_Value(WebSourceUserName, WebSourceSon_UserName);
            }
            #endregion

            return er;
        }

       

        /// <summary>
        /// 仅取Cookie的CookieId值
        /// </summary>
        public static int getCookieID()
        {
            int Url_ID = 0;
            HttpCookie CookieSource = HttpContext.Current.Request.Cookies["WebSourceId"];//获取关于本站点的SourceCookie
            // Returns 0 when the WebSourceId cookie is missing. If the cookie is present but not
            // numeric, Convert.ToInt32 throws.
            if (CookieSource != null && CookieSource.Values.Count > 0)
            {
                Url_ID = System.Convert.ToInt32(CookieSource.Value);
            }
            return Url_ID;
        }
        /// <summary>
        /// 取Cookie值
        /// </summary>
        public static string WebSource_GetCookie()
        {
            string sourceCookieStr = "";
            HttpCookie CookieSource = HttpContext.Current.Request.Cookies["WebSource"];//获取关于本站点的SourceCookie
            // Returns an empty string when the cookie is absent, and the callers treat that as
            // "not set".
            if (CookieSource != null && CookieSource.Values.Count > 0)
            {
                sourceCookieStr = System.Convert.ToString(CookieSource.Value);
            }
            return sourceCookieStr;
        }
        /// <summary>
        /// 修改订单推广字段
        /// </summary>
        /// <version>2010-03-17</version>
        public static bool Update_Order_WebSource(string WebSourceUserName, string WebSourceSon_UserName, long FormCode)
        {
            bool err = false;
            //修改订单推广值
            String Where = "WebSourceUserName='" + StringOper.SqlSafeString(WebSourceUserName, true) + "',WebSourceSon_UserName='" + StringOper.SqlSafeString(WebSourceSon_UserName, true) + "'";
            // The Where string holds a comma list of the two quoted, SqlSafeString-escaped source
            // columns, and SetValue holds the FormCode equality. Both are passed to
            // DBOper.OrderForm.Update in that order.
            String SetValue = "FormCode=" + FormCode;
            int int_ReturnNum = DBOper.OrderForm.Update(Where, SetValue);
            // The method returns true only when Update reports at least one affected row.
            if (int_ReturnNum <= 0)
            {
                err = false;
            }
            else
                err = true;
            return err;
        }
        /// <summary>
        /// 修改传情推广字段
        /// </summary>
        /// <version>2010-03-17</version>
        public static bool Update_User_WebSource(string WebSourceUserName, string WebSourceSon_UserName, int UserID)
        {
            bool err = false;
            //修改传情推广值
            String Where = "WebSourceUserName='" + StringOper.SqlSafeString(WebSourceUserName, true) + "',WebSourceSon_UserName='" + StringOper.SqlSafeString(WebSourceSon_UserName, true) + "'";
            // Same pattern as Update_Order_WebSource, keyed by UserID and applied through
            // DBOper.Users.
            String SetValue = "UserID=" + UserID;
            int int_ReturnNum = DBOper.Users.Update(Where, SetValue);

            if (int_ReturnNum <= 0)
            {
                err = false;
            }
            else
                err = true;
            return err;
        }


        /// <summary>
        /// 取对应的Cookie推广员值
        /// </summary>
        /// <version>2010-03-17</version>
        public static string Cookie_SplitMulti_Name()
        {
            string sourceCookieStr = WebSource_GetCookie();
            string[] array_sourceSplit = null;
            string WebSourceUserName = "";
            // An empty cookie returns "" without splitting. Otherwise the cookie is split with
            // SplitMulti on "[$]" and element 0 is returned, so "abc$x1" gives "abc".
            if (sourceCookieStr != "")
            {
                array_sourceSplit = StringOper.SplitMulti(System.Convert.ToString(sourceCookieStr), "[$]");
                WebSourceUserName = array_sourceSplit[0];
            }
            return WebSourceUserName;
        }
        /// <summary>
        /// 取对应的Cookie子推广员值
        /// </summary>
        /// <version>2010-03-17</version>
        public static string Cookie_SplitMulti_Sun()
        {
            string sourceCookieStr = WebSource_GetCookie();
            // Even an empty cookie is split. The sub-source is element 1 when the split produced
            // more than one piece, and "" otherwise: "abc$x1" gives "x1" and "abc" gives "".
            string[] array_sourceSplit = StringOper.SplitMulti(System.Convert.ToString(sourceCookieStr), "[$]");
            string WebSource_UserName = array_sourceSplit.Length > 1 ? array_sourceSplit[1] : "";

            return WebSource_UserName;
        }
        /// <summary>
        /// 根据渠道名得到计费类型
        /// </summary>
        /// <version>2010-03-25</version>
        private static DataTable Select_Source(string WebSource)
        {
            DataTable dt_Source = null;
            // Returns at most one BillingType row for the named source, read with nolock. The name
            // is escaped with SqlSafeString before it is quoted.
            String sql = "select top 1 BillingType from WebSource(nolock) where WebSourceName='" + StringOper.SqlSafeString(WebSource, true) + "'";
            dt_Source = new Selnotec.PMethod.Sql.SqlConn().sqlExecute(sql);
            return dt_Source;
        }
        /// <summary>
        /// 第二次连接时--清除cookie，从数据库取并写入新cookie
        /// </summary>
        /// <version>2010-03-23</version>
        public static void Check_Source_Value(string WebSourceUserName, string WebSourceSon_UserName)
        {
            // The cookie is rewritten only when either part differs from the current one. When
            // both match nothing is sent, so the existing cookie keeps its first expiry and is not
            // extended.
            if (Cookie_SplitMulti_Name() != WebSourceUserName || Cookie_SplitMulti_Sun() != WebSourceSon_UserName)
            {
                //清除原cookie
                HttpCookie ClearSourceCookie = new HttpCookie("WebSource");
                if (HttpContext.Current.Request.Url.Host.IndexOf("selnotec.com") > -1)
                { ClearSourceCookie.Domain = ".selnotec.com"; }
                //设置cookie有效期
                ClearSourceCookie.Expires = System.DateTime.Now.AddDays(Expires_Else_Day);
                // A response cookie with the same name, domain and path replaces the browser's
                // copy, so the old pair is overwritten rather than deleted.
                ClearSourceCookie.Value = WebSourceUserName + "$" + WebSourceSon_UserName;
                HttpContext.Current.Response.Cookies.Add(ClearSourceCookie);
            }
        }
       

        #region 回访第三方接口方法//Source_Feedback
        /// <summary>
        /// WebCliend发送表单信息（异步）到第三方接口表中
        /// </summary>
        /// <version>2010-03-23</version>
        public static void WebClient(Selnotec.www.DatasInfo.DataLayer.DataClasses.OrderForm oform, String ck)
        {
            // Only the order is passed on to Source_Feedback.
            Source_Feedback(oform);
        }


        /// <summary>
        /// 回访第三方接口判断//Source_Feedback
        /// </summary>
        /// <version>2010-03-23</version>
        public static void Source_Feedback(Selnotec.www.DatasInfo.DataLayer.DataClasses.OrderForm oform)
        {
            #region 记录订单信息
            // Feedback is sent only if a Source_Feedback row with Isoff=0 exists for the order's
            // source name. With no such row the method does nothing, and no cookie is written
            // either.
            DataTable select_Source_Feedback = new Selnotec.PMethod.Sql.SqlConn().sqlExecute("select top 1 Url from Source_Feedback(nolock) where Source='" + StringOper.SqlSafeString(oform.WebSourceUserName, true) + "' and Isoff=0");
            if (select_Source_Feedback != null && select_Source_Feedback.Rows.Count > 0)
            {
                #region 启用第三方回访，就将记录插到第三方回访表
                System.Net.WebClient wb = new WebClient();
                string url = @"http://unionadmin.selnotec.com/order_observer.aspx";
                // The sign is the MD5 hex digest from HashPasswordForStoringInConfigFile of the
                // form code with a fixed suffix appended. It travels in the query string next to
                // formcode.
                string sign = FormsAuthentication.HashPasswordForStoringInConfigFile(oform.FormCode + "SIGN_SECRET_PLACEHOLDER", "md5");
                System.Uri u = new System.Uri(url + "?formcode=" + oform.FormCode + "&sign=" + sign);
                // UploadStringAsync returns at once with a one-space body; its completion and any
                // error are not observed here.
                wb.UploadStringAsync(u, " ");
                HttpCookie czad = new HttpCookie("czbzyl");//设置cookie czad
                if (HttpContext.Current.Request.Url.Host.IndexOf("selnotec.com") > -1)
                { czad.Domain = ".selnotec.com"; }
                // The czbzyl cookie keeps the called URL for Expires_Day, which is seven days.
                // Each sender below overwrites it with its own URL.
                czad.Expires = System.DateTime.Now.AddDays(Expires_Day);
                 czad.Value = url + "?formcode=" + oform.FormCode + "&sign=" + sign;
                HttpContext.Current.Response.Cookies.Add(czad);
                #endregion
            }
            #endregion
        }
        #endregion

        #region 推广业务对接-3.Linktech
        /// <summary>
        /// 推广业务对接-3.Linktech
        /// </summary>
        /// <version>2010-01-26</version>
        public static void WebClient_Linktech(Selnotec.www.DatasInfo.DataLayer.DataClasses.OrderForm oform, String lt_p_cd, String lt_c_cd, String lt_price, String lt_it_cnt)
        {
            //根据渠道写入Cookie
            System.Net.WebClient wb = new WebClient();
            // Any exception, such as a malformed Uri, is swallowed: the call and the cookie are
            // both skipped, and the caller is not told.
            try
            {
                // Query values are joined without URL encoding. The sub-source comes from the
                // cookie, and the product, category, price and count strings are used exactly as
                // passed in.
                System.Uri u = new System.Uri("http://service.linktech.cn/purchase_cps.php?a_id=" + Cookie_SplitMulti_Sun() + "&o_cd=" + oform.FormCode + "&mbr_id=" + oform.UserName + "&p_cd=" + lt_p_cd + "&c_cd=" + lt_c_cd + "&price=" + lt_price + "&it_cnt=" + lt_it_cnt + "&m_id=selnotec");
                wb.UploadStringAsync(u, "SelnotecSourceISunInfo=selnotec");

                HttpCookie czad = new HttpCookie("czbzyl");//设置cookie czad
                if (HttpContext.Current.Request.Url.Host.IndexOf("selnotec.com") > -1)
                { czad.Domain = ".selnotec.com"; }
                czad.Expires = System.DateTime.Now.AddDays(Expires_Day);
                czad.Value = "http://service.linktech.cn/purchase_cps.php?a_id=" + Cookie_SplitMulti_Sun() + "&o_cd=" + oform.FormCode + "&mbr_id=" + oform.UserName + "&p_cd=" + lt_p_cd + "&c_cd=" + lt_c_cd + "&price=" + lt_price + "&it_cnt=" + lt_it_cnt + "&m_id=selnotec";
                HttpContext.Current.Response.Cookies.Add(czad);
            }
            catch { }
        }
        #endregion

        #region 推广业务对接-4.WeiYi

        /// <summary>
        /// 推广业务对接 4.WeiYi
        /// </summary>
        /// <version>2010-01-26</version>
        public static void WebClient_WeiYi(Selnotec.www.DatasInfo.DataLayer.DataClasses.OrderForm oform, String lt_p_cd, String lt_c_cd, String lt_price, String lt_it_cnt)
        {
            //根据渠道写入Cookie
            System.Net.WebClient wb = new WebClient();

            string lt_n_status = "";
            // Order status maps to ostat: -4, -2 or 0 give "0", any status of 1 or more gives "1",
            // -6 gives "2", and -5 or -1 give "3". Any other value, for example -3, leaves ostat
            // empty.
            if (oform.Status == -4 || oform.Status == -2 || oform.Status == 0)
            {
                lt_n_status = "0";
            }
            else if (oform.Status >= 1)
            {
                lt_n_status = "1";
            }
            else if (oform.Status == -6)
            {
                lt_n_status = "2";
            }
            else if (oform.Status == -5 || oform.Status == -1)
            {
                lt_n_status = "3";
            }
            try
            {
                // odate is the order's PostTime as formatted by ChangeTime.ChangeTime_Data, while
                // the other senders use the current time.
                System.Uri u = new System.Uri("http://track.weiyi.com/orderpush.aspx?odate=" + ChangeTime.ChangeTime_Data(oform.PostTime) + "&ostat=" + lt_n_status + "&cid=" + Cookie_SplitMulti_Sun() + "&oid=" + oform.FormCode + "&bid=" + oform.UserName + "&pid=" + lt_p_cd + "&ptype=" + lt_c_cd + "&price=" + lt_price + "&pnum=" + lt_it_cnt + "&mid=selnotec");
                wb.UploadStringAsync(u, "SelnotecSourceISunInfo=selnotec");

                HttpCookie czad = new HttpCookie("czbzyl");//设置cookie czad
                if (HttpContext.Current.Request.Url.Host.IndexOf("selnotec.com") > -1)
                { czad.Domain = ".selnotec.com"; }
                czad.Expires = System.DateTime.Now.AddDays(Expires_Day);
                czad.Value = "http://track.weiyi.com/orderpush.aspx?odate=" + ChangeTime.ChangeTime_Data(oform.PostTime) + "&ostat=" + lt_n_status + "&cid=" + Cookie_SplitMulti_Sun() + "&oid=" + oform.FormCode + "&bid=" + oform.UserName + "&pid=" + lt_p_cd + "&ptype=" + lt_c_cd + "&price=" + lt_price + "&pnum=" + lt_it_cnt + "&mid=selnotec";
                HttpContext.Current.Response.Cookies.Add(czad);
            }
            catch { }
        }




        #region 推广业务对接 -5.PV


        /// <summary>
        /// 取回访Cookie值
        /// </summary>
        public static string Ceshi_getCookieID()
        {
            string ck = "";

            // Reads back the last tracking URL stored in czbzyl, or "" when that cookie is absent.
            HttpCookie Source = HttpContext.Current.Request.Cookies["czbzyl"];//获取关于本站点的SourceCookie
            if (Source != null && Source.Values.Count > 0)
            {
                ck = System.Convert.ToString(Source.Value);
            }

            return ck;
        }

        public static void etepv_Send(Selnotec.www.DatasInfo.DataLayer.DataClasses.OrderForm oform)
        {
            string url = "";
            string vcNumber = Cookie_SplitMulti_Sun();
            // Nothing is sent and no cookie is written unless the order has a positive FormCode
            // and the visitor has a non-empty sub-source.
            if (oform.FormCode > 0 && vcNumber != "")
            {
                // od is the current server time, not the order time, written as fourteen digits in
                // yyyyMMddHHmmss form.
                url = url + "http://www.pv.com.cn/interface/selnotec.php?od=" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + "&member=" + vcNumber + "&oid=" + oform.FormCode;

                //每个订单商品总数
                string productNo = "";
                int productCount = 0;
                Double productPrice = 0.0;
                Double totalAmount = 0.0;
                DataTable order_Detail = OrderForm.select_OrderDetail(oform.FormCode);
                if (order_Detail != null && order_Detail.Rows.Count > 0)
                {
                    for (int i = 0; i < order_Detail.Rows.Count; i++)
                    {
                        // Only the first detail row supplies pid and price. Every row adds its
                        // quantity to num, and its quantity times price to amount. Rows (A, 10.5,
                        // 2) and (B, 3, 1) give pid=A, price=10.5, num=3 and amount=24.
                        if (i == 0)
                        {
                            productNo = System.Convert.ToString(order_Detail.Rows[i]["ProductCode"]);
                            productPrice = System.Convert.ToDouble(order_Detail.Rows[i]["SellPrice"]);
                        }

                        productCount += System.Convert.ToInt32(order_Detail.Rows[i]["OrderAmount"]);
                        totalAmount += System.Convert.ToInt32(order_Detail.Rows[i]["OrderAmount"]) * System.Convert.ToDouble(order_Detail.Rows[i]["SellPrice"]);
                    }
                }

                url = url + "&pid=" + productNo + "&num=" + productCount + "&price=" + productPrice + "&amount=" + totalAmount;

                System.Net.WebClient wb = new WebClient();
                try
                {
                    // DownloadData is synchronous, so the request waits for the reply. Any reply
                    // other than exactly "success" sends the encoded URL to the site's own relay
                    // page without waiting. If DownloadData throws, the catch also skips that
                    // relay.
                    byte[] pageData = wb.DownloadData(url);
                    if (System.Text.Encoding.UTF8.GetString(pageData) == "success")
                    {
                    }
                    else
                    {
                        System.Uri u = new System.Uri("http://www.selnotec.com/WebSource/PV_WebClient.aspx?Url=" + System.Web.HttpContext.Current.Server.UrlEncode(url));
                        wb.UploadStringAsync(u, "SelnotecSourceISunInfo=selnotec");
                    }
                }
                catch { }


                // The cookie is written whether or not the call succeeded.
                HttpCookie czad = new HttpCookie("czbzyl");//设置cookie czad
                if (HttpContext.Current.Request.Url.Host.IndexOf("selnotec.com") > -1)
                { czad.Domain = ".selnotec.com"; }
                czad.Expires = System.DateTime.Now.AddDays(Expires_Day);
                czad.Value = url;
                HttpContext.Current.Response.Cookies.Add(czad);

            }
        }
        #endregion
        #region 推广业务对接  -6.EQF
        /// <summary>
        /// 推广业务对接  EQF
        /// </summary>
        /// <version>2010-01-28</version>
        public static void eqf_Send(Selnotec.www.DatasInfo.DataLayer.DataClasses.OrderForm oform)
        {
            string vcNumber = Cookie_SplitMulti_Sun();
            string url = "";
            // The only check is a positive FormCode, so an empty sub-source is still sent.
            if (oform.FormCode > 0)
            {
                // order_time is DateTime.Now in the server culture's default format, and it is not
                // URL-encoded.
                url = url + "http://eacs.eqifa.com/selnotec/selnotec.asp?SourceSunInfo=" + vcNumber + "&order_username=" + oform.UserTrueName + "&order_no=" + oform.FormCode + "&order_time=" + System.DateTime.Now;
                string referer = "";
                string quantity = "";
                string itemprice = "";
                DataTable order_Detail = OrderForm.select_OrderDetail(oform.FormCode);
                if (order_Detail != null && order_Detail.Rows.Count > 0)
                {
                    for (int i = 0; i < order_Detail.Rows.Count; i++)
                    {
                        // Product codes, prices and quantities are each joined with "||" in row
                        // order. The two rows above give order_product_no=A||B, order_amount=2||1
                        // and order_money=10.5||3.
                        if (i == 0)
                        {
                            referer += order_Detail.Rows[i]["ProductCode"].ToString();
                            itemprice = order_Detail.Rows[i]["SellPrice"].ToString();
                            quantity += order_Detail.Rows[i]["OrderAmount"].ToString();
                        }
                        else
                        {
                            referer += "||" + order_Detail.Rows[i]["ProductCode"].ToString();
                            itemprice += "||" + order_Detail.Rows[i]["SellPrice"].ToString();
                            quantity += "||" + order_Detail.Rows[i]["OrderAmount"].ToString();
                        }
                    }
                }

                url = url + "&order_product_no=" + referer + "&order_amount=" + quantity + "&order_money=" + itemprice;

                System.Net.WebClient wb = new WebClient();
                try
                {
                    byte[] pageData = wb.DownloadData(url);
                    
                    // Any reply containing "success" counts as delivered, and the IndexOf test
                    // already covers the exact match.
                    if (System.Text.Encoding.UTF8.GetString(pageData) == "success" || System.Text.Encoding.UTF8.GetString(pageData).IndexOf("success") > -1)
                    {
                    }
                    else
                    {
                        System.Uri u = new System.Uri("http://www.selnotec.com/WebSource/PV_WebClient.aspx?Url=" + System.Web.HttpContext.Current.Server.UrlEncode(url));
                        // Every other reply goes to the relay page, with a body that starts with
                        // "&", unlike the PV sender.
                        wb.UploadStringAsync(u, "&SelnotecSourceISunInfo=selnotec");
                    }
                }
                catch {
                }


                HttpCookie czad = new HttpCookie("czbzyl");//设置cookie czad
                if (HttpContext.Current.Request.Url.Host.IndexOf("selnotec.com") > -1)
                {czad.Domain = ".selnotec.com"; }
                czad.Expires = System.DateTime.Now.AddDays(Expires_Day);
                czad.Value = url;
                HttpContext.Current.Response.Cookies.Add(czad);
            }

        }
        #endregion
        #region 推广业务对接 -7. obtrix
        /// <summary>
        /// 推广业务对接 -7. obtrix
        /// </summary>
        /// <version>2010-01-28</version>
        public static void payease_Send(Selnotec.www.DatasInfo.DataLayer.DataClasses.OrderForm oform)
        {
            string vcNumber = Cookie_SplitMulti_Sun();
            string url = "";

            // There is no FormCode check here. Every call builds the URL from the sub-source,
            // FormCode, the order Price and the current time, then writes the cookie.
            url = url + "http://172.20.107.237/user/account/orderReturnSelnotec.jsp?JOINPARA=" + vcNumber + "&ORDERID=" + oform.FormCode + "&ORDERMONEY=" + oform.Price + "&ORDERTIME=" + System.DateTime.Now;

            System.Net.WebClient wb = new WebClient();
            try
            {
                byte[] pageData = wb.DownloadData(url);
                // A reply containing "true" is accepted; anything else is handed to the relay page
                // as in the other senders.
                if (System.Text.Encoding.UTF8.GetString(pageData) == "true" || System.Text.Encoding.UTF8.GetString(pageData).IndexOf("true")>-1)
                { }
                else
                {
                    System.Uri u = new System.Uri("http://www.selnotec.com/WebSource/PV_WebClient.aspx?Url=" + System.Web.HttpContext.Current.Server.UrlEncode(url));
                    wb.UploadStringAsync(u, "&SelnotecSourceISunInfo=selnotec");
                }
      
            }
            catch {
              
            }
           
            HttpCookie czad = new HttpCookie("czbzyl");//设置cookie czad
            if (HttpContext.Current.Request.Url.Host.IndexOf("selnotec.com") > -1)
            { czad.Domain = ".selnotec.com"; }
            czad.Expires = System.DateTime.Now.AddDays(Expires_Day);
            czad.Value = url;
            HttpContext.Current.Response.Cookies.Add(czad);
            

        }
        #endregion

        #region 推广业务对接 -8. DarWin


        /// <summary>
        /// 推广业务对接 -8. DarWin
        /// </summary>
        /// <version>2010-04-08</version>
        public static void darwin_Send(Selnotec.www.DatasInfo.DataLayer.DataClasses.OrderForm oform)
        {
            string vcNumber = Cookie_SplitMulti_Sun();
            // The URL carries the sub-source, FormCode, Price and the current time, none of them
            // URL-encoded.
            string url = "http://www.clickvalue.cn/ad/ad/selnotec.php?subid=" + vcNumber + "&orderid=" + oform.FormCode+ "&cost=" + oform.Price+ "&time=" + System.DateTime.Now;
            System.Net.WebClient wb = new WebClient();
            System.Uri u = new System.Uri(url);
            // The post uses an empty body and does not check the reply. Unlike the other senders
            // there is no try block, so an exception while building the Uri or starting the upload
            // reaches the caller.
            wb.UploadStringAsync(u, "");
            HttpCookie czad = new HttpCookie("czbzyl");//设置cookie czad
            if (HttpContext.Current.Request.Url.Host.IndexOf("selnotec.com") > -1)
            { czad.Domain = ".selnotec.com"; }
            czad.Expires = System.DateTime.Now.AddDays(Expires_Day);
            czad.Value = url;
            HttpContext.Current.Response.Cookies.Add(czad);
        }
        #endregion

        #endregion

        /// <summary>
        /// How many days the czbzyl tracking-URL cookie lasts.
        /// </summary>
        private static double Expires_Day = 7;
        /// <summary>
        /// How many days the WebSource cookie lasts, both when first written and when rewritten.
        /// </summary>
        private static double Expires_Else_Day = 1;
    }
}
