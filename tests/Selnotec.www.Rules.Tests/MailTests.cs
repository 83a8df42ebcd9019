/*
 * Integration tests for outgoing mail. Template mails are rendered and saved as .eml files in the
 * SMTP pickup folder named in the configuration; MailTo finds a mail by its recipient and decodes
 * its base64 body. Queued messages go to two web services, and Queue polls each one's /ListMsg
 * page until the expected entry shows up. Every recipient, user name and source number comes from
 * a fresh GUID or random value, so a test finds only its own mail, messages and rows in the shared
 * folder and database. Web.Request must run first, because the mail code reads the current
 * request.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Threading;
using Selnotec.www.DatasInfo.DataLayer.DataClasses;
using Selnotec.www.Rules.Email;
using Selnotec.www.Rules.SelnotecXml.AsyncMsg;
using Selnotec.www.Rules.SelnotecXml.AsyncMsgWeb;
using Xunit;

namespace Selnotec.www.Rules.Tests
{
    /// <summary>Template mails (written to the pickup folder of App.config) and the queued messages of EmailSend.</summary>
    public class MailTests
    {
        /// <summary>The body of the mail sent to address, decoded, or null when none was written.</summary>
        private static string MailTo(string address)
        {
            // The folder is read from the system.net/mailSettings/smtp section each time, so it
            // follows the test configuration instead of a fixed path.
            string folder = ((System.Net.Configuration.SmtpSection)System.Configuration.ConfigurationManager.GetSection("system.net/mailSettings/smtp")).SpecifiedPickupDirectory.PickupDirectoryLocation;
            foreach (string file in Directory.GetFiles(folder, "*.eml"))
            {
                string text = System.IO.File.ReadAllText(file);
                if (!text.Contains(address))
                    continue;
                // The body is taken from the first blank line after the base64
                // Content-Transfer-Encoding header and decoded as UTF-8. The mail must contain
                // that header: without it the inner IndexOf returns -1 and the outer IndexOf
                // throws. Only the first .eml file that mentions the address is read.
                int start = text.IndexOf("\r\n\r\n", text.IndexOf("Content-Transfer-Encoding: base64", StringComparison.OrdinalIgnoreCase)) + 4;
                return System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(text.Substring(start).Trim()));
            }
            return null;
        }

        /// <summary>Waits for a queued message (the proxies send asynchronously) and gives the queue's listing.</summary>
        private static string Queue(string url, string expected)
        {
            string listing = "";
            // The service is polled up to 50 times with a 100 ms sleep before each download, about
            // five seconds in all. If the entry never appears, the last listing is returned and
            // the caller's assertion fails instead of waiting forever. Whitespace between tags is
            // collapsed so assertions can match adjacent tags such as "</MsgName><MsgParams>".
            for (int i = 0; i < 50 && !listing.Contains(expected); i++)
            {
                Thread.Sleep(100);
                listing = System.Text.RegularExpressions.Regex.Replace(new WebClient { Encoding = System.Text.Encoding.UTF8 }.DownloadString(url + "/ListMsg"), @">\s+<", "><");
            }
            return listing;
        }

        [Fact]
        public void TemplateMailsAreFilledAndWritten()
        {
            // The ten-character id is combined with a different leading letter for each mail ("o",
            // "a", "r", "l", "c"), so each mail has its own recipient.
            string id = Guid.NewGuid().ToString("N").Substring(0, 10);
            Web.Request("http://www.selnotec.com/shopping/step4.aspx");
            // The payment row uses the same five-character code as order.PaymentTypeID. This code
            // is what lets the mail show the order as paid online.
            DatabaseTests.Exec("DBCONNSTR", "insert into w_Online_Payment (PaymentTypeID, PaymentName) values (@p0, @p1)", id.Substring(0, 5), "网银");
            OrderForm order = new OrderForm { FormCode = 9001, UserName = "buyer", Email = "o" + id + "@mail.example", Price = 199, TransferPrice = 10, PaidPrice = 50, PaymentTypeID = id.Substring(0, 5) };
            ArrayList lines = new ArrayList { new OrderDetail { ProductCode = "W914052M", ProductName = "衬衫", Size = "M", OrderAmount = 2, SellPrice = 89 } };
            EmailSend.UserOformEmailSend(order, lines);
            string mail = MailTo(order.Email);
            Assert.Contains("buyer，您好！您的订单 9001", mail);
            // The product link uses W914052, the product code without its last character.
            Assert.Contains("http://www.selnotec.com/product_W914052/pinyin.html", mail);
            Assert.Contains("<span class=\"STYLE5\">178</span>", mail);
            // Worked amounts: the line total is 2 × 89 = 178, the order total is Price 199 +
            // TransferPrice 10 = 209, and the amount left to pay is 209 − PaidPrice 50 = 159.
            Assert.Contains("订单总额：209元　支付方式：在线支付", mail);
            Assert.Contains("订单需要支付金额159元", mail);

            // The same mail sent off the request thread still links the products to the shop's host.
            order.Email = "a" + id + "@mail.example";
            EmailSend.AysnSendEmail(order, lines, Path.Combine(Setup.SiteRoot, "PublicControls", "html", "UserOrderForm.html"));
            // AysnSendEmail returns before the file is written, so the test polls for up to about
            // five seconds until the mail appears.
            for (int i = 0; i < 50 && MailTo(order.Email) == null; i++)
                Thread.Sleep(100);
            Assert.Contains("http://www.selnotec.com/product_W914052/pinyin.html", MailTo(order.Email));

            EmailSend.UserRegEmail("r" + id + "@mail.example");
            Assert.Contains("用户名是 r" + id + "@mail.example", MailTo("r" + id + "@mail.example"));
            EmailSend.UserLostPassWord("l" + id + "@mail.example", "buyer", "Xy12", "77");
            Assert.Contains("新密码是：Xy12", MailTo("l" + id + "@mail.example"));

            // A recipient that is not an address is refused by the mailer, and nothing is written.
            EmailSend.cancel_Order("c" + id, "9001");
            Assert.Null(MailTo("c" + id));
        }

        [Fact]
        public void MessagesAreQueuedOnlyForUsersWhoAcceptMail()
        {
            // The source number is random, and source+1 is a second type that refuses messages.
            // Each run therefore gets one accepting source and one refusing source of its own.
            int source = new Random().Next(100000, 999999);
            DatabaseTests.Exec("DBCONNSTR", "insert into usersourcetype (Source, SourceName, AllowSendMsg) values (@p0, 'web', 1), (@p1, 'partner', 0)", source, source + 1);
            string name = Guid.NewGuid().ToString("N");
            DatabaseTests.Exec("DBCONNSTR", "insert into Users (UserName, Source) values (@p0, @p1), (@p2, @p3)", "a" + name, source, "b" + name, source + 1);
            int accepts = (int)Selnotec.www.DatasInfo.DataLayer.DBOper.Users.Select("UserName='a" + name + "'").Rows[0]["UserID"];
            int refuses = (int)Selnotec.www.DatasInfo.DataLayer.DBOper.Users.Select("UserName='b" + name + "'").Rows[0]["UserID"];

            // Order codes are derived from the source as source × 10 and source × 10 + 1, so they
            // do not clash with other runs.
            long form = source * 10L;
            Assert.False(EmailSend.CheckIsSendEmail(refuses));
            EmailSend.EmailSend_SubmitOrder(form + 1, "01", refuses);
            EmailSend.EmailSend_SubmitOrder(form, "01", accepts);
            // The trailing "<" makes the wait match the whole MsgParams value, not a longer number
            // that begins with the same digits. Only the accepting user's submission is expected
            // in this listing.
            string submitted = Queue(new MsgWeb().Url, "<MsgParams>" + form + "<");
            Assert.Contains("<MsgName>ORDER_SUBMIT_COD</MsgName><MsgParams>" + form + "</MsgParams>", submitted);
            Assert.DoesNotContain("<MsgParams>" + (form + 1) + "</MsgParams>", submitted);

            EmailSend.EmailSend_CencelOrder(form, "02", accepts);
            EmailSend.EmailSend_UserReg(accepts, "pw|1");
            // Cancellations and registrations go to the Msg service, not MsgWeb. A registration's
            // parameters are the user id, "|" and the text that was passed in.
            string queued = Queue(new Msg().Url, accepts + "|pw|1");
            Assert.Contains("<MsgName>ORDER_CANCEL_CBD</MsgName><MsgParams>" + form + "</MsgParams>", queued);
            Assert.Contains("<MsgName>USER_REG</MsgName><MsgParams>" + accepts + "|pw|1</MsgParams>", queued);
        }
    }
}
