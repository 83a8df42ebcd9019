/*
 * Drives Shopping_Car across simulated requests. A call writes its cart cookie to the current
 * response, Next starts a new request carrying that cookie, and a new Shopping_Car reads the cart
 * back from it. Normal, points, fixed-suit and do-it-yourself carts each keep their own cookie, so
 * only the named ones go forward. After each Next, HttpContext.Current is the context whose
 * response the next change writes to. Product_Largess is tested on its own, from its rule string.
 */
using System.Linq;
using System.Web;
using Selnotec.www.Rules.Product;
using Selnotec.www.Rules.Shopping;
using Selnotec.www.Rules.Struct;
using Xunit;

namespace Selnotec.www.Rules.Tests
{
    /// <summary>The cookie carts of Shopping_Car and the gift selection of Product_Largess.</summary>
    public class CartTests
    {
        private const string Url = "http://www.selnotec.com/shopping/cart.aspx";

        /// <summary>Starts the next request with the cookies that the last response wrote.</summary>
        private static Shopping_Car Next(HttpContext last, params string[] names)
        {
            // Only the named cookies go forward, so carts kept in other cookies start empty in the
            // new request.
            Web.Request(Url, names.Select(n => last.Response.Cookies[n]).ToArray());
            return new Shopping_Car();
        }

        [Fact]
        public void NormalCartAddEditDeleteAcrossRequests()
        {
            HttpContext context = Web.Request(Url);
            // Ids are trimmed and upper-cased.
            new Shopping_Car().AddCat("w1001a, W1002B", 2, "");
            Shopping_Car car = Next(context, "ShoppingCar");
            Assert.Equal("W1001A,W1002B", car.getProductData());

            // Next replaced the request, so the next change's cookies are read from
            // HttpContext.Current rather than from the old context.
            context = HttpContext.Current;
            // Adding an id already in the cart adds to its amount, 2 + 1 = 3, and replaces its
            // extra value with g5; the total is 3 + 2 = 5.
            car.AddCat("W1001A", 1, "g5");
            car = Next(context, "ShoppingCar");
            ShoppingRow[] rows = car.getShoppingCar_Object();
            Assert.Equal(3, rows[0].OrderAmount);
            Assert.Equal("g5", rows[0].RefVaule);
            Assert.Equal(5, car.getShoppingCount());

            // A quantity below zero is kept in the cookie but dropped when the cart is read.
            context = HttpContext.Current;
            car.EditCatQty("W1002B,NOSUCH", "-1,4");
            car = Next(context, "ShoppingCar");
            Assert.Equal(new[] { "W1001A" }, car.getProductIds());

            context = HttpContext.Current;
            car.DeleteCat("w1001a");
            car = Next(context, "ShoppingCar");
            // getProductData still lists W1002B, whose amount is -1, although getProductIds left
            // it out.
            Assert.Equal("W1002B", car.getProductData());

            // SetProductAmount and DeleteProduct take ids in any case and pass over ids not in the cart.
            context = Web.Request(Url);
            new Shopping_Car().AddCat("W1003C,W1004D", 1, "");
            car = Next(context, "ShoppingCar");
            context = HttpContext.Current;
            car.SetProductAmount("w1003c,NOSUCH", "4,1");
            car = Next(context, "ShoppingCar");
            context = HttpContext.Current;
            car.DeleteProduct("w1004d");
            car = Next(context, "ShoppingCar");
            Assert.Equal("W1003C", car.getProductData());
            // SetProductAmount sets the amount rather than adding to it: W1003C goes from 1 to 4,
            // not 5.
            Assert.Equal(4, car.getShoppingCount());
        }

        [Fact]
        public void PointsCartAddEditDelete()
        {
            HttpContext context = Web.Request(Url);
            new Shopping_Car().Point_AddCat("p2001a,p2002a", 1, "");
            Shopping_Car car = Next(context, "ShoppingCar_Point");
            Assert.Equal(new[] { "P2001A", "P2002A" }, car.getPointProductIds());

            context = HttpContext.Current;
            car.Point_EditCatQty("P2002A", "3");
            car = Next(context, "ShoppingCar_Point");
            // The edit sets the second item's amount to 3.
            Assert.Equal(3, car.Point_GetShoppingCar_Object()[1].OrderAmount);

            context = HttpContext.Current;
            car.Point_DeleteCat("P2001A");
            car = Next(context, "ShoppingCar_Point");
            Assert.Equal(new[] { "P2002A" }, car.getPointProductIds());
            // The points cart has its own cookie, so the normal cart of this request is empty.
            Assert.Equal("", new Shopping_Car().getProductData());

            context = HttpContext.Current;
            car.SetPointProductAmount("p2002a,NOSUCH", "2,1");
            car = Next(context, "ShoppingCar_Point");
            Assert.Equal(2, car.Point_GetShoppingCar_Object()[0].OrderAmount);
            context = HttpContext.Current;
            car.DeletePointProduct("p2002a");
            Assert.Empty(Next(context, "ShoppingCar_Point").getPointProductIds());
        }

        [Fact]
        public void FixedAndDiySuitsGetRowNumbersAndAreDeletedByRow()
        {
            HttpContext context = Web.Request(Url);
            Suits suit = new Suits { SuitCode = "s100", Srs = new[] { new ShoppingRow { ProductID = "W1001A", OrderAmount = 1 } } };
            new Shopping_Car().Suit_AddCat(suit);
            Shopping_Car car = Next(context, "ShoppingCar_Suit");
            context = HttpContext.Current;
            car.Suit_AddCat(suit);
            car = Next(context, "ShoppingCar_Suit");
            Suits[] suits = car.Suit_getShoppingCar_Object();
            // The same suit added twice is kept twice, numbered 1 and 2.
            Assert.Equal(new[] { 1, 2 }, suits.Select(s => s.intRow));
            Assert.Equal("S100", suits[0].SuitCode);
            context = HttpContext.Current;
            // Deleting row 1 removes the first copy; row 9 does not exist and changes nothing, and
            // the remaining copy keeps its number 2.
            car.Suit_DeleteCat("S100", 1);
            car.Suit_DeleteCat("S100", 9);
            car = Next(context, "ShoppingCar_Suit");
            Assert.Equal(2, car.Suit_getShoppingCar_Object().Single().intRow);

            context = HttpContext.Current;
            car.SelfSuit_AddCat(new Suits { SuitCode = "d7", Srs = new[] { new ShoppingRow { ProductID = "w1", OrderAmount = 1, TypeCode = "T" }, new ShoppingRow { ProductID = "w2", OrderAmount = 2, TypeCode = "K" } } });
            car = Next(context, "ShoppingCar_SelfSuit");
            Suits diy = car.SelfSuit_getShoppingCar_Object().Single();
            Assert.Equal("D7", diy.SuitCode);
            // Product ids are upper-cased, but each row's TypeCode is kept as given.
            Assert.Equal(new[] { "W1|T", "W2|K" }, diy.Srs.Select(r => r.ProductID + "|" + r.TypeCode));
            context = HttpContext.Current;
            car.SelfSuit_DeleteCat("d7", diy.intRow);
            car = Next(context, "ShoppingCar_SelfSuit");
            // An emptied DIY suit cart reads as null, not as an empty array.
            Assert.Null(car.SelfSuit_getShoppingCar_Object());
        }

        [Fact]
        public void GiftSelectionParsesAddsRemovesAndListsRules()
        {
            // Rules are separated by @, a rule id from its items by $, items by commas, and a code
            // from its amount by |.
            Product_Largess largess = new Product_Largess("12$A1|2,B2|1@15$C3|1");
            // Adding a gift already in rule 12 raises A1 from 2 to 3; rule 20 is new and is
            // flagged optional by the last argument.
            largess.AddLargess(12, "A1", false);
            largess.AddLargess(20, "D4", true);
            // Removing C3, the only gift of rule 15, drops that rule; rule 99 does not exist, so
            // nothing changes.
            largess.Dellargess(15, "C3");
            largess.Dellargess(99, "A1");
            Assert.Equal("12,20", largess.GerRuleIDs());
            // Largessstring is read after this call, which builds it from the current rules.
            largess.GetLargessstring();
            Assert.Equal("12$A1|3,B2|1@20$D4|1", largess.Largessstring);
            Assert.Equal("12$A1|3,B2|1@20$D4|1", largess.GerRuleIDsAndClothesCodes());
            Assert.True(largess.ThisLargess[1].IsOptional);
        }

        [Fact]
        public void CheckoutChoicesAndWarehouseKeptInCookies()
        {
            HttpContext context = Web.Request("http://www.shop.example/shopping/step2.aspx");
            Shopping_Car car = new Shopping_Car();
            car.Shopping_setPack(2, "生日快乐");
            car.Shopping_setAddress(31, 7);
            car.Shopping_setCashonDeliveryType("card");
            Product.Product.HouseCode_setCookie("0202");
            // The HouseCode cookie is scoped, with a leading dot, to the request host without its
            // first label.
            Assert.Equal(".shop.example", context.Response.Cookies["HouseCode"].Domain);
            // Within the same request the getter still returns 0101, because the new value only
            // arrives with the next request's cookies.
            Assert.Equal("0101", Product.Product.HouseCode_GetCookie());

            car = Next(context, "ShoppingCar_Pack", "ShoppingCar_Address", "CashonDeliveryTypeCookie", "HouseCode");
            string words = "";
            Assert.Equal(2, car.Shopping_getPack(ref words));
            Assert.Equal("生日快乐", words);
            Assert.Equal(31, car.Shopping_getAddress());
            // The address is kept as the two numbers joined by $.
            Assert.Equal("31$7", car.Shopping_getAddressobj());
            // The choice card reads back as 0.
            Assert.Equal(0, car.Shopping_getCashonDeliveryType());
            Assert.Equal("0202", Product.Product.HouseCode_GetCookie());
        }
    }
}
