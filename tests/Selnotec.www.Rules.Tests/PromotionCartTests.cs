/*
 * Integration tests that seed products, stock, promotions and DIY suits straight into the database
 * through Exec, then simulate a page request and check what Cart and SelfSuit compute. Each test
 * hands the cart its lines, delivery address, source medium and chosen presents as cookies on
 * Web.Request, so the request must come before a Cart is constructed or SelfSuit is queried. Every
 * helper builds fresh codes from Guid bits, so repeated runs against one database don't collide on
 * keys. Promotions are written as running from yesterday to tomorrow, so they are active whenever
 * a test runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using Selnotec.Services.Promotions.DTO;
using Selnotec.www.Rules.Shopping;
using Selnotec.www.Rules.Struct;
using Xunit;

namespace Selnotec.www.Rules.Tests
{
    /// <summary>The promotion cart (Cart) and DIY suits (SelfSuit) on promotions held in the database.</summary>
    public class PromotionCartTests
    {
        /// <summary>
        /// Every simulated request targets this page; only the cookies sent with it differ between
        /// tests.
        /// </summary>
        private const string Url = "http://www.selnotec.com/shopping/cart.aspx";

        private static void Exec(string sql, params object[] values)
        {
            DatabaseTests.Exec("DBCONNSTR", sql, values);
        }

        /// <summary>
        /// Appends the first 8 hex digits of a new Guid, upper-cased, so AddProduct("T"…) yields a
        /// 9-character code such as T plus 8 hex digits; codes differ from run to run.
        /// </summary>
        private static string NewId(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
        }

        /// <summary>A product with one SKU (code + "01") in stock in warehouse 0101, in category pcid when not 0.</summary>
        private static string AddProduct(decimal price, int pcid = 0, string code = null)
        {
            code = code ?? NewId("T");
            // Both price columns take the same value, so the only price changes the tests see come
            // from promotions.
            Exec("insert into Product (ProductCode, ProductName, Unit, VPrice, Price) values (@p0, @p1, '件', @p2, @p2)", code, "品" + code, price);
            // The single SKU is the product code plus "01"; every cart cookie below builds SKUs
            // with that suffix.
            Exec("insert into Clothes (ClothesCode, ProductCode, Size, ForOrder) values (@p0, @p1, 'M', 10)", code + "01", code);
            // Ten in stock in warehouse 0101, the warehouse the presents tests query.
            Exec("insert into Storage (ProductCode, HouseCode, ForOrder) values (@p0, '0101', 10)", code + "01");
            // A pcid of 0 leaves the product in no category.
            if (pcid != 0)
                Exec("insert into w_ProductsAndCategorys (ProductCode, PCID) values (@p0, @p1)", code, pcid);
            return code;
        }

        /// <summary>A running promotion on the given products, with one tier (minAmount, minMoney, discount) when any is not 0.</summary>
        private static string AddPromotion(string type, string[] products, int minAmount = 0, decimal minMoney = 0, decimal discount = 0,
            decimal rate = 0, string level = "", string medium = "", bool conflicts = false)
        {
            string id = NewId("P");
            // nullif stores NULL instead of an empty level or medium, so only the promotions that
            // pass one are bound to a customer level or a source medium.
            Exec("insert into Promotion (PromotionID, Name, PromotionType, BeginTime, EndTime, Rate, CustomerLevel, MediumId, ConflictsWithGiftcard, PromotionUrl)"
                + " values (@p0, @p1, @p2, @p3, @p4, @p5, nullif(@p6, ''), nullif(@p7, ''), @p8, '/promo.aspx')",
                id, type + id, type, DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1), rate, level, medium, conflicts);
            // VIP and GivenPoint pass only a rate, so they get no tier row.
            if (minAmount != 0 || minMoney != 0 || discount != 0)
                Exec("insert into PromotionTier (PromotionID, MinAmount, MinMoney, Discount) values (@p0, @p1, @p2, @p3)", id, minAmount, minMoney, discount);
            // FreeFreight passes an empty array and so gets no product rows.
            foreach (string product in products)
                Exec("insert into PromotionProduct (PromotionID, ProductCode) values (@p0, @p1)", id, product);
            return id;
        }

        private static Cart NewCart(string level, params HttpCookie[] cookies)
        {
            // The request has to be made first so the Cart built next sees these cookies; the
            // warehouse argument is null here.
            Web.Request(Url, cookies);
            return new Cart(null, false, 10, -1, level);
        }

        [Fact]
        public void CartTakesDiscountsVipReachPointsAndMovesShortItemsOutOfStock()
        {
            string a = AddProduct(100), b = AddProduct(50), c = AddProduct(30);
            string level = NewId("L"), medium = NewId("M");
            string more = AddPromotion("MoreBuyMoreDiscount", new[] { a }, minAmount: 2, discount: 0.9m);
            AddPromotion("VIP", new[] { b }, rate: 0.8m, level: level);
            AddPromotion("Reach", new[] { a, b }, minMoney: 200, discount: 30);
            AddPromotion("GivenPoint", new[] { a }, rate: 1);
            AddPromotion("FreeFreight", new string[0], minMoney: 200, medium: medium);
            // The delivery district's warehouse holds a and b but not c.
            int province = Rand(100000, 900000) * 10;
            string house = NewId("W");
            Exec("insert into Province (ProvinceID, Province) values (@p0, @p1)", province, "省" + province);
            Exec("insert into City (CityID, CityName, father) values (@p0, '市', @p1)", province + 1, province);
            Exec("insert into Area (AreaID, Area, father) values (@p0, '区', @p1)", province + 2, province + 1);
            // The warehouse is mapped to the city id, not the area id.
            Exec("insert into AreaStorehouse (AreaID, HouseCode) values (@p0, @p1)", province + 1, house);
            // Five each of a and b but none of c, which is why c ends up in the out-of-stock
            // table.
            Exec("insert into Storage (ProductCode, HouseCode, ForOrder) values (@p0, @p1, 5), (@p2, @p1, 5)", a + "01", house, b + "01");
            // The address uses the same province, city and area names as the rows above.
            int address = Users.Addressee.Insert(new DatasInfo.DataLayer.DataClasses.Addressee { UserID = 1, Province = "省" + province, City = "市", Area = "区" });

            // Cart lines are SKU|quantity joined by $, URL-encoded; the WebSource medium matches
            // FreeFreight's MediumId.
            Web.Request(Url, new HttpCookie("ShoppingCar", HttpUtility.UrlEncode(a + "01|2$" + b + "01|1$" + c + "01|1")),
                new HttpCookie("WebSource", medium + "$x"), new HttpCookie("ShoppingCar_Address", address + "$1"));
            Cart cart = new Cart(null, true, 10, -1, level);

            // 200 - 10% = 180 on a, 50 - 20% = 40 on b, then 30 off for reaching 200: 250 - 60 = 190.
            Assert.Equal(60m, cart.GetCartDiscount());
            // Of the 60, 10 is the VIP cut on b (50 × 0.2) and 30 is the Reach cut.
            Assert.Equal(10m, cart.GetVipCartDiscount());
            Assert.Equal(30m, cart.GetCartReachDiscount());
            Assert.Equal(190m, cart.GetShoppingCarMoneyAndCount()["总金额"]);
            // 2 of a plus 1 of b; c's line, moved out of stock, is not counted.
            Assert.Equal(3m, cart.GetShoppingCarMoneyAndCount()["总数量"]);
            // Points equal a's discounted subtotal, 180 × rate 1; b is not in the GivenPoint
            // promotion.
            Assert.Equal(180m, cart.GetCartGiftPoint());
            Assert.Equal(10m, cart.GetFreight());
            // The FreeFreight threshold of 200 minus the 190 total leaves 10 to go.
            Assert.Equal(10m, cart.GetFreeFreightBalance());
            Assert.Equal(c + "01", cart.GetOOSTable().Rows.Cast<DataRow>().Single()["ClothesCode"]);

            DataTable lines = cart.GetProductData();
            // Single throws unless exactly one line has that SKU.
            DataRow lineA = lines.Select("ClothesCode='" + a + "01'").Single();
            Assert.Equal(90m, Convert.ToDecimal(lineA["Price"]));
            Assert.Equal(180m, Convert.ToDecimal(lineA["Subtotal"]));
            // The line's suit code is "D" plus the id of the promotion that discounted it.
            Assert.Equal("D" + more, lineA["SuitCode"]);
            // The line is served from the warehouse mapped to the delivery city, not from 0101.
            Assert.Equal(house, lineA["HouseCode"]);
            Assert.Contains(level + " 减￥10", lines.Select("ClothesCode='" + b + "01'").Single()["VIPdiscount"].ToString());
            Assert.Contains(cart.GetProductPromotionList(), p => p.PID == more && p.ClothesCode == a + "01" && !p.IsConditionItem);
        }

        [Fact]
        public void CartBelowThresholdsOnlySuggestsAndAnEmptyCartIsZero()
        {
            string a = AddProduct(100);
            string more = AddPromotion("MoreBuyMoreDiscount", new[] { a }, minAmount: 2, discount: 0.9m);
            AddPromotion("Reach", new[] { a }, minMoney: 200, discount: 30);

            Cart cart = NewCart("", new HttpCookie("ShoppingCar", HttpUtility.UrlEncode(a + "01|1")));
            Assert.Equal(0m, cart.GetCartDiscount());
            Assert.Equal(100m, cart.GetShoppingCarMoneyAndCount()["总金额"]);
            // One piece short of the 2-piece tier, so the suggestion asks for 1 more.
            Assert.Equal("再买1件可享9折", cart.GetCart().Items.Single().Suggestions.Single().SuggestMessage);
            // The Reach discrepancy is 200 − 100 = 100.
            Assert.Equal(100m, cart.GetCart().Suggestions.Single().Discrepancies[0].Money);
            Assert.Contains("多买更实惠：再买1件可享9折", cart.GetProductData().Rows[0]["PromoteeName"].ToString());

            // The warehouse given to the constructor is the one whose stock the lines show.
            Exec("insert into Storage (ProductCode, HouseCode, ForOrder) values (@p0, '0102', 3)", a + "01");
            // A fresh request without the earlier cookies, for a Cart built with warehouse 0102.
            Web.Request(Url, new HttpCookie("ShoppingCar", HttpUtility.UrlEncode(a + "01|1")));
            // Shows 3, the stock in 0102, not the 10 in 0101.
            Assert.Equal(3, Convert.ToInt32(new Cart("0102", false, 10, "").GetProductData().Rows[0]["PForOrder"]));

            // No cart cookie gives an empty cart with zero total and no product rows.
            cart = NewCart("");
            Assert.Empty(cart.GetCart().Items);
            Assert.Equal(0m, cart.GetShoppingCarMoneyAndCount()["总金额"]);
            Assert.Equal(0, cart.GetProductData().Rows.Count);
        }

        [Fact]
        public void PresentsSelectedAndOptionalWithTheirSizes()
        {
            int pcid = Rand(100000, 900000);
            string a = AddProduct(100), gift = AddProduct(20), scarf = AddProduct(40, pcid);
            string promo = AddPromotion("Present", new[] { a }, minMoney: 100);
            Exec("insert into PromotionPresent (PromotionID, IsOptional) values (@p0, 0)", promo);
            // max(PresentID) picks the present just inserted, so each criterion attaches to the
            // latest present and the insert order matters.
            Exec("insert into PromotionCriteria (PromotionID, PresentID, Price) select @p0, max(PresentID), 0 from PromotionPresent where PromotionID = @p0", promo);
            Exec("insert into PromotionProduct (PromotionID, CriteriaID, ProductCode) select @p0, max(CriteriaID), @p1 from PromotionCriteria where PromotionID = @p0", promo, gift);
            Exec("insert into PromotionPresent (PromotionID, IsOptional) values (@p0, 1)", promo);
            Exec("insert into PromotionCriteria (PromotionID, PresentID, Price) select @p0, max(PresentID), 9.9 from PromotionPresent where PromotionID = @p0", promo);
            Exec("insert into PromotionProduct (PromotionID, CriteriaID, PCID) select @p0, max(CriteriaID), @p1 from PromotionCriteria where PromotionID = @p0", promo, pcid);
            Cart cart = NewCart("", new HttpCookie("ShoppingCar", HttpUtility.UrlEncode(a + "01|1")));
            // This first cart is built only to read the Index the cart gives each present, which
            // the cookies below must quote.
            int required = cart.GetCart().Presents[0].Index, optional = cart.GetCart().Presents[1].Index;

            // The required present is chosen by size; the optional one is taken ("sel").
            cart = NewCart("", new HttpCookie("ShoppingCar", HttpUtility.UrlEncode(a + "01|1")),
                new HttpCookie("MustHasSKU", gift + "01_" + promo + "_" + required),
                new HttpCookie("NotMustHasSKU", scarf + "01_" + promo + "_" + optional + "_" + optional + "_" + scarf + "_sel"));
            // false returns the required gift, at its old price of 20; true returns the optional
            // scarf at 9.9.
            Assert.Equal(20m, Convert.ToDecimal(cart.GetSelectedPresent(false, "0101").Rows.Cast<DataRow>().Single()["OldPrice"]));
            Assert.Equal(9.9m, Convert.ToDecimal(cart.GetSelectedPresent(true, "0101").Rows.Cast<DataRow>().Single()["Price"]));
            // 100 for a, 0 for the gift and 9.9 for the scarf.
            Assert.Equal(109.9m, cart.GetShoppingCarMoneyAndCount()["总金额"]);
            Assert.Equal("true", cart.InCartNormalTables.Single().Rows.Cast<DataRow>().Single()["IsSelected"]);
            Assert.Equal(scarf, cart.InCartOptTables.Single().Rows[0]["ProductCode"]);
            Assert.Equal("true", cart.GetSelectProductSizeTable(scarf, scarf + "01").Rows[0]["IsSelected"]);
            Assert.Equal(gift, Cart.GetSizeBYProductCode(gift).Rows[0]["ProductCode"]);

            // A SKU outside the present's options is not taken.
            cart = NewCart("", new HttpCookie("ShoppingCar", HttpUtility.UrlEncode(a + "01|1")),
                new HttpCookie("MustHasSKU", a + "01_" + promo + "_" + required));
            Assert.Equal(0, cart.GetSelectedPresent(false, "0101").Rows.Count);
        }

        [Fact]
        public void PresentsBelowTheirThresholdAreOnlyOffered()
        {
            // 60 is below the present's 100 threshold, so the present is only offered.
            string a = AddProduct(60), gift = AddProduct(20);
            string promo = AddPromotion("Present", new[] { a }, minMoney: 100);
            Exec("insert into PromotionPresent (PromotionID, IsOptional) values (@p0, 0)", promo);
            Exec("insert into PromotionCriteria (PromotionID, PresentID, Price) select @p0, max(PresentID), 0 from PromotionPresent where PromotionID = @p0", promo);
            Exec("insert into PromotionProduct (PromotionID, CriteriaID, ProductCode) select @p0, max(CriteriaID), @p1 from PromotionCriteria where PromotionID = @p0", promo, gift);

            Cart cart = NewCart("", new HttpCookie("ShoppingCar", HttpUtility.UrlEncode(a + "01|1")));
            Assert.Empty(cart.GetCart().Presents);
            DataRow offered = cart.NotInCartTables.Single().Rows[0];
            // willPresent is what is left to spend: 100 − 60 = 40.
            Assert.Equal(40m, decimal.Parse(offered["willPresent"].ToString()));
            Assert.Contains("再购40元可获赠品", offered["PromoteeName"].ToString());
        }

        [Fact]
        public void GiftCardIsRefusedWhenAnAppliedPromotionConflicts()
        {
            // The Reach promotion conflicts with gift cards and needs 150.
            string a = AddProduct(100);
            AddPromotion("Reach", new[] { a }, minMoney: 150, discount: 20, conflicts: true);
            Assert.True(NewCart("", new HttpCookie("ShoppingCar", HttpUtility.UrlEncode(a + "01|1"))).CanGiftCard());
            // One piece (100) is short of 150, so the gift card is allowed; two pieces (200) apply
            // the conflicting promotion and refuse it.
            Assert.False(NewCart("", new HttpCookie("ShoppingCar", HttpUtility.UrlEncode(a + "01|2"))).CanGiftCard());
        }

        /// <summary>A DIY suit of 3 pieces: 1 or 2 tops (product top) and at least 1 of category pcid, for 199.</summary>
        private static string AddSuit(string top, int pcid)
        {
            string suit = NewId("S");
            // The suit definition holds 3 pieces in all.
            Exec("insert into SP_SelfSuit (SelfCode, Amount, IsTrue, BeginTime, EndTime) values (@p0, 3, 1, @p1, @p2)", suit, DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1));
            Exec("insert into SP_SelfDetail (SelfCode, ProductCode, ProductName, MustNum) values (@p0, @p1, '上衣', 1)", suit, top);
            // The second detail row is keyed by the top's first three characters; the tests give
            // pants codes that same prefix.
            Exec("insert into SP_SelfDetail (SelfCode, ProductCode, ProductName, MustNum) values (@p0, @p1, '裤子', 1)", suit, top.Substring(0, 3));
            Exec("insert into w_SelfSuitPhotos (SuitCode, ImgPath, IsMain) values (@p0, 'main.jpg', 1)", suit);
            // The CustomSuit promotion reuses the suit code as its id, with price 199 for 3
            // pieces.
            Exec("insert into Promotion (PromotionID, Name, PromotionType, BeginTime, EndTime, Price, Amount) values (@p0, '任选三件', 'CustomSuit', @p1, @p2, 199, 3)",
                suit, DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1));
            // The top criterion allows 1 to 2 tops; the pants criterion below has a minimum of 1,
            // no maximum, and takes products by category.
            Exec("insert into PromotionCriteria (PromotionID, Name, MinCount, MaxCount) values (@p0, '上衣', 1, 2)", suit);
            Exec("insert into PromotionProduct (PromotionID, CriteriaID, ProductCode) select @p0, max(CriteriaID), @p1 from PromotionCriteria where PromotionID = @p0", suit, top);
            Exec("insert into PromotionCriteria (PromotionID, Name, MinCount) values (@p0, '裤子', 1)", suit);
            Exec("insert into PromotionProduct (PromotionID, CriteriaID, PCID) select @p0, max(CriteriaID), @p1 from PromotionCriteria where PromotionID = @p0", suit, pcid);
            return suit;
        }

        /// <summary>A number from Guid bits: unlike new Random(), distinct on quick successive calls.</summary>
        private static int Rand(int min, int max)
        {
            // The first 4 bytes of a new Guid as a uint, modulo the range, give min up to max − 1;
            // Rand(100000, 900000) lies between 100000 and 899999.
            return min + (int)(BitConverter.ToUInt32(Guid.NewGuid().ToByteArray(), 0) % (uint)(max - min));
        }

        private static string NumericCode()
        {
            // "9" plus an 8-digit number, so the code is always 9 digits long.
            return "9" + Rand(10000000, 99999999);
        }

        [Fact]
        public void DiySuitDefinitionAndDisplay()
        {
            int pcid = Rand(100000, 900000);
            // The pants code starts with the top's first three characters and is filed under pcid.
            string top = AddProduct(120, code: NumericCode()), pants = AddProduct(90, pcid, top.Substring(0, 3) + Rand(100000, 999999));
            string suit = AddSuit(top, pcid);

            Web.Request(Url);
            // One row for each of the two detail rows of the suit.
            Assert.Equal(2, SelfSuit.Select_SelfSuit(suit).Rows.Count);
            Assert.Equal("main.jpg", SelfSuit.Select_SelfSuit_Info(suit).Rows[0]["ImgPath"]);
            Assert.Equal(3, SelfSuit.Select_SelfSuit_Acount(suit));
            Assert.Equal(1, SelfSuit.Select_SelfSuit_ElseAcount(suit));
            // The tops' maximum of 2 comes from the top criterion's MaxCount.
            Assert.Contains("上衣最多：</td><td align='left'>2件", SelfSuit.SelfSuit_Root(suit));
            Assert.Equal(top + "01", SelfSuit.GetSuitClothesList(top).Rows[0]["ClothesCode"]);
            // Lines are SKU|quantity joined by commas; index 1 is the pants line, whose categories
            // come from w_ProductsAndCategorys.
            ProductDTO pantsDto = SelfSuit.GetProductDTOlist(top + "01|1," + pants + "01|2")[1];
            Assert.Equal(new List<string> { pcid.ToString() }, pantsDto.Categories);
            Assert.Equal(2, pantsDto.Amount);
            Assert.Equal("8.5折", SelfSuit.SelfSuit_Z(8.5, 100));

            // An unknown suit has no limit and no definition.
            Assert.Equal(0, SelfSuit.Select_SelfSuit_Acount(NewId("S")));
            Assert.Equal(0, SelfSuit.Select_SelfSuit_Info(NewId("S")).Rows.Count);
            Assert.Equal(0, SelfSuit.Select_SP_SelfDetail(NewId("S"), top));
        }

        [Fact]
        public void DiySuitIsCheckedAgainstItsRulesAndPricedInTheCart()
        {
            int pcid = Rand(100000, 900000);
            string top = AddProduct(120, code: NumericCode()), pants = AddProduct(90, pcid, top.Substring(0, 3) + Rand(100000, 999999));
            string suit = AddSuit(top, pcid);
            // Builds one suit row with the given numbers of tops (TypeCode 0) and pants (TypeCode
            // 1).
            Func<int, int, Suits> make = (tops, pantsCount) => new Suits
            {
                SuitCode = suit,
                intRow = 1,
                Items = new List<ShoppingRow>
                {
                    new ShoppingRow { ProductID = top + "01", OrderAmount = tops, TypeCode = "0" },
                    new ShoppingRow { ProductID = pants + "01", OrderAmount = pantsCount, TypeCode = "1" }
                }
            };

            Web.Request(Url);
            Assert.Equal(3, SelfSuit.RTCustomSuitPromotion(suit).Amount);
            // 1 + 2 = 3 pieces keeps every rule and gives an empty message; 1 + 1 breaks the count
            // of 3.
            Assert.Equal("", SelfSuit.Self_Ru_Suit_V3_1(make(1, 2)));
            Assert.Equal("你们选择的套装数量错误，请重新选择", SelfSuit.Self_Ru_Suit_V3_1(make(1, 1)));
            // 3 + 0 has the right count but no pants, so the pants minimum is reported; 0 + 3
            // misses the tops minimum.
            Assert.Equal("您选择的裤子不能少于1件", SelfSuit.Self_Ru_Suit_V3_1(make(3, 0)));
            Assert.Equal("您选择的上衣不能少于1件", SelfSuit.Self_Ru_Suit_V3_1(make(0, 3)));
            // A suit code that no running promotion has is not checked.
            Suits unknown = make(1, 1);
            unknown.SuitCode = "NO" + suit;
            // With no running promotion for the code, the check returns an empty message and no
            // promotion.
            Assert.Equal("", SelfSuit.Self_Ru_Suit_V3_1(unknown));
            Assert.Null(SelfSuit.RTCustomSuitPromotion(unknown.SuitCode));
            // With one top both criteria still need items; with two tops the top criterion is at
            // its maximum of 2, so only pants remains.
            Assert.Equal(new[] { "上衣", "裤子" }, SelfSuit.getSuitProduct(suit, top + "01|1").Select(c => c.Name));
            Assert.Equal(new[] { "裤子" }, SelfSuit.getSuitProduct(suit, top + "01|2").Select(c => c.Name));

            // In the cart the suit that keeps its rules costs 199 instead of 120 + 2 x 90.
            string cookie = suit + "|1@" + top + "01|1|0," + pants + "01|2|1$" + suit + "|2@" + top + "01|1|0," + pants + "01|1|1";
            Cart cart = NewCart("", new HttpCookie("ShoppingCar_SelfSuit", HttpUtility.UrlEncode(cookie)));
            DataTable suits = cart.GetCustomSuitData().Tables["Table_SelfSuit"];
            // The listed price is 120 + 2 × 90 = 300; the suit price is 199.
            Assert.Equal(199m, Convert.ToDecimal(suits.Rows[0]["rechPrice"]));
            Assert.Equal(300m, Convert.ToDecimal(suits.Rows[0]["QuotaPrice"]));
            // Row 2 breaks the count rule and is charged 120 + 90 = 210.
            Assert.Equal(210m, Convert.ToDecimal(suits.Rows[1]["rechPrice"]));
            Assert.Equal(199m + 210m, cart.GetShoppingCarMoneyAndCount()["总金额"]);
        }

        [Fact]
        public void LimitedSuitsInTheCartAreDetected()
        {
            string top = AddProduct(120, code: NumericCode());
            // Category 1 serves here only to fill the suit's pants criterion.
            string suit = AddSuit(top, 1);
            // The cookie holds the same suit twice, in rows 1 and 2.
            Web.Request(Url, new HttpCookie("ShoppingCar_SelfSuit", HttpUtility.UrlEncode(suit + "|1@" + top + "01|3$" + suit + "|2@" + top + "01|3")));
            string message = "";
            // Two copies exceed a limit of 1, so the check reports true and fills the message by
            // ref.
            Assert.True(SelfSuit.IsLimitSalesSuit("", new[] { "|" + suit + "|" }, new[] { "1" }, ref message));
            Assert.Equal("任选三件此套装限购1套，请小于限购套数！", message);
            // Two copies are within a limit of 2.
            Assert.False(SelfSuit.IsLimitSalesSuit("", new[] { "|" + suit + "|" }, new[] { "2" }, ref message));
        }
    }
}
