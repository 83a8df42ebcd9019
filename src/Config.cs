/*
 * Central static settings and helpers for the web site. Constants and appSettings values are
 * loaded into static fields when the class is first touched. The methods turn product, suit,
 * promotion and date keys into image folder locations. Most path helpers come in pairs. A get*
 * method builds a browser URL from ImgServer_show, which IsHttps picks per request. An
 * UpPhotoFolder_* method builds a disk path from the parent of MapPath("..") plus ImgServer_Up
 * and, for products, the ProductImg folder from getProductUploadFolder(1). GetDomain and
 * DomailList read an XML file and cache the results in static fields shared by all requests. The
 * other helpers format prices, map flag values to labels, hash strings and check payment types in
 * the database; many of them need a current HttpContext.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using Selnotec.PMethod;
using Selnotec.PMethod.Sql;
using Selnotec.www.Rules.Product;
using System.Data.SqlClient;
using System.Xml;
using Common.Logging;

namespace Selnotec.www.Rules
{
    /// <summary>
    /// Every member is static or const, so any value assigned at run time is shared by all requests
    /// in the application domain.
    /// </summary>
    public class Config
    {

        /// <summary>
        /// 域名定义  
        /// </summary>
        public const string DOMAIN_CN = "shop.example";
        public const string INITPASSWORD = "000000";
        public const string HOME_PAGE_CN = "http://www.shop.example";

        /// <summary>
        /// Https会受到域名的影响
        /// </summary>
        public static string SSlDomainPath = "/SSLDomain.xml";
        /// <summary>
        /// Maps a domain-list entry to the host read for it from the SSL domain XML. GetDomain
        /// fills it lazily and nothing here removes entries, so edits to the XML are seen only
        /// after the application restarts.
        /// </summary>
        public static Hashtable SSLDomainHT = new Hashtable();
        /// <summary>
        /// The empty array marks DomailList as not yet loaded. Once it is replaced by the split XML
        /// value or by the fallback list, it is never reloaded.
        /// </summary>
        public static string[] _DomailList = new string[] { };
        
        /// <summary>
        /// Read once during type initialization; a missing key leaves the field null rather than
        /// throwing.
        /// </summary>
        public static string UserUrl = ConfigurationManager.AppSettings["UserCenter"];
        public static string ShoppingUrl = ConfigurationManager.AppSettings["Shopping"];


        #region 订单信息定义
        public const int NewOrderState = 0;//提交订单后的订单状态ID
        #endregion

        #region 订单价格活动定义
        public static DateTime Order300Price = new DateTime(2008, 9, 2);
        public static DateTime Order199Price = new DateTime(2008, 10, 16);
        /// <summary>
        /// Stored as one comma-separated string; this class never splits or reads it.
        /// </summary>
        public static string ProductCode_60 = "1161257,116125D,116121C,116121B,1161210,1161211,1161214,1161215,1171322,117132H,1171324,117132I,112034F,1120344,112032F,1120324,1120322,1120313,1120213,1120314,1120312,1120311,1120342,1120214,1120212,1120211,113041A,1130411,1111245,1111218,1111217,1111216,1111215,1111239,1111232,1111224,1111222,1111214,1111213,1111212,1111211";
        public static string ProductCode_60_1 = "4210213,4210216,4210215,4210211,4210114,4210113,4210112,4210111,4110116,4110115,4110114,4110113,4110112,4110111";
        public static double Product_300_Price = 60d;
        public static int activeID = 3;
        #endregion

        #region 银行卡信息定义 (Old)
        
        /// <summary>
        /// These payment settings are const, so the compiler copies their values into every
        /// assembly that references them. Changing one means rebuilding those callers, unlike the
        /// static fields read from appSettings.
        /// </summary>
        public const string Pay_ChinaBank_No = "YOUR_CHINABANK_MERCHANT_NO"; //商户编号,注册网银时的商户编号
        public const string Pay_ChinaBank_Key = "YOUR_CHINABANK_KEY";//商户密钥 
        public const string Pay_ChinaBank_Receive_Url = "https://www.shop.example/Shopping/Shopping_Pay_ChinaBank_Receive.aspx"; //交易返回地址
        public const string Pay_IPS_No = "YOUR_IPS_MERCHANT_NO"; //商户编号
        public const string Pay_IPS_Key = "YOUR_IPS_KEY";//商户密钥    
        public const string Pay_IPS_Receive_Url = "https://www.shop.example/Shopping/Shopping_Pay_IPS_Receive.aspx"; //交易返回地址
        public const string Pay_KQ_No = "YOUR_KQ_MERCHANT_NO";//key 即商户号
        public const string Pay_KQ_Key = "YOUR_KQ_KEY";//商户密钥
        public const string Pay_KQ_Receive_Url = "https://www.shop.example/Shopping/Shopping_Pay_KQ_Receive.aspx";//交易返回地址
        public const string Pay_KQ_AotoReceive_Url = "https://www.shop.example/Shopping/Shopping_Pay_KQ_AutoReceive.aspx";//交易返回地址
        #endregion

        #region 卡易付信息配置
        /// <summary>
        /// Read from appSettings during type initialization; it is null if the key is absent.
        /// </summary>
        static public string ZS_KeyPath = ConfigurationManager.AppSettings["ZSKeyPath"];
        public const string Pay_TP_Receive_Url = "https://www.shop.example/Shopping/Shopping_Pay_TP_Receive.aspx";//交易返回地址
        #endregion

        #region 在线支付信息定义
        public const string CGI_key = "YOUR_CGI_KEY";
        public const string CGI_mid = "YOUR_CGI_MID";
        #endregion

        #region 支付宝支付信息配置
        public const string AliPaypartner = "YOUR_ALIPAY_PARTNER_ID";
        public const string AliPayKey = "YOUR_ALIPAY_KEY";
        public const string seller_email = "payment@shop.example";
        static public string ZS_Accounts = ConfigurationManager.AppSettings["ZS_Accounts"];
        #endregion

        #region 工商银行信息配置
        public const string ICBC_merID = "YOUR_ICBC_MERCHANT_ID";
        public const string ICBC_merAcct = "YOUR_ICBC_MERCHANT_ACCOUNT";
        public const string ICBC_merURL = "https://www.shop.example/Shopping/Shopping_Pay_ICBC_AutoReceive.aspx";
        public const string ZS_merURL = "https://www.shop.example/Shopping/Shopping_Pay_ZhaoShang_Receive.aspx";
        #endregion

        #region 合作联盟信息配置
        public const string XunLeiSourceID = "YOUR_XUNLEI_SOURCE_ID";
        public const string UnionKey = "YOUR_UNION_KEY";
        #endregion

        #region 文件上传类型定义
        /// <summary>
        /// These match the FileType argument of getProductUploadFolder: 1 selects ProductImg and 2
        /// selects ProductVideo.
        /// </summary>
        public const int UpFileType_Video = 2;
        public const int UpFileType_Photo = 1;
        #endregion

        #region 版权LOGO文件
        public const string CopyLogo = "/Images/ImagesBase/logo_180.gif";
        #endregion

        #region 图片路径
        /// <summary>
        /// Folder prefixes taken from appSettings. ProductImg is what getProductUploadFolder(1)
        /// returns, and it is spliced into every product disk path and into the parameterless
        /// folder helpers.
        /// </summary>
        static public string ProductVideo = ConfigurationManager.AppSettings["ProductVideo"];
        static public string ProductImg = ConfigurationManager.AppSettings["ProductImg"];
        static public string ProductColor = ConfigurationManager.AppSettings["ProductColor"];
        static public string ElseImg = ConfigurationManager.AppSettings["ElseImg"];
        static public string TempImg = ConfigurationManager.AppSettings["TempImg"];
        static public string NoSize = ConfigurationManager.AppSettings["NoSize"];

        static public string SendEmailAddress = "mail@shop.example";//发邮件的邮箱外部图片地址服先于内部
        static public string SendEmailPassword = "YOUR_MAIL_PASSWORD";//发邮件的邮箱密码
        static public string MailSmtpServer = "smtp.shop.example";//发邮件的SMTP服务器地址

        /// <summary>
        /// Pixel sizes for product and avatar images; this class only declares them.
        /// </summary>
        public const int Product_Photo_Small_Height = 68;//商品产品列表页小图（不显示）
        public const int Product_Photo_Small_Width = 68;

        public const int Product_Photo_Middle_Height = 351;//商品详细页显示的中图
        public const int Product_Photo_Middle_Width = 257;

        public const int Product_Photo_Big_Height = 800;//放大镜显示的大图
        public const int Product_Photo_Big_Width = 800;

        public const int Product_Photo_List_Height = 150;//购物车小列表显示的图片
        public const int Product_Photo_List_Width = 120;

        public const int UserUpFile_Img_Samll_Height = 123;//用户中心头像
        public const int UserUpFile_Img_Samll_Width = 161;

        /// <summary>
        /// Sub-path appended to the disk base in the UpPhotoFolder_* helpers. It is private, so
        /// callers only ever see complete paths.
        /// </summary>
        static private string ImgServer_Up = ConfigurationManager.AppSettings["ImgServer_Up"];

        /// <summary>
        /// Trim runs during type initialization, so both WebImgPath and WebImgPathHttps must exist
        /// in appSettings. A missing key throws at that point and leaves the Config type unusable
        /// for the rest of the application domain.
        /// </summary>
        static public string WebImgPathHttp = ConfigurationManager.AppSettings["WebImgPath"].Trim();
        static public string WebImgPathHttps = ConfigurationManager.AppSettings["WebImgPathHttps"].Trim();
        /// <summary>
        /// 用到了该站点所有静态文件的地址，在QQtuan这块使用进行合作
        /// </summary>
        static public string WebImgPath
        {
            // Picks the cached HTTP or HTTPS static-file prefix on each access through IsHttps, so
            // it can only be used inside a request.
            get
            {
                //需要根据客户端发送请求来判断地址
                if (IsHttps())
                    return WebImgPathHttps;
                else
                    return WebImgPathHttp;
            }
        }

        /// <summary>
        /// Base URL for the get* image helpers. It makes the same choice as WebImgPath, but reads
        /// and trims the appSettings values on every access instead of using the cached fields.
        /// Several helpers append 'Category/', 'Suit/' or 'Others/' directly, so those URLs only
        /// get a separator if the configured value ends with '/'.
        /// </summary>
        static public string ImgServer_show
        {
            get
            {
                //需要根据客户端发送请求来判断地址
                if (IsHttps())
                    return ConfigurationManager.AppSettings["WebImgPathHttps"].Trim();
                else
                    return ConfigurationManager.AppSettings["WebImgPath"].Trim();
            }
        }

        /// <summary>
        /// Parsed again on every access. The setting is trimmed, lower-cased to match the
        /// lower-cased URL tested in IsHttps, and split on '|'.
        /// </summary>
        static public string[] HttpsList
        {
            get
            {
                string HttpsUrls = ConfigurationManager.AppSettings["HttpsList"].Trim().ToLower();
                return HttpsUrls.Split('|');
            }
        }

        /// <summary>
        /// 判断是否为Https网站
        /// </summary>
        /// <returns></returns>
        public static bool IsHttps()
        {
            bool flag = false;
            //站点名
            string url = HttpContext.Current.Request.Url.ToString().ToLower();
            string[] strarry = url.Split('/');
            // A URL with only one path segment splits into fewer than five pieces and returns
            // false without consulting the list. The scheme of the request is never looked at.
            if (strarry.Length > 4)
            {
                foreach (string temp in HttpsList)
                {
                    string tempFullvirtualPath = strarry[3] + "/" + strarry[4];
                    // Substring match: an entry counts if it appears anywhere in
                    // 'segment3/segment4'. An empty entry, such as one left by a trailing '|',
                    // matches every path because IndexOf("") is 0.
                    int index = tempFullvirtualPath.IndexOf(temp);
                    if (index >= 0)
                        return true;
                }
            }
            return flag;
        }
        #endregion

        #region 上传文件路径定义

        #region 列表窗口

        /// <summary>
        /// 得到产品分类的图片路径
        /// </summary>
        /// <param name="PCID">产品分类ID</param>
        /// <returns>返回相对路径</returns>
        static public string getCategoryPhotoFolder(int PCID)
        {
            // PCID 12 gives ImgServer_show + 'Category/12/'. No separator is inserted in front of
            // 'Category/'.
            return ImgServer_show + "Category/" + PCID.ToString() + "/";
        }

        /// <summary>
        /// 得到产品分类的图片本地路径
        /// </summary>
        /// <param name="PCID">产品分类ID</param>
        /// <returns>返回相对路径</returns>
        static public string UpPhotoFolder_Category(int PCID)
        {
            // MapPath('..') resolves the parent of the current request's folder and GetParent goes
            // one level higher. The base therefore depends on where the calling page lives;
            // ImgServer_Up is appended as plain text.
            return System.IO.Directory.GetParent(HttpContext.Current.Server.MapPath("..")) + ImgServer_Up + "/Category/" + PCID.ToString() + "/";
        }
        #endregion

        #region 今日特卖

        /// <summary>
        /// 得到今日特卖商品图片的线上路径(URL)
        /// </summary>
        /// <param name="AddTime">首次的添加时间</param>
        /// <returns>返回相对路径</returns>
        static public string getTodaySalesPhotoFolder(DateTime AddTime)
        {
            // Date parts are not zero-padded, so month 3 and day 7 give '/<year>/3/7/'. The layout
            // has to stay the same as in UpPhotoFolder_TodaySales so the URL points at the folder
            // uploads were written to.
            string toDayTime = @"/" + AddTime.Year.ToString() + @"/" + AddTime.Month.ToString() + @"/" + AddTime.Day.ToString() + @"/";
            string localPath = "TodaySales" + toDayTime;
            // Only the relative part goes through Replace, so the '//' in the scheme of
            // ImgServer_show is left alone. Replace makes one left-to-right pass, turning each
            // '//' into '/'.
            return ImgServer_show + localPath.Replace("//", "/");
        }

        /// <summary>
        /// 得到今日特卖商品图片的本地路径
        /// </summary>
        /// <param name="AddTime">首次的添加时间</param>
        /// <returns>返回相对路径</returns>
        static public string UpPhotoFolder_TodaySales(DateTime AddTime)
        {
            // Uses the same unpadded date segments as the URL side. No Replace is applied here, so
            // the doubled separators before and after the date stay in the returned string.
            string toDayTime = @"/" + AddTime.Year.ToString() + @"/" + AddTime.Month.ToString() + @"/" + AddTime.Day.ToString() + @"/";
            string localPath = System.IO.Directory.GetParent(HttpContext.Current.Server.MapPath("..")) + ImgServer_Up + "/TodaySales/" + toDayTime + "/";
            return localPath;
        }


        #endregion

        #region 搭配列表

        /// <summary>
        /// 得到搭配图片的相对路径
        /// </summary>
        /// <param name="SuitCode">产品搭配码</param>
        /// <returns>返回相对路径</returns>
        static public string getSuitPhotoFolder(string SuitCode)
        {
            //商品为：W1 2 11 302 11（共8位数）
            string InPath = "/" + SuitCode[0].ToString() + "/" + SuitCode[1].ToString() + "/" + SuitCode[2].ToString() + "/" + SuitCode;
            //并得到图片路径的绝对路径（针对2008.09.03号前的商品）
            string ToDay = "Suit/" + InPath + "/";
            // The first three characters of the suit code become nested folders, followed by the
            // whole code: a code starting 'W12' lands in 'Suit/W/1/2/<code>/'. The doubled slash
            // after 'Suit/' is collapsed here. Codes shorter than three characters throw
            // IndexOutOfRangeException while InPath is built.
            return ImgServer_show + ToDay.Replace("//", "/");
        }

        /// <summary>
        /// 得到搭配图片的本地路径
        /// </summary>
        /// <param name="SuitCode">产品搭配码</param>
        /// <returns>返回相对路径</returns>
        static public string UpPhotoFolder_Suit(string SuitCode)
        {
            //商品为：W1 2 11 302 11（共8位数）
            string InPath = "/" + SuitCode[0].ToString() + "/" + SuitCode[1].ToString() + "/" + SuitCode[2].ToString() + "/" + SuitCode;
            // Disk counterpart built from the same InPath. The literal '/Suit/' plus InPath's
            // leading '/' leaves a '//', which this side does not collapse.
            string path = System.IO.Directory.GetParent(HttpContext.Current.Server.MapPath("..")) + ImgServer_Up + "/Suit/" + InPath + "/";
            return path;
        }
        #endregion

        #region 详细信息
        /// <summary>
        /// 得到详细信息的小图图片相对路径
        /// </summary>
        /// <param name="ProductCode">产品代码</param>
        /// <returns>返回相对路径</returns>
        static public string getDetailPhotoFolder_Small(string ProductCode)
        {
            //DZ13070401(拖鞋)
            //W9140520001(商品)
            //商品选择上传中图之后会在根生成六张图片，所以还需要根据中图在其它路径的选择位置，来生成
            //并得到图片路径的绝对路径（针对2008.09.03号前的商品）
            string InPath = "/" + ProductCode[0].ToString() + "/" + ProductCode[1].ToString() + "/" + ProductCode[2].ToString() + "/" + ProductCode;
            // 'Product/' + '/W/9/1/W9140520001' + '/Small/' becomes
            // 'Product/W/9/1/W9140520001/Small/' after Replace.
            string ToDay = "Product/" + InPath + "/Small/";
            return ImgServer_show + ToDay.Replace("//", "/");
        }

        /// <summary>
        /// 得到详细信息细信息的多图图片本地路径
        /// </summary>
        /// <param name="ProductCode">产品代码</param>
        /// <returns>返回相对路径</returns>
        static public string UpPhotoFolder_More(string ProductCode)
        {
            //DZ13070401(拖鞋)
            //W9140520001(商品)
            //商品选择上传中图之后会在根生成六张图片，所以还需要根据中图在其它路径的选择位置，来生成
            string InPath = "/" + ProductCode[0].ToString() + "/" + ProductCode[1].ToString() + "/" + ProductCode[2].ToString() + "/" + ProductCode;
            // The disk helpers insert the ProductImg folder after '/Product/', while the matching
            // URL helpers go straight from 'Product/' to the code folders.
            string path = System.IO.Directory.GetParent(HttpContext.Current.Server.MapPath("..")) + ImgServer_Up + "/Product/" + getProductUploadFolder(1) + InPath + "/More/";
            return path;
        }

        /// <summary>
        /// URL counterpart of UpPhotoFolder_More. It is built like getDetailPhotoFolder_Small but
        /// ends in '/More/'.
        /// </summary>
        static public string getMorePhotoFolder(string ProductCode)
        {
            string InPath = "/" + ProductCode[0].ToString() + "/" + ProductCode[1].ToString() + "/" + ProductCode[2].ToString() + "/" + ProductCode;
            string ToDay = "Product/" + InPath + "/More/";
            return ImgServer_show + ToDay.Replace("//", "/");
        }
        /// <summary>
        /// 得到详细信息细信息的其他图片文件夹名称本地路径
        /// </summary>
        /// <param name="DT"></param>
        /// <returns></returns>
        static public string UpPhotoFolder_Other(DateTime DT)
        {
            // Date folders are unpadded and the '/Others/' literal already ends with a slash, so
            // month 3 and day 7 give '.../Others//<year>/3/7/'.
            string toDayTime = @"/" + DT.Year.ToString() + @"/" + DT.Month.ToString() + @"/" + DT.Day.ToString() + @"/";
            string path = System.IO.Directory.GetParent(HttpContext.Current.Server.MapPath("..")) + ImgServer_Up + @"/Others/" + toDayTime;
            return path;
        }
        /// <summary>
        /// 得到详细信息细信息的其他图片文件夹名称本地路径
        /// </summary>
        /// <param name="DT"></param>
        /// <returns></returns>
        static public string getOtherPhotoFolder(DateTime DT)
        {
            // Same unpadded segments on the URL side. The single '//' after 'Others/' is collapsed
            // by Replace.
            string toDayTime = @"/" + DT.Year.ToString() + @"/" + DT.Month.ToString() + @"/" + DT.Day.ToString() + @"/";
            string ToDay = "Others/" + toDayTime;
            return ImgServer_show + ToDay.Replace("//", "/");
        }

        /// <summary>
        /// 得到详细信息的小图图片本地路径
        /// </summary>
        /// <param name="ProductCode">产品代码</param>
        /// <returns>返回相对路径</returns>
        static public string UpPhotoFolder_DetailSmall(string ProductCode)
        {
            //DZ13070401(拖鞋)
            //W9140520001(商品)
            //商品选择上传中图之后会在根生成六张图片，所以还需要根据中图在其它路径的选择位置，来生成
            string InPath = "/" + ProductCode[0].ToString() + "/" + ProductCode[1].ToString() + "/" + ProductCode[2].ToString() + "/" + ProductCode;
            // Builds the same string as UpPhotoFolder_Small: disk base, ImgServer_Up, '/Product/',
            // ProductImg, code folders, '/Small/'.
            string path = System.IO.Directory.GetParent(HttpContext.Current.Server.MapPath("..")) + ImgServer_Up + "/Product/" + getProductUploadFolder(1) + InPath + "/Small/";
            return path;
        }

        /// <summary>
        /// 得到详细信息的中图图片相对路径
        /// </summary>
        /// <param name="ProductCode">产品代码</param>
        /// <returns>返回相对路径</returns>
        static public string getDetailPhotoFolder_Middle(string ProductCode)
        {
            //DZ13070401(拖鞋)
            //W9140520001(商品)
            //商品选择上传中图之后会在根生成六张图片，所以还需要根据中图在其它路径的选择位置，来生成
            //并得到图片路径的绝对路径（针对2008.09.03号前的商品）
            string InPath = ProductCode[0].ToString() + "/" + ProductCode[1].ToString() + "/" + ProductCode[2].ToString() + "/" + ProductCode;
            // Here InPath has no leading '/', so a slash is added only when ImgServer_show lacks a
            // trailing one. A base with or without its final '/' therefore yields the same
            // '.../Product/W/9/1/<code>/mid/'.
            string ToDay = "Product/" + InPath + "/mid/";
            if (!ImgServer_show.EndsWith("/"))
            {
                ToDay = "/" + ToDay;
            }
            return ImgServer_show + ToDay.Replace("//", "/");
        }

        /// <summary>
        /// 得到详细信息的中图图片文件夹本地路径
        /// </summary>
        /// <param name="ProductCode">产品代码</param>
        /// <returns>返回相对路径</returns>
        static public string UpPhotoFolder_DetailMiddle(string ProductCode)
        {
            //DZ13070401(拖鞋)
            //W9140520001(商品)
            //商品选择上传中图之后会在根生成六张图片，所以还需要根据中图在其它路径的选择位置，来生成
            string InPath = "/" + ProductCode[0].ToString() + "/" + ProductCode[1].ToString() + "/" + ProductCode[2].ToString() + "/" + ProductCode;
            // This side writes to lower-case 'mid', while UpPhotoFolder_Middle uses 'Mid'. Whether
            // they are the same folder depends on the file system's case rules.
            string path = System.IO.Directory.GetParent(HttpContext.Current.Server.MapPath("..")) + ImgServer_Up + "/Product/" + getProductUploadFolder(1) + InPath + "/mid/";
            return path;
        }

        /// <summary>
        /// 得到详细信息的大图图片文件夹相对路径
        /// </summary>
        /// <param name="ProductCode">产品代码</param>
        /// <returns>返回相对路径</returns>
        static public string getDetailPhotoFolder_Big(string ProductCode)
        {
            //DZ13070401(拖鞋)
            //W9140520001(商品)
            //商品选择上传中图之后会在根生成六张图片，所以还需要根据中图在其它路径的选择位置，来生成
            //并得到图片路径的绝对路径（针对2008.09.03号前的商品）
            string InPath = ProductCode[0].ToString() + "/" + ProductCode[1].ToString() + "/" + ProductCode[2].ToString() + "/" + ProductCode;
            // Same slash handling as getDetailPhotoFolder_Middle, ending in '/Big/'.
            string ToDay = "Product/" + InPath + "/Big/";
            if (!ImgServer_show.EndsWith("/"))
            {
                ToDay = "/" + ToDay;
            }
            return ImgServer_show + ToDay.Replace("//", "/");
        }

        /// <summary>
        /// 得到详细信息的大图图片文件夹本地路径
        /// </summary>
        /// <param name="ProductCode">产品代码</param>
        /// <returns>返回相对路径</returns>
        static public string UpPhotoFolder_DetailBig(string ProductCode)
        {
            //DZ13070401(拖鞋)
            //W9140520001(商品)
            //商品选择上传中图之后会在根生成六张图片，所以还需要根据中图在其它路径的选择位置，来生成
            string InPath = "/" + ProductCode[0].ToString() + "/" + ProductCode[1].ToString() + "/" + ProductCode[2].ToString() + "/" + ProductCode;
            // Gives the same string as UpPhotoFolder_Big: disk base, ImgServer_Up, '/Product/',
            // ProductImg, code folders, '/Big/'.
            string path = System.IO.Directory.GetParent(HttpContext.Current.Server.MapPath("..")) + ImgServer_Up + "/Product/" + getProductUploadFolder(1) + InPath + "/Big/";
            return path;
        }
        #endregion

        #region 一览窗口（检索出来的列表窗口信息）
        /// <summary>
        /// 得到一览窗口图片列表路径
        /// </summary>
        /// <param name="ProductID">商品代码</param>
        /// <returns>返回相对路径</returns>
        static public string getProductPhotoFolder_List(string ProductID)
        {
            //商品为：W1 2 11 302 11没有8位这种方式（共9位数）
            string InPath = ProductID[0].ToString() + "/" + ProductID[1].ToString() + "/" + ProductID[2].ToString() + "/" + ProductID;
            // List-image URL, with the same slash handling as getDetailPhotoFolder_Middle and the
            // folder named 'lists'.
            string ToDay = "Product/" + InPath + "/lists/";
            if (!ImgServer_show.EndsWith("/"))
            {
                ToDay = "/" + ToDay;
            }
            return ImgServer_show + ToDay.Replace("//", "/");
        }


        /// <summary>
        /// 得到一览窗口图片本地路径
        /// </summary>
        /// <param name="ProductID">商品代码</param>
        /// <returns>返回相对路径</returns>
        static public string UpPhotoFolder_List(string ProductID)
        {
            string InPath = ProductID[0].ToString() + "/" + ProductID[1].ToString() + "/" + ProductID[2].ToString() + "/" + ProductID;
            // InPath has no leading slash here, so an explicit '/' is inserted after the
            // ProductImg folder.
            string ToDay = System.IO.Directory.GetParent(HttpContext.Current.Server.MapPath("..")) + ImgServer_Up + "/Product/" + getProductUploadFolder(1) + "/" + InPath + "/lists/";
            return ToDay;
        }

        /// <summary>
        /// 得到一览窗口小图图片路径
        /// </summary>
        /// <param name="ProductID">商品代码</param>
        /// <returns>返回相对路径</returns>
        static public string getProductPhotoFolder_Small(string ProductID)
        {
            //商品为：W1 2 11 302 11（共8位数）
            //并得到图片路径的绝对路径（针对2008.09.03号前的商品）
            string InPath = ProductID[0].ToString() + "/" + ProductID[1].ToString() + "/" + ProductID[2].ToString() + "/" + ProductID;
            // When ImgServer_show ends with '/', this returns the same URL as
            // getDetailPhotoFolder_Small: one adds the slash conditionally, the other collapses it
            // with Replace.
            string ToDay = "Product/" + InPath + "/Small/";
            if (!ImgServer_show.EndsWith("/"))
            {
                ToDay = "/" + ToDay;
            }
            return ImgServer_show + ToDay.Replace("//", "/");
        }
        /// <summary>
        /// Selector i: 1 small, 2 list, 3 middle, 4 big; any other value returns an empty string.
        /// An empty Images picks the matching placeholder under WebImgPath + 'noPic/'. A null
        /// Images is not equal to "", so it yields the folder path alone. For 3 and 4 a '/' is
        /// added, because those folder helpers return no trailing slash.
        /// </summary>
        static public string GerProduct_Pics(string ProductID, string Images, int i)
        {
            //i 1 小图 ，2 一览，3 详细， 4 大图
            string s = "";
            if (i == 1) s = (Images != "" ? Config.getProductPhotoFolder_Small(ProductID) + Images : Config.WebImgPath + "noPic/s_NoPic.gif");
            if (i == 2) s = (Images != "" ? Config.getProductPhotoFolder_List(ProductID) + Images : Config.WebImgPath + "noPic/nonePic.gif");
            if (i == 3) s = (Images != "" ? Config.getProductPhotoFolder_Middle(ProductID) + "/" + Images : Config.WebImgPath + "noPic/m_NoPic.gif");
            if (i == 4) s = (Images != "" ? Config.getProductPhotoFolder_Big(ProductID) + "/" + Images : Config.WebImgPath + "noPic/l_NoPic.gif");
            return s;
        }

        /// <summary>
        /// 得到一览窗口小图图片本地路径
        /// </summary>
        /// <param name="ProductID">商品代码</param>
        /// <returns>返回相对路径</returns>
        static public string UpPhotoFolder_Small(string ProductID)
        {
            //商品为：W1 2 11 302 11（共8位数）
            string InPath = "/" + ProductID[0].ToString() + "/" + ProductID[1].ToString() + "/" + ProductID[2].ToString() + "/" + ProductID;
            // Builds the same string as UpPhotoFolder_DetailSmall.
            string ToDay = System.IO.Directory.GetParent(HttpContext.Current.Server.MapPath("..")) + ImgServer_Up + "/Product/" + getProductUploadFolder(1) + InPath + "/Small/";
            return ToDay;
        }

        /// <summary>
        /// 得到一览窗口中图图片路径
        /// </summary>
        /// <param name="ProductID">商品代码</param>
        /// <returns>返回相对路径</returns>
        static public string getProductPhotoFolder_Middle(string ProductID)
        {
            //商品为：W1 2 11 302 11（共8位数）
            //并得到图片路径的绝对路径（针对2008.09.03号前的商品）
            string InPath = ProductID[0].ToString() + "/" + ProductID[1].ToString() + "/" + ProductID[2].ToString() + "/" + ProductID;
            // The folder ends at 'Mid' with no trailing slash, which is why GerProduct_Pics adds
            // '/' before the file name.
            string ToDay = "Product/" + InPath + "/Mid";
            return ImgServer_show + ToDay.Replace("//", "/");
        }

        /// <summary>
        /// 得到一览窗口中图图片路径
        /// </summary>
        /// <param name="ProductID">商品代码</param>
        /// <returns>返回相对路径</returns>
        static public string UpPhotoFolder_Middle(string ProductID)
        {
            //商品为：W1 2 11 302 11（共8位数）
            string InPath = "/" + ProductID[0].ToString() + "/" + ProductID[1].ToString() + "/" + ProductID[2].ToString() + "/" + ProductID;
            // The disk folder uses capitalised 'Mid' and ends with a slash.
            string ToDay = System.IO.Directory.GetParent(HttpContext.Current.Server.MapPath("..")) + ImgServer_Up + "/Product/" + getProductUploadFolder(1) + InPath + "/Mid/";
            return ToDay;
        }

        /// <summary>
        /// 得到一览窗口大图图片路径
        /// </summary>
        /// <param name="ProductID">商品代码</param>
        /// <returns>返回相对路径</returns>
        static public string getProductPhotoFolder_Big(string ProductID)
        {
            //商品为：W1 2 11 302 11（共8位数）
            //并得到图片路径的绝对路径（针对2008.09.03号前的商品）
            string InPath = ProductID[0].ToString() + "/" + ProductID[1].ToString() + "/" + ProductID[2].ToString() + "/" + ProductID;
            // Like the middle-image URL, the result ends at 'Big' with no trailing slash.
            string ToDay = "Product/" + InPath + "/Big";
            return ImgServer_show + ToDay.Replace("//", "/");
        }

        /// <summary>
        /// 得到一览窗口大图图片路径
        /// </summary>
        /// <param name="ProductID">商品代码</param>
        /// <returns>返回相对路径</returns>
        static public string UpPhotoFolder_Big(string ProductID)
        {
            //商品为：W1 2 11 302 11（共8位数）
            string InPath = "/" + ProductID[0].ToString() + "/" + ProductID[1].ToString() + "/" + ProductID[2].ToString() + "/" + ProductID;
            string ToDay = System.IO.Directory.GetParent(HttpContext.Current.Server.MapPath("..")) + ImgServer_Up + "/Product/" + getProductUploadFolder(1) + InPath + "/Big/";
            return ToDay;
        }

        /// <summary>
        /// 得到一览窗口根目录图片路径
        /// </summary>
        /// <param name="ProductID">商品代码</param>
        /// <returns>返回相对路径</returns>
        static public string getProductPhotoFolder_Root(string ProductID)
        {
            //商品为：W1 2 11 302 11（共8位数）
            //并得到图片路径的绝对路径（针对2008.09.03号前的商品）
            string InPath = ProductID[0].ToString() + "/" + ProductID[1].ToString() + "/" + ProductID[2].ToString() + "/" + ProductID;
            // Root product folder URL without a trailing slash, e.g. ImgServer_show +
            // 'Product/W/9/1/W9140520001'.
            string ToDay = "Product/" + InPath;
            return ImgServer_show + ToDay.Replace("//", "/");
        }

        /// <summary>
        /// 得到一览窗口根目录图片路径
        /// </summary>
        /// <param name="ProductID">商品代码</param>
        /// <returns>返回相对路径</returns>
        static public string UpPhotoFolder_Root(string ProductID)
        {
            //商品为：W1 2 11 302 11（共8位数）
            string InPath = ProductID[0].ToString() + "/" + ProductID[1].ToString() + "/" + ProductID[2].ToString() + "/" + ProductID;
            // InPath lacks a leading '/', so one is inserted after the ProductImg folder; the
            // result has no trailing slash.
            string ToDay = System.IO.Directory.GetParent(HttpContext.Current.Server.MapPath("..")) + ImgServer_Up + "/Product/" + getProductUploadFolder(1) + "/" + InPath;
            return ToDay;
        }
        static public string Suit_Suggest_Photo_MapPath(string SuitCode, int i)
        {
            // i equal to 1 selects 'Suggest_Small'; every other value selects 'Suggest_Big'. The
            // relative part is collapsed with Replace before the disk base is prepended.
            string ToDay = ImgServer_Up + "/SelfSuit/" + SuitCode + "/" + (i == 1 ? "Suggest_Small" : "Suggest_Big");
            ToDay = System.IO.Directory.GetParent(HttpContext.Current.Server.MapPath("..")) + ToDay.Replace("//", "/");
            // The folder is created on first use, so this call has a file-system side effect and
            // needs write access. CreateDirectory also creates any missing parent folders.
            if (!System.IO.Directory.Exists(ToDay))
            {
                System.IO.Directory.CreateDirectory(ToDay);
            }
            return ToDay;
        }
        static public string Get_Suit_Sugges_Photo_MapPath(string SuitCode, int i)
        {
            // URL counterpart of Suit_Suggest_Photo_MapPath, with the same rule for i and a
            // trailing '/'. No folder is created.
            return ImgServer_show + "SelfSuit/" + SuitCode + "/" + (i == 1 ? "Suggest_Small/" : "Suggest_Big/");
        }


        static public string GetPromotionPhotoMapPath(string promotionID, string setName)
        {
            // The first two characters of the promotion id form one folder: id 'AB123' with set
            // 'S1' gives 'Promotion/AB/AB123/S1/'. Ids shorter than two characters throw
            // IndexOutOfRangeException.
            return ImgServer_show + "Promotion/" + promotionID[0].ToString() + promotionID[1].ToString() + "/" + promotionID + "/" + setName + "/";

        }

        static public string UpPromotionPhotoMapPath(string promotionID, string setName)
        {
            // Disk counterpart of GetPromotionPhotoMapPath. As in Suit_Suggest_Photo_MapPath, the
            // folder is created when it is missing.
            string toDay = ImgServer_Up + "/Promotion/" + promotionID[0].ToString() + promotionID[1].ToString() + "/" + promotionID + "/" + setName + "/";
            toDay = System.IO.Directory.GetParent(HttpContext.Current.Server.MapPath("..")) + toDay.Replace("//", "/");
            if (!System.IO.Directory.Exists(toDay))
            {
                System.IO.Directory.CreateDirectory(toDay);
            }
            return toDay;

        }

        static public string UpPromotionIconPhotoFolder(string promotionID)
        {
            //商品为：W1 2 11 302 11（共8位数）
            string InPath = "/" + promotionID[0].ToString() + promotionID[1].ToString() + "/" + promotionID;
            // Disk folder one level above the per-set folders. Because InPath starts with '/' and
            // no Replace is applied, the string contains 'Promotion//AB/AB123/'.
            string ToDay = System.IO.Directory.GetParent(HttpContext.Current.Server.MapPath("..")) + ImgServer_Up + "/Promotion/" + InPath + "/";
            return ToDay;
        }

        static public string GetPromotionIconPhotoFolder(string promotionID)
        {
            //商品为：W1 2 11 302 11（共8位数）
            string InPath = "/" + promotionID[0].ToString() + promotionID[1].ToString() + "/" + promotionID;
            // URL counterpart; the doubled slash from 'Promotion/' plus InPath is collapsed.
            string ToDay = "Promotion/" + InPath + "/";
            return ImgServer_show + ToDay.Replace("//", "/");
        }
        static public string UserUpFileFolder_Samll(DateTime dtime)
        {
            // The date folder plus 'Small', e.g. month 3 and day 7 give '<year>/03/07/Small'. The
            // string starts with the physical application path, then '..' and the ImagePath
            // setting. A missing ImagePath key makes ToString throw NullReferenceException.
            string ToDay = UserUpFileDateFolder(dtime) + "Small";
            ToDay = ".." + ConfigurationManager.AppSettings["ImagePath"].ToString() + "/myvancl/" + ToDay;
            ToDay = System.Web.HttpContext.Current.Request.PhysicalApplicationPath + ToDay;
            return ToDay;
        }
        static public string UserUpFileFolder_Root(DateTime dtime)
        {
            // Same base as UserUpFileFolder_Samll without the 'Small' suffix, so it ends with the
            // date folder's trailing '/'.
            string ToDay = UserUpFileDateFolder(dtime);
            ToDay = ".." + ConfigurationManager.AppSettings["ImagePath"].ToString() + "/myvancl/" + ToDay;
            ToDay = System.Web.HttpContext.Current.Request.PhysicalApplicationPath + ToDay;
            return ToDay;
        }
        static public string UserUpFileDateFolder(DateTime dtime)
        {
            // Custom numeric formats treat '/' as a literal. '0/' writes the year followed by a
            // slash, and '00/' zero-pads month and day, so month 3 and day 7 produce '03/07/'
            // after the year.
            return dtime.Year.ToString("0/") + dtime.Month.ToString("00/") + dtime.Day.ToString("00/");
        }
        /// <summary>
        /// 得到一览窗口图片列表路径（2008.09.03日功能）
        /// </summary>
        /// <param name="ProductID">商品代码</param>
        /// <returns>返回相对路径</returns>
        static public string getPhotoFolder_List(string ProductID)
        {
            //商品为：W1 2 11 302 11没有8位这种方式（共9位数）
            string InPath = ProductID[0].ToString() + "/" + ProductID[1].ToString() + "/" + ProductID[2].ToString() + "/" + ProductID;
            // The path is relative to the ProductImg folder and ends in 'Pair'; ImgServer_show is
            // not part of it.
            return getProductUploadFolder(1) + "/" + InPath + "/Pair";

        }

        /// <summary>
        /// 得到一览窗口图片列表路径（2008.09.03日功能）
        /// </summary>
        /// <returns>返回相对路径</returns>
        static public string getProductPhotoFolder_Small()
        {
            // Parameterless overload: one folder under ProductImg shared by all products, not a
            // per-product folder.
            return getProductUploadFolder(1) + "/Small";
        }

        /// <summary>
        /// 得到一览窗口商品中图图片路径(2008.09.03日功能)
        /// </summary>
        /// <returns>返回Small相对路径</returns>
        static public string getProductPhotoFolder_Middle()
        {
            return getProductUploadFolder(1) + "/Mid";
        }


        static public string getInnerPath(string ProductID)
        {
            // Shared code-to-folder mapping with no leading or trailing slash: 'W9140520001'
            // becomes 'W/9/1/W9140520001'. The code needs at least three characters.
            return ProductID[0].ToString() + "/" + ProductID[1].ToString() + "/" + ProductID[2].ToString() + "/" + ProductID;
        }

        /// <summary>
        /// 得到一览窗口商品中图图片完整路径
        /// </summary>
        /// <param name="ProductID">Code</param>
        /// <returns>返回Mid完整路径</returns>
        static public string GetMiddleImgPath(string ProductID)
        {
            string s = getProductUploadFolder(1) + getInnerPath(ProductID) + "/Mid";
            return "http://" + s.TrimStart('/');
        }

        static public string GetListImgPath(string ProductID)
        {
            string s = getInnerPath(ProductID);
            // Points at a single file named after the code, inside the lower-case 'product'
            // folder. ImgServer_show is followed by '/product/' as is, and this result is not
            // passed through Replace.
            return ImgServer_show + "/product/" + s.TrimStart('/') + "/" + ProductID + ".jpg";
        }


        /// <summary>
        /// 得到一览窗口商品大图图片列表路径（2008.09.03日功能）
        /// </summary>
        /// <returns>返回相对路径</returns>
        static public string getProductPhotoFolder_Big()
        {
            // This getter has a side effect: the 'Big' folder under ProductImg is mapped with
            // Server.MapPath and created if missing. ProductImg must therefore be a virtual path
            // that MapPath accepts.
            string ToDay = getProductUploadFolder(1) + "/Big";
            if (!System.IO.Directory.Exists(HttpContext.Current.Server.MapPath(ToDay)))
            {
                System.IO.Directory.CreateDirectory(HttpContext.Current.Server.MapPath(ToDay));
            }
            return ToDay;
        }
        #endregion



        /// <summary>
        /// 自选搭配路径
        /// </summary>
        /// <param name="SiutCode"></param>
        /// <returns></returns>
        static public string GetSelfSiutPhotoFolder(string SiutCode)
        {
            // Disk folder for a self-selected suit, with no trailing slash; no directory is
            // created here.
            string S = System.IO.Directory.GetParent(HttpContext.Current.Server.MapPath("..")) + ImgServer_Up + "/SelfSuit/" + SiutCode;
            return S;
        }

        static public string GetSelfSiutPhoto(string SiutCode)
        {
            // URL counterpart; 'SelfSuit/' is appended with no separator of its own.
            return ImgServer_show + "SelfSuit/" + SiutCode;
        }
        #endregion



        #region 公用底层方法
        #region 获得域名列表
        /// <summary>
        /// Lazily loaded list of host fragments that GetDomain tests. The first access reads the
        /// 'Domain' element and splits it on commas. If reading fails, the error is logged and a
        /// fixed two-entry list is used instead. If the element is missing, getXMLValue returns '',
        /// which splits into one empty entry; GetDomain then treats that entry as matching every
        /// host.
        /// </summary>
        static public string[] DomailList
        {
            get
            {
                if (_DomailList.Length == 0)
                {
                    try
                    {

                        // getXMLValue maps the path through Server.MapPath, so the first access
                        // has to happen during a request.
                        _DomailList = getXMLValue(SSlDomainPath, "Domain").Split(',');

                    }
                    catch (Exception ex)
                    {
                        ILog log = LogManager.GetLogger(typeof(Config));
                        log.Error(ex);
                        _DomailList = "selnotec,belvenix".Split(',');
                    }

                }
                return _DomailList;
            }
        }
        #endregion

        #region 得到网站的基本地址
        /// <summary>
        /// 得到网站的基本地址
        /// </summary>
        /// <returns></returns>
        static public string GetWebSite()
        {
            // Always uses plain http. The host comes from GetDomain, which may replace the request
            // host with a mapped one.
            return "http://" + GetDomain();

        }
        #endregion

        #region 得到域名
        static public string GetDomain()
        {
            string domain = HttpContext.Current.Request.Url.Host.ToString();

            // Entries are tested in list order, and domain is overwritten on every match. After
            // the first replacement, later entries are tested against the mapped host instead of
            // the request host. With entries 'abc' and 'def' and 'abc' mapped to a host containing
            // 'def', a request host containing 'abc' ends with def's mapping.
            foreach (string tempDomain in DomailList)//这里如果后面的定义在vancl的前面可能有问题
            {
                if (domain.IndexOf(tempDomain) > -1)
                {
                    // The first lookup for each entry reads the XML and caches the result in
                    // SSLDomainHT; later requests reuse it. A missing element returns '', and that
                    // empty host is cached too. On an exception the error is logged and a fixed
                    // host is used, but nothing is cached, so the XML is read again on the next
                    // call.
                    if (!SSLDomainHT.Contains(tempDomain))
                    {
                        try
                        {
                            domain = getXMLValue(SSlDomainPath, tempDomain);
                            SSLDomainHT.Add(tempDomain, domain);
                        }
                        catch (Exception ex)
                        {
                            ILog log = LogManager.GetLogger(typeof(Config));
                            log.Error(ex);
                            domain = "www.shop.example";
                        }

                    }
                    else
                    {
                        domain = SSLDomainHT[tempDomain].ToString();
                    }
                }
            }
            // When no entry matches, the request host is returned unchanged.
            return domain;
        }
        #endregion

        #region 为了与线上Www.Rules/Config.cs的同步
        /// <summary>
        /// 读取XML元素(参数：XML路径，XML节点）
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name">XML节点</param>
        /// <returns></returns>
        static public string getXMLValue(string path, string name)
        {
            // The whole file is loaded on every call; only the callers above keep results.
            XmlDocument doc = new XmlDocument();
            // With no resolver set, external DTDs and entities referenced by the file are not
            // fetched while it loads.
            doc.XmlResolver = null;
            // Needs HttpContext.Current for MapPath. A missing or malformed file throws, and
            // DomailList and GetDomain catch and log that.
            doc.Load(HttpContext.Current.Server.MapPath(path));
            XmlElement root = doc.DocumentElement;
            XmlNodeList nodeList = root.GetElementsByTagName(name);
            if (nodeList.Count > 0)
            {
                // Returns the text of the first element with that tag name anywhere under the
                // root. An element with no child node has a null FirstChild and throws
                // NullReferenceException. An element whose first child is another element gives
                // null, since element nodes have no Value.
                return nodeList.Item(0).FirstChild.Value;
            }
            else
            {
                return "";
            }
        }
        #endregion

        #region 数据库的连接写法

        static public string constring()
        {
            // The connection string comes from SqlConn; this method only passes it on.
            SqlConn Conn = new SqlConn();
            string s = Conn.getStringConnention();
            return s;
        }

        static public string Secondconstring()
        {
            // Read on every call; returns null if the key is absent.
            string s = ConfigurationManager.AppSettings["DBCONNSTR_SecondActivity"];
            return s;
        }

        #endregion


        #region 公用方法
        /// <summary>
        /// 根据int值返回是否
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        static public string getYesOrNo(int Value)
        {
            string S = "";
            // Only 1 maps to '是'; 0, negatives and every other value give '否'.
            if (Value == 1)
            {
                S = "是";
            }
            else
            {
                S = "否";
            }
            return S;
        }

        static public string Product_type(int Value)
        {
            string S = "";
            // Value 1 gives the off-shelf label; every other value, including 0, gives the
            // on-shelf label.
            if (Value == 1)
            {
                S = "下架";
            }
            else
            {
                S = "上架";
            }
            return S;
        }

        static public string fahuo(int Value)
        {
            //可能传入负数-2
            string S = "";
            // Only 1 counts as shipped, so -2 and every other value show as not shipped.
            if (Value == 1)
            {
                S = "已发货";
            }
            else
            {
                S = "未发货";
            }
            return S;
        }

        /// <summary>
        /// 根据int值返回企业客户
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        static public string UserType(int Value)
        {
            string S = "";
            // 1 gives the business-user label; every other value gives the personal-user label.
            if (Value == 1)
            {
                S = "企业用户";
            }
            else
            {
                S = "个人用户";
            }
            return S;
        }

        /// <summary>
        /// 根据bool值返回是否
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        static public string IsSuit(bool Value)
        {
            string S = "";
            if (Value)
            {
                S = "是";
            }
            else
            {
                S = "否";
            }
            return S;
        }

        /// <summary>
        /// 根据byte值返回是否
        /// </summary>
        /// <param name="Value">1表示是</param>
        /// <returns></returns>
        static public string NeedInvoice(byte Value)
        {
            string S = "";
            // Byte flag: only 1 is '是', and values 2 to 255 fall into '否' like 0.
            if (Value == 1)
            {
                S = "是";
            }
            else
            {
                S = "否";
            }
            return S;
        }

        /// <summary>
        /// Only an exact empty string is replaced with the placeholder image path. A null Value is
        /// not equal to "" and is returned as null.
        /// </summary>
        static public string IsNull(string Value)
        {
            string S = "";
            if (Value != "")
            {
                S = Value;
            }
            else
            {
                S = "/Images/nonePic.gif";
            }
            return S;
        }

        static public string getshifu(bool Value)
        {
            string S = "";
            if (Value)
            {
                S = "是";
            }
            else
            {
                S = "否";
            }
            return S;
        }

        /// <summary>
        /// 得到银行卡存入类型
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        static public string getBankIO(bool Value)
        {
            string S = "";
            // true is shown as a deposit, false as spending.
            if (Value)
            {
                S = "存入";
            }
            else
            {
                S = "消费";
            }
            return S;
        }

        /// <summary>
        /// 根据产品Code返回该产品的颜色序列
        /// </summary>
        /// <param name="ProductID"></param>
        /// <returns></returns>
        static public string getProductColor(string ProductID)
        {
            // Color images are grouped by the first six characters of the code: 'W9140520001'
            // gives 'W/9/1/W91405'. Codes shorter than six characters make Substring throw
            // ArgumentOutOfRangeException. The URL has '/Product/' right after ImgServer_show and
            // no trailing slash.
            string S = ProductID[0].ToString() + "/" + ProductID[1].ToString() + "/" + ProductID[2].ToString() + "/" + ProductID.Substring(0, 6);
            return ImgServer_show + "/Product/" + S;
        }

        /// <summary>
        /// 上传商品颜色图片(Mapped)
        /// </summary>
        /// <param name="ProductCode"></param>
        /// <returns></returns>
        static public string UpPhotoFolder_Color(string ProductCode)
        {
            // Same six-character grouping as getProductColor, but with a trailing '/'. Unlike the
            // product image folders, this disk path has no ProductImg segment.
            string ColorPath = ProductCode[0].ToString() + "/" + ProductCode[1].ToString() + "/" + ProductCode[2].ToString() + "/" + ProductCode.Substring(0, 6).ToString() + "/";
            return System.IO.Directory.GetParent(System.Web.HttpContext.Current.Server.MapPath("..")) + ImgServer_Up + "/Product/" + ColorPath;
        }
        /// <summary>
        /// 取商品颜色图片(Url)
        /// </summary>
        /// <param name="ProductCode"></param>
        /// <returns></returns>
        static public string getProductPhotoFolder_Color(string ProductCode)
        {
            string ColorPath = ProductCode[0].ToString() + "/" + ProductCode[1].ToString() + "/" + ProductCode[2].ToString() + "/" + ProductCode.Substring(0, 6).ToString() + "/";
            // URL counterpart of UpPhotoFolder_Color; it equals getProductColor's result plus a
            // trailing '/'.
            return ImgServer_show + "/Product/" + ColorPath;
        }
        static public string UploadWashing_Photo()
        {
            // One washing-image folder on disk shared by all products, with no trailing slash.
            return System.IO.Directory.GetParent(System.Web.HttpContext.Current.Server.MapPath("..")) + ImgServer_Up + "/Product/Washing";
        }
        static public string GetWashing_Photo()
        {
            return ImgServer_show + "Product/Washing";
        }

        /// <summary>
        ///  得到UR路径
        /// </summary>
        static public string getProductUrl(string ProductID)
        {
            // The single-argument form passes an empty name, so the page name is the fixed
            // 'pinyin.html'.
            return getProductUrl(ProductID, "");
        }
        static public string getProductUrl_Back(string productID)
        {
            // Builds the normal product URL, then swaps its scheme and host for the IndexPage
            // setting through changeDomainName.
            string url = getProductUrl(productID);
            string indexPageUrl = ConfigurationManager.AppSettings["IndexPage"].ToString();
            return changeDomainName(url, indexPageUrl);
        }

        /// <summary>
        /// 将Url中的域名更改
        /// </summary>
        /// <param name="url"></param>
        /// <param name="newDomainWithHttp">带http://的域名</param>
        /// <returns></returns>
        static string changeDomainName(string url, string newDomainWithHttp)
        {
            // Backslashes become slashes and trailing slashes are removed. The captured remainder
            // starts with '/', so the join leaves exactly one separator.
            newDomainWithHttp = newDomainWithHttp.Replace("\\", "/");
            if (newDomainWithHttp.EndsWith("/"))
                newDomainWithHttp = newDomainWithHttp.TrimEnd('/');
            return System.Text.RegularExpressions.Regex.Replace(url, @"^(http://)?[^/\\]*(.*)$", newDomainWithHttp + "$2");
        }
        static public string getSelfSuitUrl_Back(string SuitID)
        {
            // Puts the IndexPage host onto the self-suit URL, the same way getProductUrl_Back does
            // for products.
            string url = getSelfSuitUrl(SuitID);
            string indexPageUrl = ConfigurationManager.AppSettings["IndexPage"].ToString();
            return changeDomainName(url, indexPageUrl);
        }
        /// <summary>
        /// 得到UR路径
        /// </summary>
        static public string getProductUrl(string ProductID, string ProductName)
        {
            // Page file name: 'pinyin.html' when no name is given, otherwise the URL-encoded
            // result of PinYin.Convert for the name plus '.html'.
            string name = "pinyin.html";
            if (ProductName != "")
            {
                name = System.Web.HttpContext.Current.Server.UrlEncode(PinYin.Convert(ProductName)) + ".html";
            }

            string url = ConfigurationManager.AppSettings["IndexPage"].ToString();
            if (!url.EndsWith("/"))
                url = url + "/";
            // The result is GetWebSite() + '/product_' + id + '/' + file name; id 123 with no name
            // ends in '/product_123/pinyin.html'.
            url = GetWebSite() + "/product_" + ProductID + "/" + name;
            return url;
        }

        static public string getProductUrl(string styleId, string productCode, string styleName, bool isPoint)
        {
            // An empty or null styleId becomes 0, since Convert.ToInt32 maps a null string to 0.
            // Non-numeric text throws FormatException.
            int _styleId = 0;
            if (styleId != "")
            {
                _styleId = Convert.ToInt32(styleId);
            }
            // The path from w_Product.GetStyleDetailUrl is appended to GetWebSite() with no
            // separator added.
            return GetWebSite() + w_Product.GetStyleDetailUrl(_styleId, productCode, styleName, isPoint);
        }

        /// <summary>
        /// 得到自选搭配颜色链接地址
        /// </summary>
        /// <param name="ProductID"></param>
        /// <param name="SuitCode"></param>
        /// <returns></returns>
        static public string getSelfSuitColorUrl(string ProductID, string SuitCode)
        {
            // Both values are concatenated into the query string as given, without URL encoding.
            string url = "/Products/Self_Suit_Select.aspx?ProductID=" + ProductID + "&SuitCode=" + SuitCode;
            return url;
        }

        static public string getSuitUrl(string SuitID)
        {
            string url = ConfigurationManager.AppSettings["IndexPage"].ToString();
            if (!url.EndsWith("/"))
                url = url + "/";

            // SuitID 12 gives IndexPage, a '/' if it had none, then 'suit_12/pinyin.html'.
            string path = url + "suit_" + SuitID + "/pinyin.html";
            return path;
        }
        static public string getSelfSuitUrl(string SuitID)
        {
            string url = ConfigurationManager.AppSettings["IndexPage"].ToString();
            if (!url.EndsWith("/"))
                url = url + "/";

            // One flat file per id under 'SelfSuitInfo/'; id 7 ends in 'SelfSuitInfo/7.html'.
            string path = url + "SelfSuitInfo/" + SuitID + ".html";
            return path;
        }

        /// <summary>
        /// 文件上传分类文件夹
        /// </summary>
        /// <param name="FileType"></param>
        /// <returns></returns>
        static public string getProductUploadFolder(int FileType)
        {
            string FolderName = "";
            // 1 matches UpFileType_Photo and 2 matches UpFileType_Video. Any other type yields an
            // empty string, which the path helpers splice in as nothing.
            if (FileType == 1)
            {
                FolderName = ProductImg;
            }
            else if (FileType == 2)
            {
                FolderName = ProductVideo;
            }

            return FolderName;
        }

        /// <summary>
        /// 得到图片物理目录
        /// </summary>
        /// <returns></returns>
        static public string[] getProductPhotoFolders()
        {
            //DZ13070401(拖鞋)
            //W9140520001(商品)
            string[] arr = { getProductPhotoFolder_Big(), getProductPhotoFolder_Middle(), getProductPhotoFolder_Small() };
            // The order is Big, Mid, Small. Building the array calls getProductPhotoFolder_Big,
            // which creates the Big folder if it does not exist.
            return arr;
        }

        /// <summary>
        /// 得到文件的格式化后的字符串，将字符串用逗号进行分割。
        /// </summary>
        /// <param name="Price"></param>
        /// <returns>返回结果为 ￥191，220.00</returns>
        static public string getPriceFormat(double Price)
        {
            string str = "";
            // A new zh-CN culture is built on each call, so the thread and global cultures are
            // left untouched. With an empty currency symbol and positive pattern 0, 'c' prints
            // just the grouped number: 191220 becomes '191,220.00' and 0.5 becomes '0.50'.
            // Negative amounts follow the culture's negative currency pattern, which this method
            // does not change.
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("zh-CN");
            ci.NumberFormat.CurrencyDecimalDigits = 2;      //设置货币小数位数为2
            ci.NumberFormat.CurrencyDecimalSeparator = ".";  //设置货币小数分隔符为.
            ci.NumberFormat.CurrencyGroupSeparator = ",";    //设置货币分组分隔符为,
            ci.NumberFormat.CurrencyPositivePattern = 0;    //设置服务货币的模式为0；即添加￥到字符串中。
            ci.NumberFormat.CurrencySymbol = "";     //设置货币符号为”“
            str = Price.ToString("c", ci);

            return str;
        }

        /// <summary>
        /// 得到文件的格式化后的字符串，将字符串用逗号进行分割。
        /// </summary>
        /// <param name="Price"></param>
        /// <returns>返回结果为 ￥191220.00</returns>
        static public string GetPriceFormatNew(double Price)
        {
            string str = "";
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("zh-CN");
            ci.NumberFormat.CurrencyDecimalDigits = 2;      //设置货币小数位数为2
            ci.NumberFormat.CurrencyDecimalSeparator = ".";  //设置货币小数分隔符为.
            // An empty group separator drops the thousands commas, so 191220 becomes '191220.00'.
            ci.NumberFormat.CurrencyGroupSeparator = "";    //设置货币分组分隔符为,
            ci.NumberFormat.CurrencyPositivePattern = 0;    //设置服务货币的模式为0；即添加￥到字符串中。
            ci.NumberFormat.CurrencySymbol = "";     //设置货币符号为”“
            str = Price.ToString("c", ci);

            return str;
        }

        /// <summary>
        /// 将价格取整数
        /// </summary>
        /// <param name="value">value 是 double 类型。</param>
        /// <returns>返回整形价格</returns>
        static public int getIntPrice(double value)
        {
            // Convert.ToInt32 rounds to the nearest integer with ties to even, and the check adds
            // 1 whenever that rounded down, so the result is the ceiling. 3.2 becomes 3 and then
            // 4; 2.5 becomes 2 and then 3; 3.5 becomes 4 and stays. Values outside the int range
            // throw OverflowException.
            int x = Convert.ToInt32(value);
            if (x < value)
            {
                x = x + 1;
            }
            return x;
        }

        /// <summary>
        /// 得到文件的格式化后的字符串，将字符串用逗号进行分割。
        /// </summary>
        /// <param name="Price"></param>
        /// <returns>返回结果为 191,220.00</returns>
        static public string getMoneyFormat(double Price)
        {
            string str = "";
            // Zero, negative and NaN amounts skip formatting and return '0.00'. Positive ones are
            // formatted as in getPriceFormat, e.g. 191220 gives '191,220.00'.
            if (Price > 0)
            {
                System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("zh-CN");
                ci.NumberFormat.CurrencyDecimalDigits = 2;      //设置货币小数位数为2
                ci.NumberFormat.CurrencyDecimalSeparator = ".";  //设置货币小数分隔符为.
                ci.NumberFormat.CurrencyGroupSeparator = ",";    //设置货币分组分隔符为,
                ci.NumberFormat.CurrencyPositivePattern = 0;    //设置服务货币的模式为0；即添加￥到字符串中。
                ci.NumberFormat.CurrencySymbol = "";     //设置货币符号为”“
                str = Price.ToString("c", ci);
            }
            else
            {
                str = "0.00";
            }
            return str;
        }
        /// <summary>
        /// 得到文件的格式化后的字符串，将string字符串格式化为01991200.00形式
        /// </summary>
        /// <param name="Price"></param>
        /// <returns>返回结果为 191,220.00</returns>
        static public string getPriceFormat_2(double Price)
        {
            string str = "";
            if (Price > 0)
            {
                System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("zh-CN");
                ci.NumberFormat.CurrencyDecimalDigits = 2;      //设置货币小数位数为2
                ci.NumberFormat.CurrencyDecimalSeparator = ".";  //设置货币小数分隔符为.
                ci.NumberFormat.CurrencyPositivePattern = 0;    //设置服务货币的模式为0；即添加￥到字符串中。
                ci.NumberFormat.CurrencySymbol = "";     //设置货币符号为”“
                // The group separator stays at the culture default, then both ASCII and full-width
                // commas are stripped, so 191220 gives '191220.00'. Non-positive amounts give
                // '0.00'.
                str = Price.ToString("c", ci).Replace(",", "").Replace("，", "");
            }
            else
            {
                str = "0.00";
            }
            return str;
        }

        /// <summary>
        /// MD5密码加密
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        static public string MD5StringEncrypt(string data)
        {
            // On .NET Framework, Encoding.Default is the machine's ANSI code page, so non-ASCII
            // input can produce different bytes, and so a different hash, on servers with
            // different code pages.
            byte[] buffer = System.Text.Encoding.Default.GetBytes(data);
            buffer = Selnotec.PMethod.SafeEncrypt.MD5.MD5Encrypt(buffer);
            // BitConverter writes the bytes as 'AB-CD-...'. Removing the dashes and upper-casing
            // leaves a continuous uppercase hex string with two digits per byte.
            data = BitConverter.ToString(buffer);
            data = data.Replace("-", "").ToUpper();
            return data;
        }

        /// <summary>
        /// 重新命名的图片先按颜色进行归类，然后根据颜色代号的顺序进行归类。
        /// </summary>
        /// <param name="ProductID"></param>
        /// <returns></returns>
        static public string Pic_check(string ProductID)
        {
            string S = "";
            // The class is decided by the second character of the code; a code shorter than two
            // characters throws ArgumentOutOfRangeException here. Each check tests for a different
            // character, so at most one of them sets S. '0' and non-digits return ''.
            if (ProductID.Substring(1, 1) == "5" || ProductID.Substring(1, 1) == "4") //type为5用户自定义(女式内衣,衬衫,毛衣)
            {
                S = "5";
            }

            if (ProductID.Substring(1, 1) == "2")  //type 为2用id检查，服装
            {
                S = "2";
            }

            if (ProductID.Substring(1, 1) == "6")
            {
                S = "6";
            }

            if (ProductID.Substring(1, 1) == "3") //袜子-3
            {
                S = "3";
            }

            if (ProductID.Substring(1, 1) == "7")
            {
                S = "7";
            }

            if (ProductID.Substring(1, 1) == "8")
            {
                S = "8";
            }

            if (ProductID.Substring(1, 1) == "9")
            {
                S = "9";
            }

            // For '1', the third character picks '1.1' or '1.2', e.g. 'W11...' gives '1.1'. The
            // try/catch turns a missing third character into an empty result, and any other third
            // character also leaves ''.
            if (ProductID.Substring(1, 1) == "1")
            {
                try
                {
                    if (ProductID.Substring(2, 1) == "1") //男鞋.1.1
                    {
                        S = "1.1";
                    }

                    else if (ProductID.Substring(2, 1) == "2") //女鞋,1.2
                    {
                        S = "1.2";
                    }
                }
                catch
                {
                }
            }

            return S;
        }

        /// <summary>
        /// 支付方式是否存在
        /// </summary>
        /// <param name="PayMentID"></param>
        /// <returns></returns>
        static public bool PayMentcheck(string PayMentID)
        {
            //判断支付方式是否存在
            bool S = false;
            // Only presence is checked: selecting the constant 0 reads no columns, and the nolock
            // hint reads without taking shared locks.
            SqlCommand comm = new SqlCommand(@"select 0 from w_Online_Payment(nolock) where PaymentTypeID=@PaymentTypeID");
            // The value is sent as a parameter declared nvarchar(5). ADO.NET truncates longer
            // strings to five characters before sending, so 'ABCDEFG' is checked as 'ABCDE'.
            comm.Parameters.Add("@PaymentTypeID", SqlDbType.NVarChar, 5).Value = PayMentID;
            DataTable dt = new SqlConn().sqlExecute(comm);
            // A null table from sqlExecute and an empty result both count as not found.
            if (dt != null && dt.Rows.Count > 0)
            {
                S = true;
            }
            return S;
        }

        /// <summary>
        /// 编码转换：GB2312转到UTF-8
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        static public string TotUT8Str(string s)
        {
            string ReturnStr = string.Empty;
            if (!string.IsNullOrEmpty(s))
            {
                // The text is encoded to GB2312 bytes, converted to UTF-8 bytes and decoded again.
                // Characters GB2312 can represent come back unchanged; the rest become '?' under
                // the default replacement fallback. Null or empty input returns an empty string,
                // not null.
                byte[] bSource = System.Text.Encoding.GetEncoding("gb2312").GetBytes(s);
                byte[] bDes = System.Text.Encoding.Convert(System.Text.Encoding.GetEncoding("gb2312"), System.Text.Encoding.UTF8, bSource);
                ReturnStr = System.Text.Encoding.UTF8.GetString(bDes);
            }
            return ReturnStr;

        }
        /// <summary>
        /// 对手机邮箱等密保丢弃或者用星号隐藏(例如：str=user@mail.example ,返回值为user@***,,str=12345678901 ,返回值为:1234***;)
        /// 遇到Null值时返回原值
        /// </summary>
        /// <param name="str">类似于手机，邮箱等</param>
        /// <returns>返回专项字符串</returns>
        static public string HideImportantStr(string str)
        {
            // The '@' rule applies only when '@' comes after the first character. '@abc' has index
            // 0 and falls through to the length rule.
            if ((!string.IsNullOrEmpty(str)) && (str.IndexOf('@') > 0))
            {
                // Keeps everything up to and including '@', so 'user@host' gives 'user@***'.
                str = str.Substring(0, str.IndexOf('@') + 1) + "***";
            }
            else if ((!string.IsNullOrEmpty(str)) && (str.Length > 4))
            {
                // Non-mail values longer than four characters keep their first four, so
                // '12345678901' gives '1234***'. Values of four characters or fewer, empty strings
                // and null are returned unchanged.
                str = str.Substring(0, 4) + "***";
            }
            return str;
        }
        #endregion
        #endregion
    }
}
