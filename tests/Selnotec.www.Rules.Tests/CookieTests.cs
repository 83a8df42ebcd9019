/*
 * Checks the cookie helpers that carry shopping state from one request to the next. CookieHelper
 * encodes values and scopes them to a domain. ShoppingCookie stores the checkout choices.
 * ShoppingCartSerializer defines the text format for cart rows and suits. Values are written to
 * one simulated request's response cookies and then sent back as request cookies on a new request,
 * where the read helpers find them. The serializer tests need no request and check both the format
 * and how malformed parts are dropped.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Selnotec.www.Rules.Shopping;
using Selnotec.www.Rules.Struct;
using Xunit;

namespace Selnotec.www.Rules.Tests
{
    public class CookieTests
    {
        [Fact]
        public void CookieHelperEncodesScopesAndReadsBack()
        {
            HttpContext context = Web.Request("http://www.selnotec.com/cart.aspx");
            CookieHelper.WriteCookie("Cart", "15020200101|2$中文", DateTime.Now.AddDays(1));
            HttpCookie written = context.Response.Cookies["Cart"];
            // A host in the shop's domain gets a cookie scoped to the parent domain with a leading
            // dot. The value is URL-encoded, so the separators and the Chinese text reach the
            // browser as escapes.
            Assert.Equal(".selnotec.com", written.Domain);
            Assert.Equal(HttpUtility.UrlEncode("15020200101|2$中文"), written.Value);

            Web.Request("http://www.selnotec.com/cart.aspx", new HttpCookie("Cart", written.Value));
            // ReadCookie decodes the value by default, and passing false returns the raw encoded
            // value. A cookie that was not sent reads as an empty string.
            Assert.Equal("15020200101|2$中文", CookieHelper.ReadCookie("Cart"));
            Assert.Equal(written.Value, CookieHelper.ReadCookie("Cart", false));
            Assert.Equal("", CookieHelper.ReadCookie("Missing"));
        }

        [Fact]
        public void CookieHelperLeavesOtherHostsHostOnlyAndRemovesWithAPastDate()
        {
            HttpContext context = Web.Request("http://localhost/cart.aspx");
            // On another host no domain is set, so the cookie stays with that host. Passing false
            // stores the value unencoded, space included.
            CookieHelper.WriteCookie("Cart", "a b", false);
            Assert.Null(context.Response.Cookies["Cart"].Domain);
            Assert.Equal("a b", context.Response.Cookies["Cart"].Value);

            context = Web.Request("http://www.selnotec.com/cart.aspx");
            // RemoveCookie overwrites the cookie with an empty value and an expiry in the past,
            // which is what makes a browser drop it.
            CookieHelper.RemoveCookie("Cart");
            Assert.True(context.Response.Cookies["Cart"].Expires < DateTime.Now);
            Assert.Equal("", context.Response.Cookies["Cart"].Value);
        }

        [Fact]
        public void CheckoutChoicesKeptInCookies()
        {
            HttpContext context = Web.Request("http://www.selnotec.com/shopping/step2.aspx");
            // The stored card value is joined with $ and puts the fourth argument first, then the
            // number, password, amount and last argument. The bank value likewise reads true$20.
            ShoppingCookie.Shopping_setCard("C001", "pw", 50.5, "true", "2");
            ShoppingCookie.Shopping_setBank(20, "true");
            ShoppingCookie.Shopping_set_ForOrder_log();
            HttpCookie card = context.Response.Cookies["CardInfo"];
            Assert.Equal("true$C001$pw$50.5$2", card.Value);
            Assert.Equal(".selnotec.com", card.Domain);
            // The card number and password stay out of page scripts and end with the browser session.
            Assert.True(card.HttpOnly);
            Assert.Equal(DateTime.MinValue, card.Expires);

            // The new request sends back the three response cookies. Each getter returns its
            // stored text unchanged, and the order-log flag reads yes.
            Web.Request("http://www.selnotec.com/shopping/step3.aspx", card, context.Response.Cookies["BankInfo"], context.Response.Cookies["ForOrder_log"]);
            Assert.Equal("true$C001$pw$50.5$2", ShoppingCookie.Shopping_getCard());
            Assert.Equal("true$20", ShoppingCookie.Shopping_getBank());
            Assert.Equal("yes", ShoppingCookie.Shopping_get_ForOrder_log());
        }

        [Fact]
        public void CheckoutChoicesAreEmptyWhenNotChosenOrDeleted()
        {
            HttpContext context = Web.Request("http://www.selnotec.com/shopping/step3.aspx");
            // When no such cookies are sent, both getters return empty strings rather than null.
            Assert.Equal("", ShoppingCookie.Shopping_getCard());
            Assert.Equal("", ShoppingCookie.Shopping_getBank());
            // Deleting the card uses the same past-expiry, empty-value overwrite as RemoveCookie.
            ShoppingCookie.Del_Shopping_Card();
            Assert.True(context.Response.Cookies["CardInfo"].Expires < DateTime.Now);
            Assert.Equal("", context.Response.Cookies["CardInfo"].Value);
        }

        [Fact]
        public void CartRowsAndSuitsRoundTrip()
        {
            var rows = new List<ShoppingRow> { new ShoppingRow { ProductID = "15020200101", OrderAmount = 2 }, new ShoppingRow { ProductID = "15020200102", OrderAmount = 1 } };
            // Each row is written as ProductID|amount, and rows are joined by $.
            string cart = ShoppingCartSerializer.SerializeShoppingRows(rows);
            Assert.Equal("15020200101|2$15020200102|1", cart);
            // An optional third |-part is read into RefVaule. A row without one gets an empty
            // string, not null.
            List<ShoppingRow> back = ShoppingCartSerializer.DeserializeShoppingRows(cart + "|ref");
            Assert.Equal(new[] { "15020200101", "15020200102" }, back.ConvertAll(r => r.ProductID).ToArray());
            Assert.Equal(2, back[0].OrderAmount);
            Assert.Equal("", back[0].RefVaule);
            Assert.Equal("ref", back[1].RefVaule);

            var suits = new List<Suits> { new Suits { SuitCode = "S1", intRow = 3, Items = new List<ShoppingRow> { new ShoppingRow { ProductID = "15020200101", OrderAmount = 2, TypeCode = "A" }, new ShoppingRow { ProductID = "15020200102", OrderAmount = 1 } } } };
            string suit = ShoppingCartSerializer.SerializeSuit(suits);
            // A suit is written as code|row count@items, with the items separated by commas as
            // ProductID|amount and an optional |TypeCode. An item with no type code reads back as
            // null.
            Assert.Equal("S1|3@15020200101|2|A,15020200102|1", suit);
            Suits parsed = ShoppingCartSerializer.DeserializeSuit(suit)[0];
            Assert.Equal("S1", parsed.SuitCode);
            Assert.Equal(3, parsed.intRow);
            Assert.Equal("A", parsed.Items[0].TypeCode);
            Assert.Null(parsed.Items[1].TypeCode);
        }

        [Fact]
        public void MalformedCartPartsAreDropped()
        {
            // A part is dropped when its amount is not a number, is negative or is missing. An
            // amount of zero is kept, so of the four parts only D survives.
            List<ShoppingRow> rows = ShoppingCartSerializer.DeserializeShoppingRows("A|x$B|-1$C$D|0");
            Assert.Single(rows);
            Assert.Equal("D", rows[0].ProductID);
            // A null list serializes to an empty string instead of throwing.
            Assert.Equal("", ShoppingCartSerializer.SerializeShoppingRows(null));

            // Suits whose row count cannot be read or is missing are dropped whole. Inside a kept
            // suit a bad item is dropped on its own, so S3 keeps only item B.
            List<Suits> suits = ShoppingCartSerializer.DeserializeSuit("S1|x@A|1$S2@A|1$S3|1@A|-1,B|2");
            Assert.Single(suits);
            Assert.Equal("S3", suits[0].SuitCode);
            Assert.Equal("B", suits[0].Items[0].ProductID);
            Assert.Single(suits[0].Items);
        }
    }
}
