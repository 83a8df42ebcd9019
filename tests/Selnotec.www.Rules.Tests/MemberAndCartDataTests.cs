/*
 * Database tests for member sign-up and for cart lines read from cookies. The sign-up test puts an
 * affiliate id cookie on the current request and checks that registration stores it with the new
 * user, and that the name and true-name checks change once the user exists. The cart test stores a
 * product, one size, stock in two warehouses and category links. It then reads a cart cookie
 * through Shopping_Car and checks price, stock, categories and the data passed to the card rules.
 * Names and codes come from GUIDs, so the rows of each run stay apart in the shared database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using Selnotec.Card.DTO;
using Selnotec.www.Rules.Shopping;
using Xunit;
using UserRow = Selnotec.www.DatasInfo.DataLayer.DataClasses.Users;

namespace Selnotec.www.Rules.Tests
{
    /// <summary>Sign-up and the cart lines read from the database, through the SQL Server stand-in.</summary>
    public class MemberAndCartDataTests
    {
        private static void Exec(string sql, params object[] values)
        {
            DatabaseTests.Exec("DBCONNSTR", sql, values);
        }

        [Fact]
        public void RegisterWithTheAffiliateSourceAndFindTheNameTaken()
        {
            string name = "u" + Guid.NewGuid().ToString("N").Substring(0, 10) + "@mail.example";
            // The WebSourceId cookie of 7 on this request is what Reg stores as the new user's
            // WebSourceID.
            Web.Request("http://www.selnotec.com/user/reg.aspx", new HttpCookie("WebSourceId", "7"));
            // The two checks have opposite senses. Check_UserName is true when the name is taken,
            // and the one-argument Check_User_Info is true when the name is free. Both flip after
            // registration.
            Assert.False(Users.Users.Check_UserName(name));
            Assert.True(Users.Users.Check_User_Info(name));

            UserRow user = new UserRow { UserName = name, UserPwd = "secret", Email = name, TrueName = "张三" + name };
            Assert.True(Users.Users.Reg(user));
            // Reg fills user.UserID, since the saved row is read back by that id.
            UserRow saved = Users.Users.Select(user.UserID);
            Assert.Equal(name, saved.UserName);
            Assert.Equal(7, saved.WebSourceID);
            // The stored password is a 32-digit uppercase hex digest, not the plain "secret".
            Assert.Equal("5EBE2294ECD0E0F08EAB7690D2A6EE69", saved.UserPwd);
            Assert.True(Users.Users.Check_UserName(name));
            Assert.False(Users.Users.Check_User_Info(name));
            // With a true name and a user name, Check_User_Info is false when the true name equals
            // the one stored for that user, and true for a different name.
            Assert.False(Users.Users.Check_User_Info("张三" + name, name));
            Assert.True(Users.Users.Check_User_Info("李四", name));

            Web.Request("http://www.selnotec.com/user/reg.aspx");
            UserRow direct = new UserRow { UserName = "d" + name, UserPwd = "secret" };
            Assert.True(Users.Users.Reg(direct));
            // A request without the WebSourceId cookie leaves WebSourceID at 0.
            Assert.Equal(0, Users.Users.Select(direct.UserID).WebSourceID);
        }

        [Fact]
        public void CartLinesJoinPriceStockAndCategoriesOfTheWarehouse()
        {
            string product = "T" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            // Of the three prices, the cart line shows SPrice (99), not VPrice or Price.
            Exec("insert into Product (ProductCode, ProductName, Unit, VPrice, Price, SPrice) values (@p0, @p1, @p2, 199, 129, 99)", product, "衬衫", "件");
            Exec("insert into Clothes (ClothesCode, ProductCode, Color, Size) values (@p0, @p1, @p2, @p3)", product + "M", product, "白", "M");
            // Stock exists in two warehouses: 5 in 0202 and 1 in 0101. The HouseCode cookie picks
            // 0202, so PForOrder is 5.
            Exec("insert into Storage (ProductCode, HouseCode, ForOrder) values (@p0, '0202', 5)", product + "M");
            Exec("insert into Storage (ProductCode, HouseCode, ForOrder) values (@p0, '0101', 1)", product + "M");
            // The product sits in category 31, and w_CateSelect links 3 with 31, so cateIds reads
            // "3,31".
            Exec("insert into w_ProductsAndCategorys (ProductCode, PCID) values (@p0, 31)", product);
            Exec("insert into w_CateSelect (PCID, w_P_PCID) values (3, 31)");

            // The cart cookie holds "code|amount" entries joined by "$". The unknown NOSUCH entry
            // yields no row, which is why Single succeeds.
            string cart = HttpUtility.UrlEncode(product + "M|2$NOSUCH|1");
            Web.Request("http://www.selnotec.com/shopping/cart.aspx", new HttpCookie("ShoppingCar", cart), new HttpCookie("HouseCode", "0202"));
            Shopping_Car car = new Shopping_Car();
            DataRow line = car.getTableData().Rows.Cast<DataRow>().Single();
            Assert.Equal(product + "M", line["ClothesCode"]);
            Assert.Equal("2", line["OrderAmount"]);
            Assert.Equal(99m, Convert.ToDecimal(line["Price"]));
            Assert.Equal(5, Convert.ToInt32(line["PForOrder"]));
            Assert.Equal("3,31", line["cateIds"]);

            ProductOrPCIDDTO forCard = car.GetCardProductDTOlist().Single();
            // 198 is the amount 2 × the cart price 99.
            Assert.Equal(198m, forCard.ProductTotalMoney);
            Assert.Equal(new List<string> { "3", "31" }, forCard.PCID);

            Web.Request("http://www.selnotec.com/shopping/cart.aspx");
            // Without a ShoppingCar cookie, getTableData returns null instead of an empty table.
            Assert.Null(new Shopping_Car().getTableData());
        }
    }
}
