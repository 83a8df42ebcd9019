/*
 * Connects the shop to the payment partner's address service. AddTenPayParaToCookie saves the
 * partner's entry parameters as cookies. GetHash turns those cookies back into a request table,
 * and GetTenpayParaUrl signs the table into a query string. GetAddressbtn sends that query with
 * GetPageSrc, parses the XML reply through GetXml and getxmlnode into a TenpayAddress, and inserts
 * the result as the user's address. IsTenpaySign checks incoming parameters using the same sorted
 * key=value& form plus the shared key, and partner users get a fixed 0.98 price factor.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml;
using System.Web;
using Selnotec.www.Rules.Shopping;
using System.Net;
using System.IO;
using Common.Logging;
using Selnotec.www.Rules.Users;
namespace Selnotec.www.Rules.Cooperate
{
    public class TenpayUtil:CooperateUtil
    {

        /// <summary>
        /// 财付通传递数据的Key
        /// </summary>
        public const string TENPAY_KEY = "YOUR_TENPAY_KEY";

        /// <summary>
        /// 用户是否财付通合作伙伴商城的用户
        /// </summary>
        public const int TENPAY_COOPERATETYPE = 1;

        /// <summary>
        /// 折扣
        /// </summary>
        public const double TENPAY_COOPERATE_DISCOUNT = 0.98;

        /// <summary>
        /// cookie中表示网站的字段
        /// </summary>
        public const string TENPAY_WEBSOURCE = "WebSource";

        /// <summary>
        /// Single logger for the class. LogWeb writes every message through it at Error level.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(TenpayUtil));

        /// <summary>
        /// 财付通上获取的
        /// </summary>
        /// <param name="price">原始价格</param>
        /// <returns></returns>
        public static double GetDiscountPrice(double price)
        {
            // Example: a price of 100 returns 98.
            return TENPAY_COOPERATE_DISCOUNT * price;
        }
        public static double GetTenpayDisCount()
        {
            return TENPAY_COOPERATE_DISCOUNT;
        }
        /// <summary>
        /// 获取财付通的请求参数
        /// </summary>
        /// <returns></returns>
        public static Hashtable GetHash()
        { 
            // The cookie-based values are the ones AddTenPayParaToCookie saved. sign_type,
            // input_charset, chtype and service are fixed here. GetTenpayParaUrl later drops any
            // entry whose value is null or empty.
            Hashtable hashTable = new Hashtable() 
            {
                {"sign_type","md5"},
                {"sign_encrypt_keyid",CookieHelper.ReadCookie(TenpayUtil.SIGN_ENCRYPT_KEYID)},
                {"id",CookieHelper.ReadCookie(TenpayUtil.ID)},
                {"input_charset","GBK"},
                {"request_token",CookieHelper.ReadCookie(TenpayUtil.REQUEST_TOKEN)},
                {"chnid",CookieHelper.ReadCookie(TenpayUtil.CHNID)},
                {"chtype","0"},
                {"service","qryrecvaddrinfo"}
            };
            return hashTable;


        }

        /// <summary>
        /// 获取财付通的请求参数
        /// </summary>
        /// <returns></returns>
        public static Hashtable GetHashByValues()
        {
            Hashtable hashTable = new Hashtable(){ 
                {"sign_type","md5"},
                {"sign_encrypt_keyid","0"},
                {"id","YOUR_TEST_ID"},//测试时用，实际应用中从页面读取
                {"input_charset","GBK"},
                {"request_token","YOUR_TEST_REQUEST_TOKEN"},//测试时用，实际应用中从页面读取
                {"chnid","YOUR_CHNID"},//测试时用，实际应用中从页面读取
                {"chtype","0"},
                {"service","qryrecvaddrinfo"}}; 
            return hashTable;
            
        }

        /// <summary>
        /// 获取sign
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static string GetTenpayParaUrl(Hashtable parameters)
        {
            string strParaUrl = string.Empty;
            StringBuilder sb = new StringBuilder();
            // Keys are sorted so the signed text has a fixed order. Each non-empty pair other than
            // sign and key is appended as k=v&.
            ArrayList akeys = new ArrayList(parameters.Keys);
            akeys.Sort();
            foreach (string k in akeys)
            {
                string v = (string)parameters[k];
                if (null != v && "".CompareTo(v) != 0 && "sign".CompareTo(k) != 0 && "key".CompareTo(k) != 0)
                {
                    sb.Append(k + "=" + v + "&");
                }
            }
            // The query is captured before the key is appended, so the shared key is hashed but
            // never returned in the query.
            strParaUrl = sb.ToString();
            sb.Append("key=" + TenpayUtil.TENPAY_KEY);
            // The digest covers the pairs plus "key=" and the key, encoded as GB2312. Example: a=1
            // and b=2 give "a=1&b=2&key=K" to hash, and the method returns "a=1&b=2&sign="
            // followed by the digest.
            string sign = Md5Util.GetMd5(sb.ToString(),"GB2312");
            sb.Append("sign="+sign);
            strParaUrl = strParaUrl + "sign=" + sign;
            return strParaUrl;
           
        }


        /// <summary>
        /// 获取 获取财付通地址的地址
        /// </summary>
        /// <returns></returns>
        public static string GetTenPayAddress()
        {
            return string.Empty;
        }
        /// <summary>
        /// 从Cookie中取得Mard ID
        /// </summary>
        /// <returns></returns>
        public static string GetMardIdFromCookie() 
        {
            // Returns the partner account id that AddTenPayParaToCookie stored under the inherited
            // ID name.
            return CookieHelper.ReadCookie(TenpayUtil.ID);
        }
        /// <summary>
        /// 从数据访问地址获取快递通的参数
        /// </summary>
        /// <param name="h"></param>
        public static void AddTenPayParaToCookie(Hashtable h)
        {
            // A key missing from h passes null to WriteCookie. The COOPERATETYPE cookie set to 1
            // is what IsTenpayUser later checks through CooperateUtil.
            CookieHelper.WriteCookie(TenpayUtil.SIGN_TYPE, (string)h["sign_type"]);
            CookieHelper.WriteCookie(TenpayUtil.SIGN_ENCRYPT_KEYID, (string)h["sign_encrypt_keyid"]);
            CookieHelper.WriteCookie(TenpayUtil.INPUT_CHARSET, (string)h["input_charset"]);
            CookieHelper.WriteCookie(TenpayUtil.ID, (string)h["id"]);
            CookieHelper.WriteCookie(TenpayUtil.REQUEST_TOKEN, (string)h["request_token"]);
            CookieHelper.WriteCookie(TenpayUtil.CHTYPE, (string)h["chtype"]);
            CookieHelper.WriteCookie(TenpayUtil.CHNID, (string)h["chnid"]);
            CookieHelper.WriteCookie(TenpayUtil.SERVICE, (string)h["service"]);
            CookieHelper.WriteCookie(TenpayUtil.COOPERATETYPE, TenpayUtil.TENPAY_COOPERATETYPE.ToString());

            //打上COOKIE标示是从财付通，写明财付通特定字符
            WebSourceCookie.WebSource_setCookie("tenpay98zhe", string.Empty);
            
        }

        /// <summary>
        /// 财付通退出时候的操作
        /// </summary>
        public static void RemoveTenpayParaFromCookie() 
        {
            // Deletes each cookie written on entry, plus the cookie named TENPAY_WEBSOURCE.
            CookieHelper.RemoveCookie(TenpayUtil.SIGN_TYPE);
            CookieHelper.RemoveCookie(TenpayUtil.SIGN_ENCRYPT_KEYID);
            CookieHelper.RemoveCookie(TenpayUtil.INPUT_CHARSET);
            CookieHelper.RemoveCookie(TenpayUtil.ID);            
            CookieHelper.RemoveCookie(TenpayUtil.REQUEST_TOKEN);            
            CookieHelper.RemoveCookie(TenpayUtil.CHTYPE);
            CookieHelper.RemoveCookie(TenpayUtil.CHNID);
            CookieHelper.RemoveCookie(TenpayUtil.SERVICE);            
            CookieHelper.RemoveCookie(TenpayUtil.COOPERATETYPE); //这里是取消是财付通的用户
            CookieHelper.RemoveCookie(TenpayUtil.TENPAY_WEBSOURCE);
        }


        /// <summary>
        /// 是否是财付通用户
        /// </summary>
        /// <returns></returns>
        public static bool IsTenpayUser()
        {
            return CooperateUtil.IsCooperateUser(TENPAY_COOPERATETYPE);
        }

        /// <summary>
        /// 验签名
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static bool IsTenpaySign(Hashtable parameters, string signValue,HttpRequest request)
        {
            StringBuilder sb = new StringBuilder();
            // Builds the same canonical text as GetTenpayParaUrl: sorted keys, k=v& pairs, sign
            // and key excluded, then the shared key. The digest here uses Md5Util.GetTenpayMd5
            // with the request's charset rather than a fixed GB2312.
            ArrayList akeys = new ArrayList(parameters.Keys);
            akeys.Sort();
            foreach (string k in akeys)
            {
                string v = (string)parameters[k];
                if (null != v && "".CompareTo(v) != 0 && "sign".CompareTo(k) != 0 && "key".CompareTo(k) != 0)
                {
                    sb.Append(k + "=" + v + "&");
                }
            }
            sb.Append("key=" + TenpayUtil.TENPAY_KEY);
            string sign = Md5Util.GetTenpayMd5(sb.ToString(), TenpayUtil.GetCharset(request)).ToLower();

            // The comparison ignores case. A null signValue throws.
            return signValue.ToLower().Equals(sign.ToLower());

            
        }

        /// <summary>
        /// 创建Xml的地址
        /// </summary>
        /// <param name="pageUri">请求XML的地址及参数</param>
        /// <returns></returns>
        public static string GetPageSrc(string pageUri)
        {
            // Any failure returns an empty string, which GetAddressbtn treats as no reply. That
            // includes a bad URI, a timeout after 60000 ms, and the WebException GetResponse
            // raises for an error status. The body is always decoded as GB2312, whatever charset
            // the response declares.
            try
            {
                //创建向远程服务器上使用HTTP协议GET或POST资源的请求
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(pageUri);

                #region HttpWebRequest的属性设置

                //获取或设置 HTTP 请求的超时时间（以毫秒为单位）
                request.Timeout = 60000;

                //获取或设置一个值，它指示是否与Internet资源建立持久性连接
                request.KeepAlive = false;

                //获取或设置请求的方法
                request.Method = "GET";
                #endregion

                //从 Internet 资源返回数据的响应
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();

                //StreamReader 类可实现对 Stream 的读操作
                StreamReader myStreamReader = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding("GB2312"));
                string responseStr = myStreamReader.ReadToEnd();

                myStreamReader.Close();
                response.Close();

                return responseStr;
            }
            #region Catch
            catch (Exception)
            {
                return string.Empty;
            }
            #endregion
        }
         
        /// <summary>
        /// XML解析
        /// </summary>
        /// <param name="strxml"></param>
        /// <returns></returns>
        public static XmlDataDocument GetXml(string strxml)
        {
            XmlDataDocument xml = new XmlDataDocument();
            // With a null resolver, LoadXml does not fetch external resources that the document
            // refers to. Malformed text throws, and GetAddressbtn catches that.
            xml.XmlResolver = null;
            xml.LoadXml(strxml);
            return xml;
        }


      


        /// <summary>
        /// 解析xml读取节点信息
        /// </summary>
        /// <param name="xml">XmlDataDocument对象</param>
        /// <returns></returns>
        public static TenpayAddress getxmlnode(XmlDataDocument xml)
        {
            // Works in two passes. The first checks that a root element holds a retcode whose
            // trimmed text is "0". Only then does the second pass copy fields. Otherwise, or when
            // xml is null or empty, the method returns null.
            bool IsRetCode = false;
            TenpayAddress address = new TenpayAddress();
            if (xml != null && xml.ChildNodes.Count > 0)
            {
                foreach (XmlNode xnode in xml.ChildNodes)
                {
                    if (xnode.Name == "root")
                    {
                        foreach (XmlNode cnode in xnode.ChildNodes)
                        {
                            if (cnode.Name == "retcode")
                            {
                                if (cnode.InnerText.Trim() == "0") {
                                    IsRetCode = true;                                    
                                }                                
                            }
                        }

                    }
                }
            }
           

            if (IsRetCode)
            {
                foreach (XmlNode xnode in xml.ChildNodes)
                {
                    if (xnode.Name == "root")
                    {
                        foreach (XmlNode cnode in xnode.ChildNodes)
                        {
                            // Only elements with these exact names are read, and other children of
                            // root are ignored. Example: root with retcode 0 and Fname_0 "X"
                            // yields an address whose Username is "X" and whose other fields are
                            // null.
                            switch (cnode.Name)
                            {
                                case "Fname_0":
                                    address.Username = cnode.InnerText;
                                    break;
                                case "FRegionName3_0":
                                    //为了保持页面和数据库的一致性。在跳转的时候处理角标
                                    address.Province = cnode.InnerText;
                                    break;
                                case "FRegionName2_0":
                                    address.City = cnode.InnerText;
                                    break;
                                case "FRegionName1_0":
                                    address.Area = cnode.InnerText;
                                    break;
                                case "Faddrstreet_0":
                                    address.Useraddress = cnode.InnerText;
                                    break;
                                case "Fzipcode_0":
                                    address.Postcode = cnode.InnerText;
                                    break;
                                case "Ftel_0":
                                    address.Usertel = cnode.InnerText;
                                    break;
                                case "Fmobile_0":
                                    address.Usermobile = cnode.InnerText;
                                    break;
                            }
                        }

                    }
                }
            }
            return IsRetCode ? address : null;
        }
        /// <summary>
        /// 请求地址的地址
        /// </summary>
        /// <returns></returns>
        public static string Getaddressparm()
        {
           // Builds the signed query from the current cookies and logs it.
           string strparm= GetTenpayParaUrl(GetHash());
           
           LogWeb("生成的参数串值是："+strparm);
           

            return strparm;
        }
        public static void WriteLog(string sMsg)
        {

        }
        public static void LogWeb(string strmsg)
        {
            logger.Error(strmsg);
        }
        /// <summary>
        /// 获取地址并保存到数据库
        /// </summary>
        /// <returns>返回插入数据库中的地址ID</returns>
        public static int GetAddressbtn(int userid)
        {
            // Returns 0 in several cases: the reply is empty, retcode is not 0, parsing throws, or
            // the insert throws. Otherwise it returns the value from Users.Addressee.Insert.
            // Getaddressparm runs before the try, so an exception there reaches the caller.
            string strurl = "https://www.tenpay.com/cgi-bin/v1.0/service_gate.cgi";

            int intaddressid = 0;
            Selnotec.www.DatasInfo.DataLayer.DataClasses.Addressee address = new Selnotec.www.DatasInfo.DataLayer.DataClasses.Addressee();
            TenpayAddress tpaddress = null;

            // The query values are appended exactly as GetTenpayParaUrl produced them.
            strurl = strurl + "?" + Getaddressparm();
            
            string strresult = GetPageSrc(strurl);
            LogWeb("请求地址后返回的信息：" + strresult);
            
            try
            {
                if (strresult != "")
                {
                    XmlDataDocument xmlreturn = new XmlDataDocument();
                    xmlreturn = GetXml(strresult);
                    if (xmlreturn != null)
                    {
                        tpaddress = getxmlnode(xmlreturn);
                    }
                }

                // Only non-empty fields are trimmed and copied; the rest keep whatever the new
                // Addressee holds. UserID is set in every case.
                if (tpaddress != null)
                {
                    if(!string.IsNullOrEmpty(tpaddress.Useraddress))
                        address.Address = tpaddress.Useraddress.Trim();
                    if(!string.IsNullOrEmpty(tpaddress.Area))
                        address.Area = tpaddress.Area.Trim();
                    if(!string.IsNullOrEmpty(tpaddress.Province))
                        address.Province = tpaddress.Province.Trim();
                    if(!string.IsNullOrEmpty(tpaddress.City))
                        address.City = tpaddress.City.Trim();
                    if(!string.IsNullOrEmpty(tpaddress.Username))
                        address.Addressee_ = tpaddress.Username.Trim();
                    if (!string.IsNullOrEmpty(tpaddress.Postcode))
                        address.Postalcode = tpaddress.Postcode.Trim();
                    if (!string.IsNullOrEmpty(tpaddress.Usertel))
                        address.Phone = tpaddress.Usertel.Trim();
                    if (!string.IsNullOrEmpty(tpaddress.Usermobile))
                        address.MobilePhone = tpaddress.Usermobile.Trim();
                    address.UserID = userid;
                    intaddressid = Selnotec.www.Rules.Users.Addressee.Insert(address);
                    LogWeb("新增地址的ID：" + intaddressid);
                }

            }
            catch (Exception ex) 
            {
                LogWeb("新增地址时发生的异常信息：" + ex);
            }

            return intaddressid;


        }

        /// <summary>
        /// Holds one address parsed from the reply. The backing field names follow the XML element
        /// names that getxmlnode maps onto each property.
        /// </summary>
        public class TenpayAddress
        {
            private string _fname_0;
            private string _fregionname3_0;
            private string _fregionname2_0;
            private string _fregionname1_0;
            private string _faddrstreet_0;
            private string _fzipcode_0;
            private string _ftel_0;
            private string _fmobile_0;

            /// <summary>
            /// 收货人姓名
            /// </summary>
            public string Username
            {
                get { return _fname_0; }
                set { _fname_0 = value; }
            }
            /// <summary>
            /// 省
            /// </summary>
            public string Province
            {
                get { return _fregionname3_0; }
                set 
                {
                    // For the four names listed, "市" is appended; "上海" becomes "上海市". Any other
                    // value, including null or a name that already ends in "市", is stored
                    // unchanged.
                    if (Array.IndexOf(new string[] { "北京", "上海", "天津", "重庆" }, value) >= 0)
                    {
                        _fregionname3_0 = value + "市";
                    }
                    else 
                    {
                        _fregionname3_0 = value;
                    }
                }
            }
            /// <summary>
            /// 市
            /// </summary>
            public string City
            {
                get { return _fregionname2_0; }
                set { _fregionname2_0 = value; }
            }
            /// <summary>
            /// 区
            /// </summary>
            public string Area
            {
                get { return _fregionname1_0; }
                set { _fregionname1_0 = value; }
            }
            /// <summary>
            /// 地址详情
            /// </summary>
            public string Useraddress
            {
                get { return _faddrstreet_0; }
                set { _faddrstreet_0 = value; }
            }
            /// <summary>
            /// 邮编
            /// </summary>
            public string Postcode
            {
                get { return _fzipcode_0; }
                set { _fzipcode_0 = value; }
            }
            /// <summary>
            /// 电话
            /// </summary>
            public string Usertel
            {
                get { return _ftel_0; }
                set { _ftel_0 = value; }
            }
            /// <summary>
            /// 手机
            /// </summary>
            public string Usermobile
            {
                get { return _fmobile_0; }
                set { _fmobile_0 = value; }
            }
        }
    }
}
