/*
 * Runs the partner integrations end to end against the database and a local HTTP recorder. It
 * covers signed entry parameters from partner sites and binding a partner account to a shop
 * member. It also covers partner login cookies, the discount and URL-encoding helpers, points
 * exchanged for partner cards, and activity cash cards sent by SMS. A test passes through several
 * simulated requests, and Next carries cookies from each response into the following request the
 * way a browser would. Queued messages, mail and SMS are found by polling the services' listings,
 * since some sends are asynchronous. HTTPS calls are checked by having the recorder present a
 * certificate generated during the test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using Selnotec.login.Rules.Users;
using Selnotec.PMethod.Sql;
using Selnotec.www.DatasInfo.Proc.Parameter;
using Selnotec.www.Rules.Cooperate;
using Selnotec.www.Rules.SelnotecXml.AsyncMsg;
using Selnotec.www.Rules.SelnotecXml.CommonMail;
using Selnotec.www.Rules.SelnotecXml.Sp.Msg;
using Xunit;
using CoUser = Selnotec.www.Rules.Cooperate.User;
using UserRow = Selnotec.www.DatasInfo.DataLayer.DataClasses.Users;

namespace Selnotec.www.Rules.Tests
{
    /// <summary>Partners: co-login and binding (Tenpay, QQ cashback, Ping An), partner sign-up, partner sources, points exchange, SMS cash cards.</summary>
    public class CooperateTests
    {
        /// <summary>
        /// Base address of the simulated requests; the tests append only a path to it.
        /// </summary>
        private const string Site = "http://www.shop.example/";
        /// <summary>
        /// Local HTTP recorder. It is told what to answer for a URL through /answer and takes a TLS
        /// certificate through /certificate. Through /requests it lists the outbound requests it
        /// received.
        /// </summary>
        private const string Recorder = "http://127.0.0.1:18081";

        private static void Exec(string sql, params object[] values)
        {
            DatabaseTests.Exec("DBCONNSTR", sql, values);
        }

        private static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        /// <summary>The browser's next request: it sends the cookies it holds after the last response.</summary>
        private static HttpContext Next()
        {
            HttpContext last = HttpContext.Current;
            // Cookies already sent on the last request are carried over first, so that response
            // cookies can then replace them by name.
            var jar = new Dictionary<string, HttpCookie>();
            foreach (string name in last.Request.Cookies.AllKeys)
                jar[name] = last.Request.Cookies[name];
            foreach (string name in last.Response.Cookies.AllKeys)
            {
                HttpCookie cookie = last.Response.Cookies[name];
                // A response cookie whose expiry is past removes its name from the jar. An expiry
                // of DateTime.MinValue marks a session cookie, which is kept.
                if (cookie.Expires != DateTime.MinValue && cookie.Expires < DateTime.Now)
                    jar.Remove(name);
                else
                    jar[name] = cookie;
            }
            return Web.Request(Site + "index.aspx", jar.Values.ToArray());
        }

        /// <summary>Registers a new member with the given password.</summary>
        private static UserRow NewMember(string password)
        {
            // Registration runs under a request for the sign-up page.
            Web.Request(Site + "user/reg.aspx");
            UserRow user = new UserRow { UserName = Unique("m") + "@mail.example", UserPwd = password };
            Assert.True(Users.Users.Reg(user));
            return user;
        }

        /// <summary>A stand-in's listing (GET url), once it contains expected (some calls are asynchronous).</summary>
        private static string Listing(string url, string expected)
        {
            string listing = "";
            // Polls up to 50 times, 100 ms apart, which is about five seconds. Whitespace between
            // tags is collapsed so that an expected fragment can be matched as one string.
            for (int i = 0; i < 50 && !listing.Contains(expected); i++, Thread.Sleep(100))
                listing = Regex.Replace(new WebClient { Encoding = Encoding.UTF8 }.DownloadString(url), @">\s+<", "><");
            return listing;
        }

        /// <summary>The password queued with the member's sign-up message (USER_REG, "userID|password") on the Msg stand-in.</summary>
        private static string QueuedPassword(int userID)
        {
            string queued = Listing(new Msg().Url + "/ListMsg", "<MsgParams>" + userID + "|");
            // Captures the text after "userID|" up to the closing tag, which is the password part
            // of the message parameters.
            return Regex.Match(queued, "<MsgParams>" + userID + @"\|([^<]+)</MsgParams>").Groups[1].Value;
        }

        /// <summary>Runs action while the outbound recorder ends HTTPS tunnels with a certificate made here, which only this action trusts.</summary>
        private static void OverHttps(string host, Action action)
        {
            string dir = Path.Combine(Path.GetTempPath(), "partner-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            RemoteCertificateValidationCallback previous = ServicePointManager.ServerCertificateValidationCallback;
            try
            {
                // Creates a self-signed certificate for the host, valid for one day and with an
                // unencrypted key. Standard error is read to the end before WaitForExit, so the
                // process cannot stall on a full pipe.
                using (Process openssl = Process.Start(new ProcessStartInfo("openssl", "req -x509 -newkey rsa:2048 -nodes -keyout key.pem -out cert.pem -subj /CN=" + host + " -days 1") { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardError = true }))
                {
                    openssl.StandardError.ReadToEnd();
                    openssl.WaitForExit();
                    Assert.Equal(0, openssl.ExitCode);
                }
                string certPath = Path.Combine(dir, "cert.pem");
                // The certificate and key are uploaded together as one PEM text.
                new WebClient().UploadString(Recorder + "/certificate", System.IO.File.ReadAllText(certPath) + System.IO.File.ReadAllText(Path.Combine(dir, "key.pem")));
                string trusted = new X509Certificate2(certPath).GetCertHashString();
                // Only a certificate with exactly this thumbprint is accepted. The finally block
                // restores the previous callback and deletes the temporary folder even when the
                // action fails.
                ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, errors) => cert != null && cert.GetCertHashString() == trusted;
                action();
            }
            finally
            {
                ServicePointManager.ServerCertificateValidationCallback = previous;
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void QqCashbackVisitorIsVerifiedThenBoundToAMemberMadeOnTheFirstVisit()
        {
            string acct = Unique("qq"), email = acct + "@mail.example";
            HttpContext first = Web.Request(Site + "cooperate/qqfanli.aspx");
            var h = new Hashtable { { "acct", acct }, { "clubinfo", "3" }, { "ts", "1700000000" }, { "url", "http://fanli.example/" }, { "nickname", "小明" } };
            // Values in key order, the nickname left out, MD5'd with key 1 and again with key 2.
            string sign = Md5Util.GetQqFanliMd5(acct + "31700000000http://fanli.example/", "utf-8", QqFanliUtil.QQFANLI_KEY_1, QqFanliUtil.QQFANLI_KEY_2);
            Assert.True(QqFanliUtil.IsQqFanliSign(h, sign, first.Request));
            // Changing any signed value, the level here, makes the same signature fail.
            h["clubinfo"] = "9";
            Assert.False(QqFanliUtil.IsQqFanliSign(h, sign, first.Request));
            h["clubinfo"] = "3";
            // The parameters go into response cookies, and Next sends them back, so the level and
            // nickname can be read on the following request.
            QqFanliUtil.AddQqFanliParaToCookie(h);
            Next();
            Assert.Equal(3, QqFanliUtil.GetQqLevel());
            Assert.Equal("小明", QqFanliUtil.GetQqFanliNickName());

            // First visit: the account is kept unbound and the visitor is sent to give an e-mail.
            Assert.Equal("/Login/addinfo.aspx?/index.aspx", CooperateUtil.GetRequestUrl(acct, "/index.aspx", QqFanliUtil.QQFANLI_COOPERATETYPE, 3));
            Assert.False(QqFanliUtil.IsQqFanliUser());
            // InsertUser returns an empty string on success. It creates the member, records the
            // account under CooperateType 2 and queues a sign-up message that carries a
            // ten-character random password.
            Assert.Equal("", CoUser.InsertUser(email));
            int userID = (int)DatabaseTests.Scalar("select UserID from Users where UserName = @p0", email);
            Assert.Equal(userID, (int)DatabaseTests.Scalar("select UserID from w_Cooperate_User_Mark where MarkId = @p0 and CooperateType = 2", acct));
            // The random password goes out with the member's id, and it opens the account.
            string password = QueuedPassword(userID);
            Assert.Equal(10, password.Length);
            Assert.Single(Users.Login.Select(email, password).Rows);

            Next();
            // The visitor counts as bound only from the next request on, once the cookies written
            // by InsertUser come back.
            Assert.True(QqFanliUtil.IsQqFanliUser());
            Assert.Equal("QQ会员：小明(" + email + ")", CoUser.ShowUser());
            Assert.Equal("尊敬的QQ会员：小明", CoUser.ShowUserCenterTitle());
            // A second InsertUser for the same e-mail returns the already-registered message and
            // creates no second member.
            Assert.Equal("您已经在本站注册过了!", CoUser.InsertUser(email));
            // The next visit logs the bound member in and goes on.
            Assert.Equal("/index.aspx", CooperateUtil.GetRequestUrl(acct, "/index.aspx", QqFanliUtil.QQFANLI_COOPERATETYPE));
            // The login shows up in the UserID subkey of the UserLogin response cookie.
            Assert.Equal(userID.ToString(), HttpContext.Current.Response.Cookies["UserLogin"]["UserID"]);

            // A level changed by hand no longer matches its signature.
            Web.Request(Site, new HttpCookie(CooperateUtil.ID, acct), new HttpCookie(QqFanliUtil.QQFANLI_QQLEVE, "5"), HttpContext.Current.Request.Cookies[QqFanliUtil.QQFANLI_QQLEVE_M]);
            // GetQqLevel reports the failed check as -1.
            Assert.Equal(-1, QqFanliUtil.GetQqLevel());
            // The QQ level becomes the member's level for a year and never goes down.
            CoUser.ChangeLevel(userID, 2);
            CoUser.ChangeLevel(userID, 1);
            Assert.Equal(2, (int)Selnotec.www.DatasInfo.Proc.Insert.GetVIP(userID).Rows[0]["LevelID"]);

            CoUser.SendEmail(email, "pw123");
            // The mail is written to the SMTP pickup folder from configuration. The test reads the
            // .eml addressed to the member and base64-decodes the body, which starts after the
            // blank line that follows the transfer-encoding header.
            string folder = ((System.Net.Configuration.SmtpSection)System.Configuration.ConfigurationManager.GetSection("system.net/mailSettings/smtp")).SpecifiedPickupDirectory.PickupDirectoryLocation;
            string mail = Directory.GetFiles(folder, "*.eml").Select(f => System.IO.File.ReadAllText(f)).Single(t => t.Contains("To: " + email));
            string body = Encoding.UTF8.GetString(Convert.FromBase64String(mail.Substring(mail.IndexOf("\r\n\r\n", mail.IndexOf("Content-Transfer-Encoding: base64")) + 4).Trim()));
            Assert.Contains("您的账号 " + email + " 已开通，登录密码是：pw123", body);
        }

        [Fact]
        public void TenpayParametersAreSignedAndTheBuyersAddressIsFetchedOverHttpsForTheNewMember()
        {
            string id = Unique("tp"), email = id + "@mail.example";
            HttpContext first = Web.Request(Site + "cooperate/tenpay.aspx");
            // The signature check below runs against this request with its content encoding set to
            // GB2312.
            first.Request.ContentEncoding = Encoding.GetEncoding("GB2312");
            var h = new Hashtable { { "sign_type", "md5" }, { "sign_encrypt_keyid", "0" }, { "id", id }, { "input_charset", "GBK" }, { "request_token", "t" + id }, { "chnid", "1001" }, { "chtype", "0" }, { "service", "qryrecvaddrinfo" } };
            // GetTenpayParaUrl sorts the parameters by key into a query string and appends sign
            // after them. That sign is cut out below for the check.
            string url = TenpayUtil.GetTenpayParaUrl(h);
            Assert.StartsWith("chnid=1001&chtype=0&id=" + id + "&input_charset=GBK&request_token=t" + id + "&service=qryrecvaddrinfo&sign_encrypt_keyid=0&sign_type=md5&sign=", url);
            string sign = url.Substring(url.IndexOf("&sign=") + 6);
            // The same sign verifies only while every parameter is unchanged.
            Assert.True(TenpayUtil.IsTenpaySign(h, sign, first.Request));
            h["chnid"] = "1002";
            Assert.False(TenpayUtil.IsTenpaySign(h, sign, first.Request));
            h["chnid"] = "1001";
            TenpayUtil.AddTenPayParaToCookie(h);
            Next();
            Assert.Equal(id, TenpayUtil.GetMardIdFromCookie());
            // A visitor with no bound member is sent to the add-info page, with the return path
            // placed after the ?.
            Assert.Equal("/Login/addinfo.aspx?/", CooperateUtil.GetRequestUrl(id, "/", TenpayUtil.TENPAY_COOPERATETYPE));

            // tenpay.com's address service as the recorder answers it, in GB2312 over HTTPS.
            string service = "www.tenpay.com/cgi-bin/v1.0/service_gate.cgi";
            string xml = "<?xml version=\"1.0\" encoding=\"gb2312\"?><root><retcode>0</retcode><Fname_0>李四</Fname_0><FRegionName3_0>上海</FRegionName3_0><FRegionName2_0>上海</FRegionName2_0>"
                + "<FRegionName1_0>徐汇区</FRegionName1_0><Faddrstreet_0>漕溪北路1号</Faddrstreet_0><Fzipcode_0>200030</Fzipcode_0><Ftel_0>021-1</Ftel_0><Fmobile_0>13900000003</Fmobile_0></root>";
            // The recorder will answer GET requests for that service URL with this XML, served as
            // GB2312 text/xml.
            new WebClient { Encoding = Encoding.UTF8 }.UploadString(Recorder + "/answer?url=" + service + "&charset=gb2312&type=text/xml", xml);
            int userID = 0;
            OverHttps("www.tenpay.com", () =>
            {
                // Creating the member also fetches the buyer's address over HTTPS and stores it.
                // The region 上海 is saved as 上海市, and the recorder's log holds the GET with
                // Getaddressparm's query.
                Assert.Equal("", CoUser.InsertUser(email));
                userID = (int)DatabaseTests.Scalar("select UserID from Users where UserName = @p0", email);
                DataRow address = new SqlConn().sqlExecute("select * from Addressee where UserID = " + userID).Rows.Cast<DataRow>().Single();
                Assert.Equal("李四", address["Addressee"]);
                Assert.Equal("上海市", address["Province"]);
                Assert.Equal("漕溪北路1号", address["Address"]);
                Assert.Equal("13900000003", address["MobilePhone"]);
                Assert.Contains("GET\thttps://" + service + "?" + TenpayUtil.Getaddressparm() + "\t", Listing(Recorder + "/requests?find=" + id, id));

                // An answer with an error code saves nothing.
                new WebClient { Encoding = Encoding.UTF8 }.UploadString(Recorder + "/answer?url=" + service + "&charset=gb2312", "<root><retcode>88</retcode><Fname_0>王五</Fname_0></root>");
                // A non-zero retcode makes GetAddressbtn return 0 and add no row, so only the
                // first address remains.
                Assert.Equal(0, TenpayUtil.GetAddressbtn(userID));
                Assert.Equal(1, (int)DatabaseTests.Scalar("select count(*) from Addressee where UserID = @p0", userID));
                // An address without a phone is saved, and a province keeps its own name.
                new WebClient { Encoding = Encoding.UTF8 }.UploadString(Recorder + "/answer?url=" + service + "&charset=gb2312", "<root><retcode>0</retcode><Fname_0>王五</Fname_0><FRegionName3_0>广东</FRegionName3_0></root>");
                Assert.True(TenpayUtil.GetAddressbtn(userID) > 0);
                Assert.Equal("广东", DatabaseTests.Scalar("select Province from Addressee where UserID = @p0 and Phone is null", userID));
            });

            Next();
            Assert.True(TenpayUtil.IsTenpayUser());
            // The removal takes effect on the following request, because Next drops the cookies
            // that have expired.
            TenpayUtil.RemoveTenpayParaFromCookie();
            Next();
            Assert.False(TenpayUtil.IsTenpayUser());
        }

        [Fact]
        public void PartnerSignUpRegistersOrLogsInByEmailAndBindsTheMember()
        {
            Web.Request(Site + "cooperate/hp.aspx");
            string email = Unique("hp") + "@mail.example";
            // An e-mail with no member and an empty password registers a new member and binds it
            // to the source.
            Assert.True(HP.RegOrLogin(email, "hpsource", ""));
            int userID = HP.GetUserIdByEmail(email);
            Assert.Single(HP.GetCooperateVSUser(email, "hpsource").Rows);
            // The sign-up mail carries the six-digit password that opens the account, not its hash.
            string password = QueuedPassword(userID);
            Assert.Matches("^[0-9]{6}$", password);
            Assert.Single(Users.Login.Select(email, password).Rows);
            Next();
            // The login cookie from the previous response identifies the new member.
            Assert.Equal(userID, UserLogin.GetCookies().UserID);
            // Bound already: logged in without a password.
            Web.Request(Site + "cooperate/hp.aspx");
            Assert.True(HP.RegOrLogin(email, "hpsource", ""));
            Assert.Equal(userID.ToString(), HttpContext.Current.Response.Cookies["UserLogin"]["UserID"]);

            // A member of the shop is bound to a partner's user only with the right password.
            UserRow member = NewMember("it's");
            Assert.False(HP.RegOrLogin(member.UserName, "hp2", "wrong", "PA1"));
            Assert.Empty(HP.GetCooperateVSUser(member.UserName, "hp2", "PA1").Rows);
            // The correct password, apostrophe included, binds the member to partner user PA1
            // under hp2.
            Assert.True(HP.RegOrLogin(member.UserName, "hp2", "it's", "PA1"));
            Assert.Single(HP.GetCooperateVSUser(member.UserName, "hp2", "PA1").Rows);

            // These helpers check only the format. An e-mail needs a domain part, and the mobile
            // number starting with 2 is refused.
            Assert.True(HP.IsValidEmail("a.b@mail.example"));
            Assert.False(HP.IsValidEmail("a.b"));
            Assert.True(HP.IsValidMobile("13912345678"));
            Assert.False(HP.IsValidMobile("23912345678"));
            Assert.Matches("^[0-9]{6}$", HP.RndNum(6));
            // DecodeBase64 reads the decoded bytes as GB2312.
            Assert.Equal("平安", HP.DecodeBase64(Convert.ToBase64String(Encoding.GetEncoding("gb2312").GetBytes("平安"))));
        }

        [Fact]
        public void PingAnVisitorIsFoundThroughTheProtectedCookieAndLoggedIn()
        {
            UserRow member = NewMember("secret");
            string partnerUser = Unique("PA");
            // The binding row is inserted directly. The cookie written next is read back on the
            // following request to find the member.
            Exec("insert into w_CooperateVSUser (UserID, Websource, CooperateUserId) values (@p0, 'pingan', @p1)", member.UserID, partnerUser);
            unitelogin.WriteCookies("pingan", partnerUser, "平安", "张三", member.UserName);
            HttpCookie written = HttpContext.Current.Response.Cookies["cooperatepingansource"];
            Next();
            // ISFirstlogin returns the bound member's id as text. UserLoginMethod logs that member
            // in and records the request's IP as LastIP.
            Assert.Equal(member.UserID.ToString(), unitelogin.ISFirstlogin());
            Assert.True(unitelogin.UserLoginMethod(member.UserID.ToString()));
            Assert.Equal("127.0.0.1", DatabaseTests.Scalar("select LastIP from Users where UserID = @p0", member.UserID));
            Next();
            Assert.Equal(member.UserID, UserLogin.GetCookies().UserID);

            // A login cookie with a made-up session, a partner user nobody is bound to, a cookie changed by hand, a barred member.
            HttpCookie forged = new HttpCookie("UserLogin");
            forged["UserID"] = member.UserID.ToString();
            forged["Security"] = Guid.NewGuid().ToString();
            Web.Request(Site, forged);
            // A Security value that matches no session gives UserID 0, so the member is not logged
            // in.
            Assert.Equal(0, UserLogin.GetCookies().UserID);
            unitelogin.WriteCookies("pingan", partnerUser + "x", "平安", "张三", "");
            Next();
            // A partner user that nobody is bound to gives the text 0.
            Assert.Equal("0", unitelogin.ISFirstlogin());
            Web.Request(Site, new HttpCookie("cooperatepingansource", written.Value.Replace(partnerUser, partnerUser + "x")));
            // A cookie value changed by hand gives the text null instead of an id.
            Assert.Equal("null", unitelogin.ISFirstlogin());
            Exec("insert into w_FanLi_BlackList (UserID) values (@p0)", member.UserID);
            // A member on the blacklist is refused login even with a valid binding.
            Assert.False(unitelogin.UserLoginMethod(member.UserID.ToString()));
        }

        [Fact]
        public void PartnerSourcesDiscountsAndEncodings()
        {
            // The WebSource cookie decides which partner check passes, and each value here matches
            // exactly one of them.
            Web.Request(Site, new HttpCookie("WebSource", "CIBShop $a"));
            Assert.True(AlvavexUtil.IsAlvavexUser());
            Assert.False(ZhaoShangPay.IsZhaoShangUser());
            Web.Request(Site, new HttpCookie("WebSource", "cmbsjs$"));
            Assert.True(ZhaoShangPay.IsZhaoShangUser());
            Assert.False(AlvavexUtil.IsAlvavexUser());
            Assert.False(AlipayUtil.IsAlipayUser());
            Assert.False(KuaiQianUtil.IsKuaiQianUser());
            // Each of the three discount helpers takes 2 percent off, so 100 becomes 98.
            Assert.Equal(98.0, AlipayUtil.GetDiscountPrice(100), 6);
            Assert.Equal(98.0, KuaiQianUtil.GetDiscountPrice(100), 6);
            Assert.Equal(98.0, TenpayUtil.GetDiscountPrice(100), 6);
            // FilterString maps + to *, / to - and drops the = padding.
            Assert.Equal("a*b-c", KaixinUtil.FilterString("a+b/c=="));

            // UrlEncode writes lower-case percent escapes in the given charset. UrlDecode with an
            // unknown charset still decodes, as GB2312 here. A lone space encodes to an empty
            // string.
            Assert.Equal("%c6%bd%b0%b2", CooperateUtil.UrlEncode("平安", "GB2312"));
            Assert.Equal("平安", CooperateUtil.UrlDecode("%c6%bd%b0%b2", "no-such-charset"));
            Assert.Equal("", CooperateUtil.UrlEncode(" ", "GB2312"));
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            // UnixStamp must fall within two seconds of the current UTC time.
            Assert.InRange((long)CooperateUtil.UnixStamp(), now - 2, now + 2);
            Assert.Matches("^[0-9]{8}$", CooperateUtil.BuildRandomStr(8));
            Assert.Equal("utf-8", CooperateUtil.GetCharset(HttpContext.Current.Request));
        }

        [Fact]
        public void PointsBuyAPartnerCardWhichIsMailedAndListed()
        {
            UserRow member = NewMember("secret");
            // The member starts with 150 points. The item costs 100 and has two units and two
            // cards.
            UsersTests.Member(member.UserID, 150);
            string name = Unique("JF");
            Exec("insert into P_Exchange_Infomation (Name, Point, AvailableNum, StartTime, EndTime, MailSubject, MailContent, MailSource) values (@p0, 100, 2, @p1, @p2, N'您的卡', N'卡号{CardNO} 密码{Password}', 'jifen')",
                name, DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1));
            int peiid = (int)DatabaseTests.Scalar("select PEIID from P_Exchange_Infomation where Name = @p0", name);
            Exec("insert into P_Exchange_Card (PEIID, CardNO, Password, StartTime, EndTime) values (@p0, @p1, 'pw1', @p2, @p3), (@p0, @p4, 'pw2', @p2, @p3)",
                peiid, name + "1", DateTime.Now, DateTime.Now.AddYears(1), name + "2");
            Assert.Contains(tigerjifen.GetList().Rows.Cast<DataRow>(), r => (int)r["PEIID"] == peiid);
            Assert.Equal(name, tigerjifen.GetCardInfo(peiid).Rows[0]["Name"]);

            // DoExchange answers with text containing ok and deducts 100 points, leaving 50. It
            // hands over the first card and mails it with {CardNO} and {Password} filled in.
            Assert.Contains("ok", tigerjifen.DoExchange(member.UserID, peiid));
            Assert.Equal(50, Selnotec.www.Rules.Shopping.Prize.getUserPoint(member.UserID));
            int pecid = (int)DatabaseTests.Scalar("select PECID from P_Exchange_Detail where UserID = @p0", member.UserID);
            // GetCard returns number|password|flag only to the member who owns the exchange; any
            // other user gets error.
            Assert.Equal(name + "1|pw1|no", tigerjifen.GetCard(member.UserID, pecid));
            Assert.Equal("error", tigerjifen.GetCard(member.UserID + 1, pecid));
            Assert.Contains("<AimAddr>" + member.UserName + "</AimAddr>", Listing(new CommonMail().Url + "/ListMail", "卡号" + name + "1 密码pw1"));

            // Too few points left: nothing changes hands.
            Assert.False(tigerjifen.IsSucceed(member.UserID, peiid));
            Assert.Equal("积分不足", tigerjifen.DoExchangeMain(member.UserID, peiid).Rows[0]["Result"]);
            // AvailableNum fell from 2 to 1 with the one successful exchange, and the refused
            // attempt left it there.
            Assert.Equal(1, (int)DatabaseTests.Scalar("select AvailableNum from P_Exchange_Infomation where PEIID = @p0", peiid));
            // GetExchangeList sets RecordCount on the paging object it is given.
            var page = new UserExchangeList { IndexPage = 1, PageSize = 10, UserID = member.UserID };
            Assert.Equal(name + "1", tigerjifen.GetExchangeList(page).Rows.Cast<DataRow>().Single()["CardNO"]);
            Assert.Equal(1, page.RecordCount);

            // The exchange procedure fails: no exchange, and an empty answer rather than an error.
            string proc = Regex.Match(System.IO.File.ReadAllText(Path.Combine(Setup.SiteRoot, "..", "db", "Selnotec.sql")), @"PROCEDURE P_Exchange_Process.*?\nGO", RegexOptions.Singleline).Value;
            // From now on every call to the procedure raises error 50000.
            Exec("ALTER PROCEDURE P_Exchange_Process @Userid int, @PEIID int AS THROW 50000, 'down', 1");
            try
            {
                Assert.False(tigerjifen.IsSucceed(member.UserID, peiid));
                Assert.Equal("[]", tigerjifen.DoExchange(member.UserID, peiid));
            }
            finally
            {
                // Putting the ALTER prefix before the saved text and dropping its trailing GO
                // restores the original body.
                Exec("ALTER " + proc.Substring(0, proc.Length - 2));
            }
        }

        [Fact]
        public void CashCardIsTextedOnceAMobileWhileTheActivityRuns()
        {
            Web.Request(Site);
            string act = Unique("act"), card = Unique("C");
            // A random eleven-digit mobile number starting with 139.
            string mobile = "139" + new Random().Next(10000000, 99999999);
            // The current activity runs from yesterday to tomorrow and holds two free cards. The
            // old one ended yesterday.
            Exec("insert into w_Activities (ActCode, ActIsEnabled, ActStartTime, ActEndTime) values (@p0, 1, @p1, @p2), (@p3, 1, @p4, @p1)",
                act, DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1), act + "old", DateTime.Now.AddDays(-9));
            Exec("insert into w_ActPass (PassID, ValidateCode, ActCode) values (@p0, 'v123', @p2), (@p1, 'v456', @p2)", card, card + "b", act);
            Exec("insert into w_activevalidcode (ActiveID, Code) values (@p0, 'open')", act);
            Assert.Single(HP.GetActiveValidCode(act, "open").Rows);
            Assert.Empty(HP.GetActiveValidCode(act, "shut").Rows);

            DataRow free = new SqlConn().sqlExecute("select * from w_ActPass where PassID = '" + card + "'").Rows[0];
            // SendCardInfo fills CardNum and CardPass in the template from a free card, the first
            // one here. It texts the card and marks it with the mobile number.
            Assert.Equal("现金卡发送成功", HP.SendCardInfo("", mobile, act, "卡号CardNum 密码CardPass", 77));
            // A second phone that read the same free card before: the card stays with the first.
            Assert.Equal("修改状态失败", HP.EditSendMessage(free, "卡号CardNum", "138" + mobile.Substring(3), 78, act));
            Assert.Equal(mobile, DatabaseTests.Scalar("select Mobile from w_ActPass where PassID = @p0", card));
            Assert.Contains("<Mobile>" + mobile + "</Mobile><Content>卡号" + card + " 密码v123</Content>", Listing(new SmsService().Url + "/ListSms", mobile));
            // A mobile that already has a card gets the wait message instead of a second card.
            Assert.Equal("短信如未收到，请等待10分钟后重试。", HP.SendCardInfo("", mobile, act, "卡号CardNum 密码CardPass", 77));
            // The SMS service refuses a number that is not a mobile: the card stays free.
            Assert.Equal("短信发送失败", HP.SendCardInfo("", "1234", act, "卡号CardNum 密码CardPass", 77));
            Assert.Equal(DBNull.Value, DatabaseTests.Scalar("select Mobile from w_ActPass where PassID = @p0", card + "b"));
            // An activity whose end time has passed answers that it has ended, and no card is
            // sent.
            Assert.Equal("活动已结束", HP.SendCardInfo("", mobile, act + "old", "卡号CardNum 密码CardPass", 77));
        }
    }
}
