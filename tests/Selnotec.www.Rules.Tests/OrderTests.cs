/*
 * Integration tests for order rules against the shared test database, a local awards service and a
 * local recorder that logs outgoing HTTP calls. The helpers create unique orders, users and codes.
 * The shared Random is always used under a lock on itself. Most tests call Web.Request first,
 * because the rules read cookies from the current HttpContext or write cookies to it. Later
 * assertions read back rows, response cookies or recorded requests. The recorder is polled,
 * because several postbacks are sent asynchronously.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Security;
using Selnotec.PMethod.Sql;
using Selnotec.www.Rules.Activities;
using Selnotec.www.Rules.SelnotecXml.Awards;
using Selnotec.www.Rules.Shopping;
using Xunit;
using Detail = Selnotec.www.DatasInfo.DataLayer.DataClasses.OrderDetail;
using Form = Selnotec.www.DatasInfo.DataLayer.DataClasses.OrderForm;

namespace Selnotec.www.Rules.Tests
{
    /// <summary>Orders, delivery, payment, prizes, VIP orders, old campaigns, partners and affiliate postbacks (stand-ins of run.sh).</summary>
    public class OrderTests
    {
        /// <summary>
        /// Random is not thread-safe, so every draw from this shared instance is made inside lock
        /// (Rnd).
        /// </summary>
        private static readonly Random Rnd = new Random();

        private static void Exec(string sql, params object[] values)
        {
            DatabaseTests.Exec("DBCONNSTR", sql, values);
        }

        private static string Code(string prefix)
        {
            // The prefix is followed by eight uppercase hex digits, for example "G" plus eight
            // digits. Some callers cut the result shorter with Substring.
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
        }

        private static long NewOrder(int userID, string userName, double price)
        {
            // The code is 8000000000 plus a random value from 1 to int.MaxValue − 1, so it is
            // always above the Int32 range and needs a long. The order is stored with status 0,
            // warehouse 0101 and transfer price 10.
            long code;
            lock (Rnd) code = 8000000000L + Rnd.Next(1, int.MaxValue);
            Exec("insert into OrderForm (FormCode, UserID, UserName, UserTrueName, Price, TransferPrice, HouseCode, Status, PostTime) values (@p0, @p1, @p2, N'张三', @p3, 10, '0101', 0, getdate())",
                code, userID, userName, price);
            return code;
        }

        private static int NewUser(int sourceID)
        {
            // The user name is unique, so the identity UserID can be read back by name after the
            // insert.
            string name = Code("u") + "@mail.example";
            Exec("insert into Users (UserName, SourceID) values (@p0, @p1)", name, sourceID);
            return Convert.ToInt32(DatabaseTests.Scalar("select UserID from Users where UserName = @p0", name));
        }

        /// <summary>What the outbound recorder (stubs/Outbound) got that contains text, waiting for asynchronous posts.</summary>
        private static string[] Recorded(string text, int atLeast = 1)
        {
            string[] got = new string[0];
            // The increment clause both counts and sleeps, so the first query is sent at once and
            // each miss waits 100 ms, for up to 50 tries. The recorder answers with one line per
            // request: method, URL and body, separated by tabs.
            for (int i = 0; i < 50 && got.Length < atLeast; i++, Thread.Sleep(100))
                got = new WebClient().DownloadString("http://127.0.0.1:18081/requests?find=" + Uri.EscapeDataString(text))
                    .Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            return got;
        }

        [Fact]
        public void OrderIsReadFromOrdersThenFromHistoryAndAnUnknownOneIsNull()
        {
            long code = NewOrder(42, "buyer42", 199);
            Form form = OrderForm1.Select(code);
            Assert.Equal("buyer42", form.UserName);
            Assert.Equal(199d, form.Price);
            // This order exists only in the history table OrderForm1, yet OrderForm1.Select still
            // finds it. Code + 2 exists in neither table.
            Exec("insert into OrderForm1 (FormCode, UserID, UserName, Price) values (@p0, 43, 'old43', 88)", code + 1);
            Assert.Equal("old43", OrderForm1.Select(code + 1).UserName);
            Assert.Null(OrderForm1.Select(code + 2));
        }

        [Fact]
        public void OrderLinesTakeTheCentsOfEachWarehouseGiftPackAndChosenGifts()
        {
            Detail gift = new Detail { ProductName = "帽子（赠品）", SellPrice = 0, OrderAmount = 1 };
            Detail a = new Detail { ProductName = "衬衫", SellPrice = 60, OrderAmount = 1 };
            Detail b = new Detail { ProductName = "袜子", SellPrice = 20, OrderAmount = 2 };
            OrderFormList first = new OrderFormList { housecode = "0101", price = 100.37, adetail = new ArrayList { gift, a, b } };
            Detail c = new Detail { ProductName = "长裤", SellPrice = 45, OrderAmount = 1 };
            OrderFormList second = new OrderFormList { housecode = "0202", price = 50, adetail = new ArrayList { c } };
            List<OrderFormList> lists = new List<OrderFormList> { first, second };
            Form form = new Form { TransferPrice = 10 };
            double all = 0;
            // The first warehouse's paid lines sum to 60 + 2 × 20 = 100, and its price of 100.37
            // is cut to 100 with 0.37 kept as PremiumPartPrice. The 0.37 is spread over the paid
            // lines: each of b's two pieces carries 0.07, 0.14 in all, and a carries the other
            // 0.23. The free gift carries nothing, and the whole-number second warehouse is left
            // as it is.
            Shopping_Car.Shopping_Step6_Price(ref form, ref lists, 1, ref all, 0, 0);
            Assert.Equal(100d, Math.Round(first.price, 2));
            Assert.Equal(0.37, first.PremiumPartPrice, 2);
            Assert.Equal(0d, gift.Discount);
            Assert.Equal(0.23, a.Discount, 2);
            Assert.Equal(0.07, b.Discount, 2);
            Assert.Equal(50d, second.price);
            Assert.Equal(0d, c.Discount);

            ArrayList lines = new ArrayList();
            // With the third argument 0 no pack lines are added. With 1, two fixed detail lines
            // are appended: 00000004 × 3 and 00000003 × 2.
            Shopping_Car.Shopping_Step6_Pack(ref lines, 3, 0, 7);
            Assert.Empty(lines);
            Shopping_Car.Shopping_Step6_Pack(ref lines, 3, 1, 7);
            Assert.Equal(new[] { "00000004|3", "00000003|2" }, lines.Cast<Detail>().Select(d => d.ProductCode + "|" + d.OrderAmount));

            string product = Code("G"), house = Code("H").Substring(0, 6);
            int rule;
            lock (Rnd) rule = Rnd.Next(100000, int.MaxValue);
            Exec("insert into Product (ProductCode, ProductName, Unit) values (@p0, N'手套', N'双')", product);
            Exec("insert into Clothes (ClothesCode, ProductCode, Size) values (@p0, @p1, 'M')", product + "M", product);
            Exec("insert into Clothes (ClothesCode, ProductCode, Size) values (@p0, @p1, 'L')", product + "L", product);
            Exec("insert into Storage (ProductCode, HouseCode, ForOrder) values (@p0, @p1, 4)", product + "M", house);
            // The rule prices size M at 9.9 and size L at 5. Only M has a Storage row in the new
            // house.
            Exec("insert into SP_Rules_Largess (RulesID, ProductID, Price) values (@p0, @p1, 9.9)", rule, product + "M");
            Exec("insert into SP_Rules_Largess (RulesID, ProductID, Price) values (@p0, @p1, 5)", rule, product + "L");
            // The NotMustHasSKU cookie holds "rule$code|amount,code|amount". Here it asks for two
            // M and one L.
            Web.Request("http://www.selnotec.com/shopping/step6.aspx", new HttpCookie("NotMustHasSKU", HttpUtility.UrlEncode(rule + "$" + product + "M|2," + product + "L|1")));
            double money = 100, largess = 0;
            // Only the M line is appended, after the two pack lines. Worked totals: money 100 + 2
            // × 9.9 = 119.8 and largess 2 × 9.9 = 19.8. The L line, which has no stock row in this
            // house, is not added.
            new Shopping_Car().Addodetail(ref lines, new Form { FormCode = 7, HouseCode = house }, ref money, ref largess);
            Detail chosen = lines.Cast<Detail>().Last();
            Assert.Equal(3, lines.Count);
            Assert.Equal(product + "M|2|9.9|" + rule + "|手套( 特惠品 )", chosen.ProductCode + "|" + chosen.OrderAmount + "|" + chosen.SellPrice + "|" + chosen.SuitRowNo + "|" + chosen.ProductName);
            Assert.Equal(119.8, money, 2);
            Assert.Equal(19.8, largess, 2);
        }

        [Fact]
        public void DeliveryWarehouseAndCourierForAnAddressAndNoneForAnAreaWithoutDelivery()
        {
            int p;
            // Ids are multiples of 1000, so p, p+100, p+101 and p+102 do not collide with another
            // run's region ids.
            lock (Rnd) p = Rnd.Next(1000, 9999) * 1000;
            string province = "省" + p, city = "市" + p, area = "区" + p, bare = "乡" + p;
            Exec("insert into Province (ProvinceID, Province) values (@p0, @p1)", p, province);
            Exec("insert into City (CityID, CityName, father) values (@p0, @p1, @p2)", p + 100, city, p);
            Exec("insert into ExpressCompany (ExpressCompanyID, CompanyName, IsOwn) values (@p0, N'自营', 1)", p);
            Exec("insert into Area (AreaID, Area, father, ExpressCompanyID) values (@p0, @p1, @p2, @p3)", p + 101, area, p + 100, p);
            Exec("insert into Area (AreaID, Area, father) values (@p0, @p1, @p2)", p + 102, bare, p + 100);
            // Storehouse A1 is tied to area p+101. P1 is tied to the province id p, which is the
            // fallback for an area of that province that has no storehouse of its own.
            Exec("insert into AreaStorehouse (AreaID, HouseCode) values (@p0, 'A1'), (@p1, 'P1')", p + 101, p);
            Exec("insert into [transfer] (Transferway) values (@p0)", "快递" + p);
            Exec("insert into areatransfer (AreaID, TransferID) select @p0, TransferID from [transfer] where Transferway = @p1", p + 101, "快递" + p);

            DataTable ways = Transfer.Select((p + 101).ToString());
            Assert.Equal("快递" + p, ways.Rows.Cast<DataRow>().Single()["Transferway"]);
            // A lookup by province, city and area names finds the same transfer row as a lookup by
            // area id.
            Assert.Equal(ways.Rows[0]["TransferID"], Transfer.Select(province, city, area).Rows.Cast<DataRow>().Single()["TransferID"]);
            Assert.Equal("快递" + p, Transfer.Select_ID(ways.Rows[0]["TransferID"].ToString()).Transferway);
            Assert.Equal(p, Transfer.Select_ExpressCompanyID(province, city, area));
            Assert.True(Transfer.Check_ExpressCompany(p));
            Assert.Equal("A1", Transfer.Select_Housecode(province, city, area));
            // The arguments are province, area, city and address. For 上海 the city repeats the
            // province and appears only once. An address that already begins with its province,
            // city and area is returned unchanged.
            Assert.Equal("上海浦东新区世纪大道1号", Transfer.Check_Address("上海", "浦东新区", "上海", "世纪大道1号"));
            Assert.Equal("浙江杭州上城区解放路1号", Transfer.Check_Address("浙江", "上城区", "杭州", "浙江杭州上城区解放路1号"));

            // The bare area has no courier, no transfer and no storehouse. The lookups give no
            // rows, null and 0, and the storehouse falls back to the province's P1. An unknown
            // province gets 0101.
            Assert.Empty(Transfer.Select((p + 102).ToString()).Rows);
            Assert.Empty(Transfer.Select(province, city, bare).Rows);
            Assert.Null(Transfer.Select_ID("-1"));
            Assert.Equal(0, Transfer.Select_ExpressCompanyID(province, city, bare));
            Assert.False(Transfer.Check_ExpressCompany(-1));
            Assert.Equal("P1", Transfer.Select_Housecode(province, city, bare));
            Assert.Equal("0101", Transfer.Select_Housecode("无省" + p, "无市", "无区"));
        }

        [Fact]
        public void PaymentMethodsOnlinePaymentAndTheFirstOrderVoucher()
        {
            string id = Code("Z").Substring(0, 6), online = Code("Q").Substring(0, 5);
            Exec("insert into Payments (PaymentTypeID, PaymentName) values (@p0, N'网银')", id);
            // Code 07 is added only if it is missing. It is then absent from Payments.Select(),
            // which shows that this listing leaves it out.
            Exec("insert into Payments (PaymentTypeID, PaymentName) select '07', N'内部' where not exists (select 1 from Payments where PaymentTypeID = '07')");
            Exec("insert into w_Online_Payment (PaymentTypeID, PaymentName) values (@p0, N'网银')", online);
            DataTable all = Payments.Select();
            Assert.Contains(all.Rows.Cast<DataRow>(), r => (string)r["PaymentTypeID"] == id);
            Assert.DoesNotContain(all.Rows.Cast<DataRow>(), r => (string)r["PaymentTypeID"] == "07");
            Assert.Equal("网银", Payments.Select(id).PaymentName);
            // A code that matches no row, even one containing quotes, returns null.
            Assert.Null(Payments.Select("x' or '1'='1"));
            Assert.True(Config.PayMentcheck(online));
            Assert.False(Config.PayMentcheck("NONE"));

            int newcomer = NewUser(104), other = NewUser(7), buyer = NewUser(104);
            NewOrder(buyer, "b", 50);
            // The voucher check is true only for a source-104 user with no orders and an amount of
            // at least 300. It is false at 299.99, for source 7, for a source-104 user who already
            // has an order, and for user id 0.
            Assert.True(Payments.SytenoPrice(newcomer, 300));
            Assert.False(Payments.SytenoPrice(newcomer, 299.99));
            Assert.False(Payments.SytenoPrice(other, 500));
            Assert.False(Payments.SytenoPrice(buyer, 500));
            Assert.False(Payments.SytenoPrice(0, 500));
        }

        [Fact]
        public void PrizesInStockGoOnTheOrderOnceAndOthersStayOff()
        {
            int user;
            lock (Rnd) user = Rnd.Next(200000, 900000);
            string inStock = Code("W") + "M", none = Code("W") + "L";
            // Both sizes belong to one PRIZE product, but only the M code has stock: 5 in
            // warehouse 0101.
            Exec("insert into Clothes (ClothesCode, ProductCode) values (@p0, 'PRIZE'), (@p1, 'PRIZE')", inStock, none);
            Exec("insert into Storage (ProductCode, HouseCode, ForOrder) values (@p0, '0101', 5)", inStock);
            WebClient awards = new WebClient();
            foreach (string sku in new[] { inStock, none })
                awards.DownloadString("http://127.0.0.1:18080/AwardsService.asmx/AddChangedAward?UserID=" + user + "&ProductCode=" + sku
                    + "&ProductName=Cap&Sizes=L&Unit=pc&Amount=1&Points=100&Status=1");

            Assert.Equal(2, Prize.GetNoForm(user).Length);
            ChangedAward[] found = new Shopping_Car().get_prize_ForOrder(user, "0101");
            // Sorting by "code != inStock" puts the stocked award first, because false sorts
            // before true. Status carries the warehouse stock: 5 for the stocked size and 0 for
            // the other.
            Assert.Equal(new[] { 5, 0 }, found.OrderBy(x => x.ProductCode != inStock).Select(x => x.Status));

            long code = NewOrder(user, "prize", 0);
            Prize.addprize(new Form { FormCode = code, UserID = user, HouseCode = "0101" });
            DataRow line = Selnotec.www.Rules.Else.OrderForm.select_OrderDetail(code).Rows.Cast<DataRow>().Single();
            // addprize writes only the stocked award as an order line. The line has price 0,
            // SuitRowNo -2019 and a suffix on its name.
            Assert.Equal(inStock + "|Cap( 积分奖品 )|-2019|0", line["ProductCode"] + "|" + line["ProductName"] + "|" + line["SuitRowNo"] + "|" + Convert.ToDouble(line["SellPrice"]));
            // The award without stock is still listed as having no order.
            Assert.Equal(none, Prize.GetNoForm(user).Single().ProductCode);
            Assert.False(Prize.AwardFollowOrder(inStock, code));
            Assert.False(Prize.AwardFollowOrder("NOSUCHPRIZE", code));
        }

        [Fact]
        public void VipOrderIsMarkedOnceAndOnlyForAKnownOrder()
        {
            int user = NewUser(0);
            long code = NewOrder(user, "vip", 300);
            // The first call marks the order and stores IsPoint true. A second call for the same
            // order, and a call for an unknown code, both return false.
            Assert.True(VipOrder.SetVipOrder(code, true, user));
            Assert.True(Convert.ToBoolean(DatabaseTests.Scalar("select IsPoint from w_Vip_Order where OrderCode = @p0", code)));
            Assert.False(VipOrder.SetVipOrder(code, false, user));
            Assert.False(VipOrder.SetVipOrder(code + 1, false, user));

            string product = Code("V");
            Exec("insert into w_Vip_Product (ProductCode) values (@p0)", product);
            Assert.True(VipOrder.IsVipProduct(product));
            // IsVipProduct needs an exact code match, so a longer code is not a VIP product.
            Assert.False(VipOrder.IsVipProduct(product + "X"));
        }

        private static DataTable CartRows(params object[] skuAmountPrice)
        {
            // Every column is added without a type, so all values are stored as strings.
            DataTable t = new DataTable();
            foreach (string c in new[] { "ClothesCode", "ProductCode", "OrderAmount", "Price", "SuitRowNo", "PForOrder" })
                t.Columns.Add(c);
            // Values come in triples of code, amount and price. ClothesCode and ProductCode both
            // get the code, SuitRowNo is "0" and PForOrder is 9. For example, ("A", 1, 99) gives
            // the row A, A, 1, 99, 0, 9.
            for (int i = 0; i < skuAmountPrice.Length; i += 3)
                t.Rows.Add(skuAmountPrice[i], skuAmountPrice[i], skuAmountPrice[i + 1], skuAmountPrice[i + 2], "0", 9);
            return t;
        }

        private static string Prices(DataTable t)
        {
            // Each row is written as its first code letter, ":", price, "/" and SuitRowNo, for
            // example "S:200/-7".
            return string.Join(",", t.Rows.Cast<DataRow>().Select(r => r["ClothesCode"].ToString().Substring(0, 1) + ":" + Convert.ToDouble(r["Price"]) + "/" + r["SuitRowNo"]));
        }

        [Fact]
        public void OldCampaignsChangeCartRowsOnlyWhenTheirConditionsHold()
        {
            string shoe = Code("S"), skirt = Code("K"), top = Code("T");
            Exec("insert into Clothes (ClothesCode, ProductCode) values (@p0, @p1)", shoe + "40", shoe);
            Exec("insert into Clothes (ClothesCode, ProductCode) values (@p0, @p1)", top + "M", top);
            Exec("delete from Cart_SalesCodes where Kind in ('0727', '0408', 'TenPay')");
            // The 0727 kind lists the shoe, the 0408 kind pairs the skirt with the top, and the
            // TenPay kind lists the top. All three kinds are cleared first, so only these rows
            // apply.
            Exec("insert into Cart_SalesCodes (Kind, Codes, SuitCodes, IsPromotion, Price, SuitRowNo) values ('0727', @p0, '', 1, 100, -7), ('0408', @p1, @p2, 1, 90, -8), ('TenPay', @p2, '', 0, 0, 0)",
                shoe, skirt, top);
            Shopping_Car car = new Shopping_Car();
            Web.Request("http://www.selnotec.com/shopping/cart.aspx", new HttpCookie("Paymentcookie", "14"));

            DataTable rows = CartRows(shoe + "40", 2, 300, skirt + "S", 1, 200, top + "M", 1, 160);
            DataSet suits = new DataSet(), selfSuits = new DataSet();
            car.Shopping_Sales(ref suits, ref rows, ref selfSuits, null);
            car.Sales_TenPay_60(ref rows);
            // With payment cookie 14, the shoe goes from 300 to 200 and is tagged -7, the skirt
            // stays at 200, and the top goes from 160 to 10 and is tagged -8.
            Assert.Equal("S:200/-7,K:200/0,T:10/-8", Prices(rows));
            Assert.True(car.Select_TenPay_Product(rows));

            DataTable clothes = CartRows("11010M", 1, 200, "513101M", 1, 300);
            car.Sales_Promotion_60(suits, ref clothes, selfSuits);
            // With 11010M in the cart, the 513101M row drops from 300 to 210.
            Assert.Equal("1:200/0,5:210/0", Prices(clothes));
            Assert.True(car.Selse_NoLogin_68(CartRows("1111A", 1, 99)));
            Assert.False(car.CheckIsfirst68(CartRows("6510A", 1, 99)));

            // A 68 row short of stock takes one piece off another eligible row.
            DataTable short68 = CartRows("1111AAA", 12, 68, "1911BBB", 3, 120);
            short68.Rows[0]["SuitRowNo"] = "-4";
            car.CheckFor68(ref short68);
            Assert.Equal("1:68/-4,1:68/-4,1:120/0", Prices(short68));
            // The result has three rows. A new one-piece 68/-4 row comes first, the twelve-piece
            // 68 row stays, and the 120 row drops from 3 pieces to 2. Both codes start with 1, so
            // Prices cannot show which code the new row carries.
            Assert.Equal("1,12,2", string.Join(",", short68.Rows.Cast<DataRow>().Select(r => r["OrderAmount"])));
        }

        [Fact]
        public void OldCampaignsLeaveRowsAloneWithoutTheirConditionsOrPastTheirDates()
        {
            string shoe = Code("S");
            Exec("insert into Clothes (ClothesCode, ProductCode) values (@p0, @p1)", shoe + "40", shoe);
            Exec("delete from Cart_SalesCodes where Kind in ('0727', '0408')");
            // The 0408 kind names NOSKIRT, which is not in the cart, and the payment cookie is 01.
            Exec("insert into Cart_SalesCodes (Kind, Codes, SuitCodes, IsPromotion, Price, SuitRowNo) values ('0727', @p0, '', 1, 100, -7), ('0408', 'NOSKIRT', 'T', 1, 90, -8)", shoe);
            Shopping_Car car = new Shopping_Car();
            Web.Request("http://www.selnotec.com/shopping/cart.aspx", new HttpCookie("Paymentcookie", "01"));

            DataTable rows = CartRows(shoe + "40", 1, 300, "TX1", 1, 160, "512111A", 2, 150, "1111A", 1, 120);
            DataSet suits = new DataSet(), selfSuits = new DataSet();
            car.Shopping_Sales(ref suits, ref rows, ref selfSuits, null);
            car.Sales_TenPay_60(ref rows);
            // Sales_OldUser_99 and Sales_Promotion_68 each get a fresh user with source 0.
            car.Sales_OldUser_99(ref rows, NewUser(0));
            car.Sales_Promotion_68(ref rows, NewUser(0));
            car.Sales_T_shirt_60(suits, ref rows, selfSuits);
            Assert.Equal(4, rows.Rows.Count);
            // All four rows keep their prices of 300, 160, 150 and 120.
            Assert.Equal("300,160,150,120", string.Join(",", rows.Rows.Cast<DataRow>().Select(r => Convert.ToDouble(r["Price"]))));
            Assert.True(Shopping_Car.CheckedIsCardPay(suits, selfSuits, rows));
            Assert.Equal("", API.API_WebRulesListS(500));
            Assert.Equal("", API.API_WebRulesListS_Eles(500));

            DataTable clothes = CartRows("21010M", 1, 200, "513101M", 1, 300);
            car.Sales_Promotion_60(suits, ref clothes, selfSuits);
            // With 21010M in place of 11010M, the 513101M row keeps its price of 300.
            Assert.Equal(300d, Convert.ToDouble(clothes.Rows[1]["Price"]));
        }

        [Fact]
        public void PartnerEmailCookieAndPartnerRecord()
        {
            Web.Request("http://www.shop.example/union/login.aspx");
            Assert.Equal("", UnionUser.Get_Cooperate_Email());
            UnionUser.Set_Cooperate_Email("buyer@mail.example");
            HttpCookie set = HttpContext.Current.Response.Cookies["Cooperate_Email"];
            // The cookie domain is the request host with its first label replaced by a leading
            // dot.
            Assert.Equal("buyer@mail.example|.shop.example", set.Value + "|" + set.Domain);
            Web.Request("http://www.shop.example/union/login.aspx", new HttpCookie("Cooperate_Email", "buyer@mail.example"));
            Assert.Equal("buyer@mail.example", UnionUser.Get_Cooperate_Email());

            string source = Code("src");
            Exec("insert into w_Cooperate_User (Source, CooperateName) values (@p0, N'合作网站')", source);
            Assert.Equal("合作网站", UnionUser.GetCooperateUserInfo(source)["CooperateName"]);
            // An unknown partner source gives null, not an empty row.
            Assert.Null(UnionUser.GetCooperateUserInfo(source + "x"));
        }

        [Fact]
        public void AffiliateIsRememberedStampedAndEachPostbackReachesItsPartner()
        {
            string aff = Code("aff");
            int user = NewUser(0);
            long code = NewOrder(user, "buyer", 260);
            // The two detail lines, 2 × 80 and 1 × 100, add up to the order price of 260.
            Exec("insert into OrderDetail (FormCode, ProductCode, OrderAmount, SellPrice) values (@p0, 'A1', 2, 80), (@p0, 'B2', 1, 100)", code);
            Exec("insert into Source_Feedback (Source, Url) values (@p0, 'http://unionadmin.selnotec.com/order_observer.aspx')", aff);

            Web.Request("http://www.selnotec.com/?source=" + aff);
            WebSourceCookie.WebSource_setCookie(aff, "M" + code);
            HttpCookie set = HttpContext.Current.Response.Cookies["WebSource"];
            Assert.Equal(aff + "$M" + code + "|.selnotec.com", set.Value + "|" + set.Domain);
            // The affiliate cookie holds "source$sub-id" and expires between 23 and 24 hours from
            // now.
            Assert.InRange(set.Expires, DateTime.Now.AddHours(23), DateTime.Now.AddDays(1));

            Web.Request("http://www.selnotec.com/shopping/ok.aspx", new HttpCookie("WebSource", set.Value), new HttpCookie("WebSourceId", "12"));
            // getCookieID reads WebSourceId, and Cookie_SplitMulti_Name returns the part of
            // WebSource before "$".
            Assert.Equal(12, WebSourceCookie.getCookieID());
            Assert.Equal(aff, WebSourceCookie.Cookie_SplitMulti_Name());
            Assert.True(WebSourceCookie.Update_Order_WebSource(aff, "M" + code, code));
            Assert.True(WebSourceCookie.Update_User_WebSource(aff, "M" + code, user));
            Form form = OrderForm1.Select(code);
            // Both updates stamp the affiliate name and the sub-id on the order and on the user.
            Assert.Equal(aff + "$M" + code, form.WebSourceUserName + "$" + form.WebSourceSon_UserName);
            Assert.Equal("M" + code, Users.Users.Select(user).WebSourceSon_UserName);

            WebSourceCookie.WebClient(form, "");
            WebSourceCookie.WebClient_Linktech(form, "A1", "c1", "260", "3");
            WebSourceCookie.WebClient_WeiYi(form, "A1", "c1", "260", "3");
            WebSourceCookie.etepv_Send(form);
            WebSourceCookie.eqf_Send(form);
            WebSourceCookie.payease_Send(form);
            WebSourceCookie.darwin_Send(form);
            // The sign parameter is the FormsAuthentication MD5 of the order code followed by a
            // fixed key string.
            string sign = FormsAuthentication.HashPasswordForStoringInConfigFile(code + "SIGN_SECRET_PLACEHOLDER", "md5");
            Assert.Equal("POST\thttp://unionadmin.selnotec.com/order_observer.aspx?formcode=" + code + "&sign=" + sign + "\t ", Recorded("formcode=" + code).Single());
            // The observer post and six partner postbacks make seven recorded requests carrying
            // the order code. The count of exactly 7 shows that nothing else was sent for this
            // order.
            string[] got = Recorded(code.ToString(), 7);
            Assert.Contains(got, r => r.StartsWith("POST\thttp://service.linktech.cn/purchase_cps.php?a_id=M" + code + "&o_cd=" + code) && r.EndsWith("\tSelnotecSourceISunInfo=selnotec"));
            Assert.Contains(got, r => r.StartsWith("POST\thttp://track.weiyi.com/orderpush.aspx?") && r.Contains("&ostat=0&cid=M" + code + "&oid=" + code));
            Assert.Contains(got, r => r.StartsWith("GET\thttp://www.pv.com.cn/interface/selnotec.php?") && r.Contains("&member=M" + code + "&oid=" + code + "&pid=A1&num=3&price=80&amount=260"));
            // %7C is decoded to "|" so the checks can match the product codes and amounts of the
            // two detail lines, joined by "||": A1||B2 and 2||1.
            Assert.Contains(got, r => r.StartsWith("GET\thttp://eacs.eqifa.com/selnotec/selnotec.asp?SourceSunInfo=M" + code) && r.Replace("%7C", "|").Contains("&order_no=" + code)
                && r.Replace("%7C", "|").Contains("&order_product_no=A1||B2&order_amount=2||1"));
            Assert.Contains(got, r => r.StartsWith("GET\thttp://172.20.107.237/user/account/orderReturnSelnotec.jsp?JOINPARA=M" + code + "&ORDERID=" + code + "&ORDERMONEY=260"));
            Assert.Contains(got, r => r.StartsWith("POST\thttp://www.clickvalue.cn/ad/ad/selnotec.php?subid=M" + code + "&orderid=" + code));
            Assert.Equal(7, got.Length);
        }

        [Fact]
        public void UnknownAffiliateGetsNoPostbackAndARefusedOneIsPassedOn()
        {
            Web.Request("http://www.selnotec.com/shopping/ok.aspx", new HttpCookie("WebSource", "old$1"));
            WebSourceCookie.WebSource_setCookie("new", "2");
            Assert.Equal("new$2", HttpContext.Current.Response.Cookies["WebSource"].Value);
            Web.Request("http://www.selnotec.com/shopping/ok.aspx", new HttpCookie("WebSource", "new$2"));
            // If the request already carries "new$2", setting the same value writes no cookie,
            // whereas a different earlier value is overwritten.
            WebSourceCookie.WebSource_setCookie("new", "2");
            Assert.Empty(HttpContext.Current.Response.Cookies.AllKeys);
            Assert.Equal(0, WebSourceCookie.getCookieID());

            long code = NewOrder(1, "nobody", 99);
            Assert.False(WebSourceCookie.Update_Order_WebSource("x", "y", code + 1));
            Form form = new Form { FormCode = code, WebSourceUserName = Code("unknown"), Price = 99 };
            // A source with no Source_Feedback row writes no cookie and, as the count of two
            // recorded requests below shows, posts nothing for this order.
            WebSourceCookie.Source_Feedback(form);
            Assert.Empty(HttpContext.Current.Response.Cookies.AllKeys);

            Web.Request("http://www.selnotec.com/shopping/ok.aspx");
            Assert.Equal("", WebSourceCookie.Cookie_SplitMulti_Sun());
            Web.Request("http://www.selnotec.com/shopping/ok.aspx", new HttpCookie("WebSource", "eqf$"));
            // The WebSource cookie "eqf$" has an empty part after "$", so SourceSunInfo is sent
            // empty.
            WebSourceCookie.eqf_Send(form);
            string[] got = Recorded(code.ToString(), 2);
            Assert.Equal(2, got.Length);
            Assert.StartsWith("GET\thttp://eacs.eqifa.com/selnotec/selnotec.asp?SourceSunInfo=&", got[0]);
            Assert.StartsWith("POST\thttp://www.selnotec.com/WebSource/PV_WebClient.aspx?Url=", got[1]);
            // The second request goes to the shop's PV_WebClient page. Its Url parameter,
            // URL-decoded, equals the value eqf_Send stored in the czbzyl response cookie.
            Assert.Equal(HttpContext.Current.Response.Cookies["czbzyl"].Value, HttpUtility.UrlDecode(got[1].Split('\t')[1].Split(new[] { "Url=" }, StringSplitOptions.None)[1]));
        }
    }
}
