/*
 * Calls the mail, member, VIP card, bank and partner points web-service proxies, and checks their
 * replies for both accepted and refused requests. Several calls carry an MD5 signature that Md5
 * builds from the request fields and a key joined in a fixed order. A wrong signature yields a
 * SoapException or an error code. The mail test reads the queue back through ListMail over plain
 * HTTP to see what was stored.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Web.Security;
using System.Web.Services.Protocols;
using System.Xml.Linq;
using Selnotec.www.Rules.SelnotecXml.Banks;
using Selnotec.www.Rules.SelnotecXml.CNCVIPCard;
using Selnotec.www.Rules.SelnotecXml.CommonMail;
using Selnotec.www.Rules.SelnotecXml.Member;
using Selnotec.www.Rules.Users;
using Selnotec.www.Rules.WebReference;
using Xunit;

namespace Selnotec.www.Rules.Tests
{
    /// <summary>Jobs that go through the web-service proxies to the stand-ins that run.sh starts (stubs/WebServices).</summary>
    public class WebServiceTests
    {
        /// <summary>
        /// Uppercase hex MD5 of the string, as FormsAuthentication produces it, used to sign the
        /// requests below.
        /// </summary>
        private static string Md5(string s)
        {
            return FormsAuthentication.HashPasswordForStoringInConfigFile(s, "md5");
        }

        [Fact]
        public void MailIsQueuedWithItsKeyAndABadAddressIsRefused()
        {
            // A Guid in the subject picks this test's mail out of a shared queue.
            string subject = "card " + Guid.NewGuid();
            new CommonMail().AddMail(new MailModel { AimAddr = "buyer@shop.example", Subject = subject, Content = "<b>card</b>", IsHtml = true }, "exchange");
            // ListMail returns the whole queue as text, and the key passed to AddMail is stored
            // with each mail.
            string queued = new WebClient { Encoding = System.Text.Encoding.UTF8 }.DownloadString(new CommonMail().Url + "/ListMail");
            Assert.Contains(subject, queued);
            Assert.Contains("<ValidateKey>exchange</ValidateKey>", queued);
            // A bare name given as the address is refused with a SoapException.
            Assert.Throws<SoapException>(() => new CommonMail().AddMail(new MailModel { AimAddr = "nobody", Subject = "x" }, "exchange"));

            // A mail list is queued once for each address; one bad address stops the whole list.
            string list = "list " + Guid.NewGuid();
            new CommonMail().AddMailList(new MailModel { AimAddr = "a@shop.example; b@shop.example,c@shop.example", Subject = list }, "news");
            Assert.Throws<SoapException>(() => new CommonMail().AddMailList(new MailModel { AimAddr = "d@shop.example;nobody", Subject = list }, "news"));
            XNamespace ns = "http://www.shop.example/";
            // Mail elements sit in the service's XML namespace, so element names need ns to match.
            var mails = XDocument.Parse(new WebClient { Encoding = System.Text.Encoding.UTF8 }.DownloadString(new CommonMail().Url + "/ListMail")).Descendants(ns + "Mail").Where(m => (string)m.Element(ns + "Subject") == list);
            Assert.Equal(new[] { "a@shop.example", "b@shop.example", "c@shop.example" }, mails.Select(m => (string)m.Element(ns + "AimAddr")));
        }

        [Fact]
        public void PointsGrantedForAReviewAreReadBackAndAnUnknownMemberGetsNone()
        {
            MemberService members = new MemberService();
            // Member 1003's signature is the MD5 of its ID followed by the key. Reading points
            // before and after shows that addIntegral added exactly 30.
            int before = members.GetMemberInfo(1003, Md5("1003YOUR_SP_MD5_KEY")).Points;
            AssessIntegral.addIntegral(1003, 30, "review written");
            Assert.Equal(before + 30, members.GetMemberInfo(1003, Md5("1003YOUR_SP_MD5_KEY")).Points);

            // Granting points to an unknown member doesn't create one: the lookup returns null. A
            // wrong signature throws.
            AssessIntegral.addIntegral(999999, 5, "review written");
            Assert.Null(members.GetMemberInfo(999999, Md5("999999YOUR_SP_MD5_KEY")));
            Assert.Throws<SoapException>(() => members.GetMemberInfo(1003, "WRONG"));
        }

        [Fact]
        public void VipCardIsUsedOnceAndAnUnknownOneIsRefused()
        {
            CNCVIPCard cards = new CNCVIPCard();
            // CheckCNCVIPCard returns 0 for an unused card, -1 once it is used and 1 for an
            // unknown card. A card can be used by only one member.
            Assert.Equal(0, cards.CheckCNCVIPCard("CNC0002"));
            Assert.True(cards.UserCNCVIPCard("CNC0002", 1002));
            Assert.Equal(-1, cards.CheckCNCVIPCard("CNC0002"));
            Assert.False(cards.UserCNCVIPCard("CNC0002", 1003));
            Assert.Equal(1, cards.CheckCNCVIPCard("NOCARD"));
            Assert.False(cards.UserCNCVIPCard("NOCARD", 1002));
        }

        [Fact]
        public void BankBalanceAndItsHistory()
        {
            Bank bank = new Bank();
            // Member 1002 holds 30, and 1001's history parses into two BankIO rows. An unknown
            // member gets 0 and an empty string.
            Assert.Equal(30, bank.select_Bank(1002));
            DataSet io = new DataSet();
            io.ReadXml(new StringReader(bank.Select_BankIO(1001)));
            Assert.Equal(2, io.Tables["BankIO"].Rows.Count);
            Assert.Equal(0, bank.select_Bank(4242));
            Assert.Equal("", bank.Select_BankIO(4242));
        }

        [Fact]
        public void PartnerPointsQueryAddAndConsume()
        {
            ExchangeService exchange = new ExchangeService();
            // The timestamp in yyyyMMddHHmmss form is part of every signature. A Guid order number
            // keeps the add unique across runs.
            string t = DateTime.Now.ToString("yyyyMMddHHmmss");
            string order = "O" + Guid.NewGuid().ToString("N");
            // Query signs account, merchant and time with the key, and the balance comes back as
            // text in RetDesc.
            int before = int.Parse(exchange.querySNDAScore("acc1001", "M1001", t, Md5("acc1001M1001" + t + "EXCHANGE_MERCHANT_KEY")).RetDesc);
            // Add signs account, merchant, order, amount and time. A first add returns "0", and
            // repeating the same order returns "-4".
            Assert.Equal("0", exchange.addSNDAScore("acc1001", "M1001", order, 200, t, Md5("acc1001M1001" + order + "200" + t + "EXCHANGE_MERCHANT_KEY"), "", ""));
            Assert.Equal("-4", exchange.addSNDAScore("acc1001", "M1001", order, 200, t, Md5("acc1001M1001" + order + "200" + t + "EXCHANGE_MERCHANT_KEY"), "", ""));
            // Consume signs account, the 0 argument, merchant, goods, quantity, time and IP. The
            // balance then ends up 100 higher, so after the 200 added, this consume took 100.
            ReturnInfo consumed = exchange.consumeSNDAScore("acc1001", 0, "M1001", "G100", 1, t, "127.0.0.1", Md5("acc10010M1001G1001" + t + "127.0.0.1EXCHANGE_MERCHANT_KEY"), "");
            Assert.Equal(0, consumed.RetCode);
            Assert.Equal((before + 100).ToString(), exchange.querySNDAScore("acc1001", "M1001", t, Md5("acc1001M1001" + t + "EXCHANGE_MERCHANT_KEY")).RetDesc);

            // Expected codes: -2 for an unknown account, -1 for a bad signature and -3 for this
            // consume on acc1002.
            Assert.Equal(-2, exchange.querySNDAScore("nobody", "M1001", t, Md5("nobodyM1001" + t + "EXCHANGE_MERCHANT_KEY")).RetCode);
            Assert.Equal(-1, exchange.querySNDAScore("acc1001", "M1001", t, "bad").RetCode);
            Assert.Equal(-3, exchange.consumeSNDAScore("acc1002", 0, "M1001", "G100", 1, t, "ip", Md5("acc10020M1001G1001" + t + "ipEXCHANGE_MERCHANT_KEY"), "").RetCode);
        }
    }
}
