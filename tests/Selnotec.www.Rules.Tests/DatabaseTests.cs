/*
 * Integration tests that write rows straight into the databases through Exec and then check what
 * the rules classes read back: click-campaign sign-ups, product colour swatches, and region,
 * warehouse and delivery lookups. Exec and Scalar both build a SqlCommand whose parameters are
 * named by position, and GiftTests reuses Exec for its own seeding. Most tests make their rows
 * unique with a fragment of a new Guid; the region test uses fixed ids derived from one province
 * number.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Selnotec.PMethod.Sql;
using Selnotec.www.Rules.Activities;
using Selnotec.www.Rules.Product;
using Selnotec.www.Rules.Shopping;
using Xunit;

namespace Selnotec.www.Rules.Tests
{
    /// <summary>Jobs that read and write the shop's databases, through the SQL Server stand-in that run.sh starts.</summary>
    public class DatabaseTests
    {
        /// <summary>Runs one parameterized statement on the database named by an appSettings key; values are @p0, @p1, …</summary>
        internal static void Exec(string database, string sql, params object[] values)
        {
            SqlCommand cmd = new SqlCommand(sql);
            // Each value is bound by its index, so values[0] becomes @p0 and values[1] becomes
            // @p1, matching the names written in the SQL text.
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
            // The statement runs through sqlUpdate, and nothing it returns is used, so callers get
            // no feedback beyond an exception.
            new SqlConn(database, true).sqlUpdate(cmd);
        }

        /// <summary>The first value of a parameterized query on the main database (values are @p0, @p1, …), or null when it gives no row.</summary>
        internal static object Scalar(string sql, params object[] values)
        {
            SqlCommand cmd = new SqlCommand(sql);
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
            // Runs on the connection SqlConn picks when it is given no appSettings key.
            DataTable dt = new SqlConn().sqlExecute(cmd);
            // Only the first column of the first row is returned; a row whose first cell is NULL
            // yields DBNull.Value, not null.
            return dt.Rows.Count == 0 ? null : dt.Rows[0][0];
        }

        private static string AddActivity(DateTime start, DateTime end, int places)
        {
            // The code is "A" plus the first 12 hex digits of a new Guid, 13 characters in all, so
            // each call gets its own campaign.
            string code = "A" + Guid.NewGuid().ToString("N").Substring(0, 12);
            Exec("DBCONNSTR_SecondActivity", "insert into w_DissertationActivity (WDA_Code, WDA_Name, WDA_StartTime, WDA_EndTime, WDA_Count) values (@p0, @p1, @p2, @p3, @p4)",
                code, "click", start, end, places);
            return code;
        }

        [Fact]
        public void ClickCampaignRecordsParticipantsInOrderUpToItsPlaces()
        {
            // Open from yesterday until tomorrow with 2 places, so the third sign-up must be
            // refused.
            string code = AddActivity(DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1), 2);
            // An open activity reports its info as the empty string.
            Assert.Equal("", SecondActivity.getactivityinfo(code));
            // A successful sign-up returns the participant's place in order as text, "1" for the
            // first.
            Assert.Equal("1", SecondActivity.insertactiveuser(new SecondActivity.ActiveUser { Userid = 11, Usermobile = "13800000001", ActivityCode = code, Username = "u11" }));
            // Same Userid with a different phone still counts as a repeat.
            Assert.Equal("repeat", SecondActivity.insertactiveuser(new SecondActivity.ActiveUser { Userid = 11, Usermobile = "13800000009", ActivityCode = code }));
            Assert.Equal("2", SecondActivity.insertactiveuser(new SecondActivity.ActiveUser { Userid = 12, Usermobile = "13800000002", ActivityCode = code, Username = "u12" }));
            // With both places taken, user 13 gets "full" instead of "3".
            Assert.Equal("full", SecondActivity.insertactiveuser(new SecondActivity.ActiveUser { Userid = 13, Usermobile = "13800000003", ActivityCode = code }));

            // Only the two accepted users are stored, in sign-up order: u11 first, then user 12.
            DataTable users = SecondActivity.activeuserAll(code);
            Assert.Equal(2, users.Rows.Count);
            Assert.Equal("u11", users.Rows[0]["WDU_UserName"]);
            Assert.Equal(12, (int)users.Rows[1]["WDU_UserID"]);
        }

        [Fact]
        public void ClickCampaignRefusesBadPhonesUnknownCodesAndClosedActivities()
        {
            // Accepts an 11-digit number starting with 1; a leading 2, only 10 digits, or null are
            // all rejected.
            Assert.True(SecondActivity.CheckPhone("13912345678"));
            Assert.False(SecondActivity.CheckPhone("23912345678"));
            Assert.False(SecondActivity.CheckPhone("1391234567"));
            Assert.False(SecondActivity.CheckPhone(null));

            // An unknown code gives "noactivity" on sign-up, an empty participant list and empty
            // info.
            Assert.Equal("noactivity", SecondActivity.insertactiveuser(new SecondActivity.ActiveUser { Userid = 1, ActivityCode = "no-such-code" }));
            Assert.Empty(SecondActivity.activeuserAll("no-such-code").Rows);
            Assert.Equal("", SecondActivity.getactivityinfo("no-such-code"));

            // Starts tomorrow: the info ends in "|nostart" after its other fields, and sign-up
            // answers "nostart".
            string later = AddActivity(DateTime.Now.AddDays(1), DateTime.Now.AddDays(2), 5);
            Assert.EndsWith("|nostart", SecondActivity.getactivityinfo(later));
            Assert.Equal("nostart", SecondActivity.insertactiveuser(new SecondActivity.ActiveUser { Userid = 1, ActivityCode = later }));
            string over = AddActivity(DateTime.Now.AddDays(-2), DateTime.Now.AddDays(-1), 5);
            // Ended yesterday: the info is exactly "finished", with no other fields.
            Assert.Equal("finished", SecondActivity.getactivityinfo(over));
        }

        [Fact]
        public void ColourSwatchesAreAddedChangedAndListedPageByPage()
        {
            // "P" plus 9 hex digits; the two products append "1" and "2", so a search by this
            // prefix matches both.
            string product = "P" + Guid.NewGuid().ToString("N").Substring(0, 9);
            Exec("DBCONNSTR", "insert into Product (ProductCode, ProductName) values (@p0, @p1)", product + "1", "衬衫");
            Exec("DBCONNSTR", "insert into Product (ProductCode, ProductName) values (@p0, @p1)", product + "2", "长裤");
            Product_Upload_code.Insert("red.jpg", product + "1");
            // Update_Code returns the number of rows it changed, 1 here, replacing red.jpg with
            // blue.jpg.
            Assert.Equal(1, Product_Upload_code.Update_Code(product + "1", "blue.jpg"));
            Assert.Equal("blue.jpg", Product_Upload_code.Select_codes(product + "1").Rows[0]["Url"]);

            int count = 0;
            // Page 1 of size 10 for product 1 alone; count is passed by ref and comes back as the
            // total number of matches, 1.
            DataTable one = Product_Upload_code.Select_code_oneProduct(product + "1", 1, 10, ref count);
            Assert.Equal(1, count);
            Assert.Equal("衬衫", one.Rows[0]["ProductName"]);

            count = 0;
            // Page 2 of size 1 over both products: count is the total, 2, and the page holds
            // product 2, which has no swatch, so products without a swatch are listed with a
            // DBNull Url.
            DataTable page2 = Product_Upload_code.Select_code(product, 2, 1, ref count);
            Assert.Equal(2, count);
            Assert.Equal(product + "2", page2.Rows[0]["ProductID"]);
            Assert.Equal(DBNull.Value, page2.Rows[0]["Url"]);

            // An unknown product changes no row and has no swatches.
            Assert.Equal(0, Product_Upload_code.Update_Code("no-such-product", "x.jpg"));
            Assert.Empty(Product_Upload_code.Select_codes("no-such-product").Rows);
        }

        [Fact]
        public void RegionsTheirAreaIdDeliveryAndWarehouse()
        {
            // Every id below is derived from this number: city 330100, shown area 330102, hidden
            // area 330103 and warehouse "W330000".
            int province = 330000;
            Exec("DBCONNSTR", "insert into Province (ProvinceID, Province) values (@p0, @p1)", province, "浙江" + province);
            Exec("DBCONNSTR", "insert into City (CityID, CityName, father) values (@p0, @p1, @p2)", province + 100, "杭州", province);
            Exec("DBCONNSTR", "insert into Area (AreaID, Area, AreaName, father) values (@p0, @p1, @p1, @p2)", province + 102, "上城区", province + 100);
            Exec("DBCONNSTR", "insert into Area (AreaID, Area, AreaName, father, IsShow) values (@p0, @p1, @p1, @p2, 0)", province + 103, "下城区", province + 100);
            Exec("DBCONNSTR", "insert into warehouse (warehouseID, warehouseName) values (@p0, @p1)", "W" + province, "杭州仓");
            Exec("DBCONNSTR", "insert into AreaStorehouse (AreaID, HouseCode) values (@p0, @p1)", province + 102, "W" + province);
            Exec("DBCONNSTR", "insert into [transfer] (Transferway) values (@p0)", "快递" + province);
            // The transfer row's TransferID is generated by the database, so areatransfer and
            // areaexpress look it up by its unique Transferway name.
            Exec("DBCONNSTR", "insert into areatransfer (AreaID, TransferID, TransferPrice) select @p0, TransferID, 10 from [transfer] where Transferway = @p1", province + 102, "快递" + province);
            Exec("DBCONNSTR", "insert into areaexpress (AreaID, TransferID, HouseCode, LimitTime, IsPos) select @p0, TransferID, @p1, @p2, 1 from [transfer] where Transferway = @p3", province + 102, "W" + province, "2天", "快递" + province);

            Assert.Contains(Area.Select_Top().Rows.Cast<DataRow>(), r => (int)r["ProvinceID"] == province);
            // Selecting by a province id lists its cities, with the city name in the ProvinceName
            // column.
            Assert.Equal("杭州", Area.Select(province.ToString()).Rows[0]["ProvinceName"]);
            // Selecting by the city id lists both of its areas, including the one with IsShow 0.
            Assert.Equal(2, Area.Select((province + 100).ToString()).Rows.Count);
            // Select_Area takes the city name first and the province name second, and returns only
            // the shown area, in the Province column.
            Assert.Equal("上城区", Area.Select_Area("杭州", "浙江" + province).Rows[0]["Province"]);
            Assert.Single(Area.Select_Area("杭州", "浙江" + province).Rows);
            Assert.Equal((province + 102).ToString(), new Area().GetAreaID("浙江" + province, "杭州", "上城区"));
            // The area inserted with IsShow 0 gets no id from GetAreaID.
            Assert.Null(new Area().GetAreaID("浙江" + province, "杭州", "下城区"));

            // Joins the area's express row with its warehouse and transfer price: warehouse 杭州仓,
            // price 10 and IsPos true.
            DataRow express = new Area().GetAreaExpressInfo((province + 102).ToString()).Rows[0];
            Assert.Equal("杭州仓", express["warehouseName"]);
            Assert.Equal(10m, (decimal)express["transferprice"]);
            Assert.True((bool)express["IsPos"]);

            Assert.Equal("W" + province, AreaStorehouse.Select("浙江" + province, "杭州", "上城区"));
            // An area that cannot be found falls back to warehouse "0101" instead of null.
            Assert.Equal("0101", AreaStorehouse.Select("浙江" + province, "杭州", "无此区"));
            // An empty id yields null rather than an empty table.
            Assert.Null(Area.Select(""));
        }
    }
}
