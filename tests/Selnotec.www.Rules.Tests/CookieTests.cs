using System;
using System.Configuration;
using System.Web;
using Selnotec.www.Rules.Shopping;
using Xunit;

namespace Selnotec.www.Rules.Tests
{
    public class CookieTests
    {
        [Fact]
        public void WriteCookieEncodesAndScopesToTheParentDomain()
        {
            HttpContext context = Web.Request("http://www.selnotec.com/cart.aspx");
            CookieHelper.WriteCookie("Cart", "15020200101|2$中文", DateTime.Now.AddDays(1));
            HttpCookie written = context.Response.Cookies["Cart"];
            Assert.Equal(".selnotec.com", written.Domain);
            Assert.Equal(HttpUtility.UrlEncode("15020200101|2$中文"), written.Value);
            Assert.NotNull(ConfigurationManager.AppSettings["DBCONNSTR"]);

            Web.Request("http://www.selnotec.com/cart.aspx", new HttpCookie("Cart", written.Value));
            Assert.Equal("15020200101|2$中文", CookieHelper.ReadCookie("Cart"));
        }
    }
}
