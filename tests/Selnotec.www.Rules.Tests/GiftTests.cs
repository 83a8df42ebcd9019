/*
 * Tests of the gift-rule engine, the cart's gift cookies and gift cards, seeded through
 * DatabaseTests.Exec on the main database and, for the older card services, through HTTP GET
 * helpers. Each test takes a fresh 8-character tag and builds its product codes, rule names and
 * card ids from it, so runs do not share rows. Web.Request sets up the current HTTP context for
 * the cart page with optional request cookies, and Shopping_Car works through that context, so
 * cookies it writes only reach a later Shopping_Car after a new Web.Request carries them over.
 * Gift selections travel as strings: rule id, "$", then product|qty items joined by "," and rules
 * joined by "@".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Web;
using System.Xml.Linq;
using Selnotec.Card;
using Selnotec.Card.DTO;
using Selnotec.PMethod.Sql;
using Selnotec.SalePromotion.StaticClass;
using Selnotec.www.Rules.Shopping;
using Xunit;

namespace Selnotec.www.Rules.Tests
{
    using Product = Selnotec.SalePromotion.StaticClass.Product;
    using Product_Largess = Selnotec.SalePromotion.StaticClass.Product_Largess;

    /// <summary>Gift rules of the old engine (Shopping.API, Shopping_Car's gift helpers) and gift cards (Shopping.GiftCards).</summary>
    public class GiftTests
    {
        private const string CartUrl = "http://www.selnotec.com/shopping/cart.aspx";

        private static string Tag()
        {
            // The first 8 hex digits of a new Guid, in upper case.
            return Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
        }

        private static DataTable Query(string sql, params object[] values)
        {
            // Same positional binding as DatabaseTests.Scalar, but the whole result table is
            // returned.
            SqlCommand cmd = new SqlCommand(sql);
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
            return new SqlConn().sqlExecute(cmd);
        }

        private static void Exec(string sql, params object[] values)
        {
            DatabaseTests.Exec("DBCONNSTR", sql, values);
        }

        /// <summary>A product with one size (SKU = code + "M"), its stock in 0101, and its category.</summary>
        private static string AddProduct(string code, decimal price, int pcid)
        {
            // VPrice and Price both take the given price; SPrice is 0.
            Exec("insert into Product (ProductCode, ProductName, Unit, VPrice, Price, SPrice) values (@p0, @p1, '件', @p2, @p2, 0)", code, "item " + code, price);
            Exec("insert into Clothes (ClothesCode, ProductCode, Color, Size) values (@p0, @p1, '白', 'M')", code + "M", code);
            // Stock of 3 in house 0101, which later shows up as the ForOrder value of a gift row.
            Exec("insert into Storage (ProductCode, HouseCode, ForOrder) values (@p0, '0101', 3)", code + "M");
            Exec("insert into w_ProductsAndCategorys (ProductCode, PCID) values (@p0, @p1)", code, pcid);
            // The category is mapped onto itself in w_CateSelect.
            Exec("insert into w_CateSelect (PCID, w_P_PCID) values (@p0, @p0)", pcid);
            return code + "M";
        }

        private static int AddRule(string name, bool optional, int selectedCount, int minQty, decimal minMoney, string condition)
        {
            // The insert and scope_identity run as one batch, so the new rule id comes back as the
            // first cell; every rule here is for SiteID 2.
            int id = Convert.ToInt32(Query("insert into SP_Rules (RulesName, SiteID, IsOptional, SelectedCount, MinQty, MinMoney) values (@p0, 2, @p1, @p2, @p3, @p4);"
                + " select cast(scope_identity() as int)", name, optional, selectedCount, minQty, minMoney).Rows[0][0]);
            // The condition is stored as the base product code, without the size suffix that
            // AddProduct's SKU carries.
            Exec("insert into SP_Rules_Product (RulesID, ProductCode) values (@p0, @p1)", id, condition);
            return id;
        }

        private static void AddCard(string cardId, string pass, decimal balance, int days, decimal minSum = 0, bool allowSpecial = true)
        {
            // The password is stored as PassWord.EncryptPW of the card id and password; EndTime is
            // now plus days, so a negative days value makes an already expired card.
            Exec("insert into GiftCard (CardID, CardPass, CardType, Balance, EndTime, MinSum, AllowSpecial, NeedCommission) values (@p0, @p1, 1, @p2, @p3, @p4, @p5, 1)",
                cardId, PassWord.EncryptPW(cardId, pass), balance, DateTime.Now.AddDays(days), minSum, allowSpecial);
        }

        /// <summary>Calls a test helper of a web-service stand-in through HTTP GET.</summary>
        private static string StandIn(string url)
        {
            return new WebClient().DownloadString(url);
        }

        [Fact]
        public void RulesACartMeetsListTheirGiftsAndASelectionIsChecked()
        {
            // Sets the current HTTP context before any engine call that may read it.
            Web.Request(CartUrl);
            string g = Tag();
            string sku = AddProduct("R" + g, 60, 7001);
            string ga = AddProduct("GA" + g, 1, 7001), gb = AddProduct("GB" + g, 5, 7001), gc = AddProduct("GC" + g, 10, 7001);
            // r1 needs 2 items and 100 of the condition product and allows 2 gifts from ga and gb;
            // r2 is optional, needs 1 item and offers gc. The cart of 2 × 60 = 120 meets both.
            int r1 = AddRule("满两件送 " + g, false, 2, 2, 100, "R" + g);
            int r2 = AddRule("下单选赠 " + g, true, 1, 1, 0, "R" + g);
            Exec("insert into SP_Rules_Largess (RulesID, ProductID, Price, GroupInt) values (@p0, @p1, 1, 1)", r1, ga);
            Exec("insert into SP_Rules_Largess (RulesID, ProductID, Price, GroupInt) values (@p0, @p1, 5, 1)", r1, gb);
            Exec("insert into SP_Rules_Largess (RulesID, ProductID, Price, GroupInt) values (@p0, @p1, 10, 0)", r2, gc);
            Exec("insert into w_ProductPhotos (ProductCode, PhotoPath, PhotoType, IsMain) values (@p0, '/ga.jpg', 0, 1)", "GA" + g);
            Product[] cart = { new Product { ProductID = sku, Qty = 2, Price = "60" } };

            // Selection for rule r1: gift ga, quantity 2.
            string selected = r1 + "$" + ga + "|2";
            XElement rule = XDocument.Parse(API.WebRulesList(cart, null, selected)).Root.Elements("Rules").Single(e => (string)e.Attribute("RulesID") == r1.ToString());
            // The rule reports Count 2, SelectedCount 2 and Selected 1, since ga is chosen.
            Assert.Equal(new[] { "2", "2", "1" }, new[] { "Count", "SelectedCount", "Selected" }.Select(a => (string)rule.Attribute(a)));
            // Each gift shows its rule price with two decimals, its chosen quantity (2 for ga, 0
            // for gb) and its main photo, or the default image when it has none.
            Assert.Equal(new[] { ga + "|1.00|2|/ga.jpg", gb + "|5.00|0|/Images/nonePic.gif" }, rule.Elements("Largess").Select(e => e.Attribute("ProductID").Value + "|" + e.Attribute("Price").Value + "|" + e.Attribute("Qty").Value + "|" + e.Attribute("Pic").Value));
            string html = API.WebRulesListelse(cart, null);
            Assert.Contains("<img src='/ga.jpg'", html);
            Assert.Contains("满两件送 " + g, html);
            Assert.Contains("下单选赠 " + g, html);
            // The optional rule r2 comes back from NoLagessData with gc as its only gift.
            NoLagessstruct atOrder = API.NoLagessData(cart, null).Single(n => n.RulseID == r2.ToString());
            Assert.Equal(gc, atOrder.Lagess.Single().ProductID);

            // RetArrayList takes r1's items out of the selection; CheckSelected then returns r1's
            // id, because the cart qualifies and the chosen gifts fit.
            ArrayList chosen = API.RetArrayList(selected, r1.ToString(), "");
            Assert.Equal(r1.ToString(), API.CheckSelected(cart, null, r1.ToString(), chosen));
            // The gift is appended after the cart lines with quantity 2, its rule price 1.00 and
            // ProductAtt 3.
            Product gift = API.getRetruns(cart, null, r1.ToString(), chosen).ProductList.Last();
            Assert.Equal(ga + "|2|1.00|3", gift.ProductID + "|" + gift.Qty + "|" + gift.Price + "|" + gift.ProductAtt);
            // A gift code of another rule is left out of the chosen gifts.
            Assert.Equal("", API.CheckProduct(API.RetArrayList(r1 + "$" + gc + "|1", r1.ToString(), "")));

            // Mistakes the engine checks: a cart too small for the rule, a gift of another rule, more gifts than allowed.
            Assert.Equal("", API.CheckSelected(new[] { new Product { ProductID = sku, Qty = 1, Price = "60" } }, null, r1.ToString(), chosen));
            // r2 does not give ga, so checking r1's chosen gifts against r2 is an error.
            Assert.True(API.CheckRules(cart, null, r2.ToString(), chosen).IsError);
            // Three gifts (2 of ga and 1 of gb) against r1's limit of 2 produce a message naming
            // that limit.
            ErrorInfo tooMany = API.CheckSelect_Largess(r1, new[] { new Product_Largess { ProductID = ga, Qty = 2 }, new Product_Largess { ProductID = gb, Qty = 1 } }, cart, null);
            Assert.Contains("最多可选2件", tooMany.StrErrorInfo);
        }

        [Fact]
        public void CartGiftCookiesArePricedAndCheckedAgainstTheRules()
        {
            string g = Tag();
            string ga = AddProduct("GA" + g, 1, 7002), gc = AddProduct("GC" + g, 10, 7002);
            // The condition product "R" + tag is never created in this test; only the gifts exist.
            int r1 = AddRule("cart " + g, false, 2, 1, 0, "R" + g);
            int r2 = AddRule("order " + g, true, 1, 1, 0, "R" + g);
            Exec("insert into SP_Rules_Largess (RulesID, ProductID, Price, GroupInt) values (@p0, @p1, 1.5, 0)", r1, ga);
            Exec("insert into SP_Rules_Largess (RulesID, ProductID, Price, GroupInt) values (@p0, @p1, 10, 0)", r2, gc);

            HttpContext first = Web.Request(CartUrl);
            // The two setters write the cart-gift and order-gift selections into the MustHasSKU
            // and NotMustHasSKU response cookies of the first request.
            new Shopping_Car().setAPIData(r1 + "$" + ga + "|2");
            new Shopping_Car().set_non_new_Data(r2 + "$" + gc + "|1");
            // A second request carries both cookies over as request cookies, together with
            // noLargessSelected, so the next Shopping_Car can read them.
            Web.Request(CartUrl, first.Response.Cookies["MustHasSKU"], first.Response.Cookies["NotMustHasSKU"], new HttpCookie("noLargessSelected", r2 + "$" + gc + "|1"));
            Shopping_Car car = new Shopping_Car();

            // 2 × 1.5 for ga plus 1 × 10 for gc gives 13.
            Assert.Equal(13.0, car.getLargessPrice(), 3);
            DataRow row = car.get_non_data_fororder("0101").Rows.Cast<DataRow>().Single();
            // The order-gift row for house 0101 is gc with amount 1 and the stock of 3 set by
            // AddProduct.
            Assert.Equal(gc + "|1|3", row["ProductCode"] + "|" + row["amount"] + "|" + row["ForOrder"]);
            // Only the first argument differs: 10 passes and 9.5 fails, against gc priced 10 in
            // r2.
            Assert.True(car.check_non_Product(10, 1));
            Assert.False(car.check_non_Product(9.5, 1));

            // A gift that the chosen rule does not give.
            first = HttpContext.Current;
            // ga is not a gift of r2, so once this selection is carried into a new request the
            // check fails even with 100 and 5.
            car.set_non_new_Data(r2 + "$" + ga + "|1");
            Web.Request(CartUrl, first.Response.Cookies["NotMustHasSKU"]);
            Assert.False(new Shopping_Car().check_non_Product(100, 5));
        }

        [Fact]
        public void SelectionStringsAreMergedCountedAndListed()
        {
            // Repeated items in a rule are merged, and a bare code counts as 1: A|1 + A|2 = A|3, B
            // = B|1, C = C|1.
            Assert.Equal("5$A|3,B|1@6$C|1", API.Editstring("5$A|1,B,A|2@6$C"));
            // Without quantities each occurrence counts 1, so A twice gives A|2.
            Assert.Equal("5$A|2,B|1", API.CotrodCheckSelectRules("5$A,B,A"));
            // The rule ids in front of each "$" are joined with commas.
            Assert.Equal("5,6", API.RulseSelect("5$A|1@6$C|1"));
            Assert.True(API.CheckSelectRules("5,6", "6"));
            Assert.False(API.CheckSelectRules("5,6", "7"));
            Assert.False(API.checkIssame(2, "1,2"));
            // Price, quantity, id and attribute are joined with commas.
            Assert.Equal("1.00,2,A,3", API.CheckProducts(new[] { new Product { Price = "1.00", Qty = 2, ProductID = "A", ProductAtt = 3 } }));
            Assert.Equal("", API.Editstring(""));
        }

        [Fact]
        public void CardIsValidatedForTheMemberTheOrderAndTheCartsProducts()
        {
            string g = Tag();
            // The product card's id starts with "uc." + tag, the prefix bound in GiftCardScope.
            string plain = "N" + g, product = "uc." + g + "01", expired = "X" + g;
            // Balance 100, usable only on orders of at least 50, not for special-price goods.
            AddCard(plain, "pw", 100, 30, minSum: 50, allowSpecial: false);
            AddCard(product, "pw", 300, 30);
            AddCard(expired, "pw", 100, -1);
            // Product cards of this range pay for product P1 and for category 7100 + (its products).
            Exec("insert into GiftCardScope (CardPrefix, ProductCode) values (@p0, @p1)", "uc." + g, "P1" + g);
            // Category 7103 is in range; P1 is in range by product code, while category 7104 is
            // not.
            Exec("insert into GiftCardScope (CardPrefix, PCID) values (@p0, 7103)", "uc." + g);
            string a = AddProduct("P1" + g, 99, 7101), b = AddProduct("P2" + g, 50, 7103), c = AddProduct("P3" + g, 20, 7104);

            // An order of 80 meets the minimum of 50 and is not special-price, so there is no
            // error and the full balance of 100 is usable.
            GiftCards.CardInfo ok = GiftCards.Validate(plain, "pw", 7, true, false, 80, false);
            Assert.Equal("", ok.ErroInfo);
            Assert.Equal(100, ok.CardBalance);
            Assert.Equal(1, ok.CardTypeValue);
            GiftCards.CardInfo card = GiftCards.Check_Card(plain, "pw");
            Assert.True(card.NeedCommission);
            Assert.True(card.Endtime > DateTime.Now.AddDays(29));
            Assert.True(GiftCards.AllowTrans(plain, "pw"));
            Assert.False(GiftCards.AllowTrans(plain, "wrong"));

            Assert.Equal("卡密码错误", GiftCards.Validate(plain, "wrong", 7, true, false, 80, false).ErroInfo);
            // 30 is below the card's minimum of 50.
            Assert.Equal("订单金额未达到此卡的使用金额", GiftCards.Validate(plain, "pw", 7, true, false, 30, false).ErroInfo);
            // The special-price flag is set for a card that disallows special-price goods.
            Assert.Equal("此卡不能用于购买特价商品", GiftCards.Validate(plain, "pw", 7, true, true, 80, false).ErroInfo);
            Assert.Equal("此卡已过有效期", GiftCards.Check_Card(expired, "pw").ErroInfo);
            // An expired card also reports a balance of 0.
            Assert.Equal(0, GiftCards.Check_Card(expired, "pw").CardBalance);

            // Cart cookie of URL-encoded sku|qty items joined by "$": 2 of P1 at 99, 1 of P2 at 50
            // and 1 of P3 at 20, 268 in all.
            Web.Request(CartUrl, new HttpCookie("ShoppingCar", HttpUtility.UrlEncode(a + "|2$" + b + "|1$" + c + "|1")));
            IList<ProductOrPCIDDTO> list = new Shopping_Car().GetCardProductDTOlist();
            Assert.True(GiftCards.ValCard(product));
            Assert.False(GiftCards.ValCard(plain));
            // 198 + 50 of the cart's 268 fall in the card's range; the delivery fee of 10 is added.
            Assert.Equal(258, GiftCards.ValidateNew(product, "pw", 7, true, false, 268, list, false, 10).CardBalance);
            Assert.Equal(100, GiftCards.ValidateNew(plain, "pw", 7, true, false, 268, list, false, 10).CardBalance);
            // Without the delivery fee only 198 + 50 = 248 is usable, below the balance of 300.
            Assert.Equal(248, GiftCards.Check_CardNew(product, "pw", list).CardBalance);
            // Only P3, whose category 7104 is outside the range: no error, but nothing usable.
            GiftCards.CardInfo outOfRange = GiftCards.Check_CardNew(product, "pw", list.Where(p => p.ProductCode == c).ToList());
            Assert.Equal("", outOfRange.ErroInfo);
            Assert.Equal(0, outOfRange.CardBalance);
            Assert.Equal("卡密码错误", GiftCards.Check_CardNew(product, "wrong", list).ErroInfo);
        }

        [Fact]
        public void CardPaysAnOrderAndTakesTheMoneyBackIntoTheLog()
        {
            string g = Tag();
            string cardId = "N" + g, product = "uc." + g + "01";
            long form = Math.Abs(Guid.NewGuid().GetHashCode()) + 1000000000L;
            AddCard(cardId, "pw", 100, 30);
            AddCard(product, "pw", 100, 30);
            // The product card's range holds only a product code that no cart here contains.
            Exec("insert into GiftCardScope (CardPrefix, ProductCode) values (@p0, @p1)", "uc." + g, "NONE" + g);

            GiftCardLogInfo log = new GiftCardLogInfo { Remark = "order " + form };
            // Pays 30 of an 80 order: balance 100 becomes 70, and the log keeps the remark.
            GiftCards.CardInfo paid = GiftCards.Pay_Card(cardId, "pw", 30, 80, 7, form, true, false, log);
            Assert.Equal(30, paid.PayMoney);
            Assert.Equal(70, GiftCards.Check_Card(cardId, "pw").CardBalance);
            // 75 exceeds the 70 left.
            Assert.Equal("支付金额超过卡内余额", GiftCards.Pay_Card(cardId, "pw", 75, 80, 7, form, true, false, new GiftCardLogInfo()).ErroInfo);
            Assert.Equal("卡密码错误", GiftCards.Pay_Card(cardId, "wrong", 10, 80, 7, form, true, false, new GiftCardLogInfo()).ErroInfo);
            List<ProductOrPCIDDTO> cart = new List<ProductOrPCIDDTO> { new ProductOrPCIDDTO { ProductCode = "A" + g + "M", ProductTotalMoney = 80, PCID = new List<string>() } };
            // Nothing in this cart falls in the product card's range, so payment is refused.
            Assert.Equal("此卡不能用于购买购物车里的商品", GiftCards.Pay_CardNew(product, "pw", 10, 80, 7, form, true, false, new GiftCardLogInfo(), cart).ErroInfo);
            // The plain card pays 10 more, leaving 60.
            Assert.Equal(10, GiftCards.Pay_CardNew(cardId, "pw", 10, 80, 7, form, true, false, new GiftCardLogInfo(), cart).PayMoney);

            // A refund of 25 on the form is accepted, 60 becomes 85; a second refund of 20 on the
            // same form is refused.
            Assert.True(GiftCards.ReturnBack(cardId, 25, new GiftCardLogInfo { FormCode = form, UserID = 7 }));
            Assert.False(GiftCards.ReturnBack(cardId, 20, new GiftCardLogInfo { FormCode = form, UserID = 7 }));
            Assert.Equal(85, GiftCards.Check_Card(cardId, "pw").CardBalance);
            // In id order: two LogType 0 payments with balances 70 and 60, then a LogType 1 refund
            // with balance 85; only the first entry carries a remark.
            DataTable booked = Query("select LogType, MoneySum, Balance, Remark from GiftCardLog where CardID = @p0 and FormCode = @p1 order by ID", cardId, form);
            Assert.Equal(new[] { "0|30|70|order " + form, "0|10|60|", "1|25|85|" },
                booked.Rows.Cast<DataRow>().Select(r => r["LogType"] + "|" + Convert.ToDecimal(r["MoneySum"]).ToString("0.##") + "|" + Convert.ToDecimal(r["Balance"]).ToString("0.##") + "|" + r["Remark"]));
        }

        [Fact]
        public void OldCardAndBankServicesAnswerThroughGiftCards()
        {
            string cardId = "W" + Tag();
            string url = new SelnotecXml.Cards.Card().Url;
            // Registers a card with password 654321, balance 50 and source union.example on the
            // card service.
            StandIn(url + "/AddCard?CardID=" + cardId + "&PassWord=654321&Balance=50&Source=union.example&Days=30");
            Assert.Equal("union.example", GiftCards.SelectXmlWebSource(cardId));
            Assert.Equal("", GiftCards.SelectXmlWebSource("NO" + cardId));

            // Form 9001 takes 20 of the 50; the next 40 is refused because it exceeds the 30 left,
            // which Check_Pay_Card reports for the right password and 0 for a wrong one.
            Assert.True(GiftCards.Insert_CardIO(cardId, 7, 9001, 20, 0, DateTime.Now));
            Assert.False(GiftCards.Insert_CardIO(cardId, 7, 9001, 40, 0, DateTime.Now));
            Assert.Equal(30, GiftCards.Check_Pay_Card(cardId, "654321", 100));
            Assert.Equal(0, GiftCards.Check_Pay_Card(cardId, "000000", 100));
            Assert.Contains("<FormCode>9001</FormCode>", GiftCards.Select_CardIO(cardId, "654321"));
            Assert.Equal("", GiftCards.Select_CardIO(cardId, "000000"));

            Exec("insert into UnionCardSource (CardID, Source) values (@p0, 'partner.example')", cardId);
            Assert.Equal("partner.example", GiftCards.Select_WebCard_WebSource(cardId));
            Assert.Equal("", GiftCards.Select_WebCard_WebSource("NO" + cardId));

            Assert.Equal(30, GiftCards.Select_Bank(1002));
            Assert.Contains("<BankIO>", GiftCards.Select_BankIO(1002));
            Assert.Equal(0, GiftCards.Select_Bank(4343));
            Assert.Equal("", GiftCards.Select_BankIO(4343));
        }

        [Fact]
        public void PartnerVipCardIsUsedOnce()
        {
            string cardId = "CNC" + Tag();
            StandIn(new SelnotecXml.CNCVIPCard.CNCVIPCard().Url + "/AddCNCVIPCard?CardID=" + cardId + "&Days=30");
            // 0 for an unused card and -1 once it is used, when a second use by another user
            // fails; 1 for an unknown card.
            Assert.Equal(0, GiftCards.WebCNCVIPCard(cardId));
            Assert.True(GiftCards.UseredCNCVIPCard(cardId, 7));
            Assert.Equal(-1, GiftCards.WebCNCVIPCard(cardId));
            Assert.False(GiftCards.UseredCNCVIPCard(cardId, 8));
            Assert.Equal(1, GiftCards.WebCNCVIPCard("NO" + cardId));
        }

        [Fact]
        public void GiftServiceHandsOutTheNextCardOfAPool()
        {
            // A random pool id, so the pool holds only the card added below.
            int pool = new Random().Next(100000, int.MaxValue);
            string cardNo = "GC" + Tag();
            StandIn(new SelnotecXml.GiveGift.GiveGift().Url + "/AddGiftCard?Pool=" + pool + "&CardNo=" + cardNo + "&CardPwd=p" + pool);
            // The card number and its password come back joined by "|".
            Assert.Equal(cardNo + "|p" + pool, GiftCards.GetGiftCard(pool));
        }
    }
}
