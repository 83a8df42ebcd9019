/*
 * Runs the activity rules against the databases named by two connection-string keys. Each test
 * inserts its own rows under fresh ids, calls the rule methods, then checks the returned string
 * codes, cookies, log text and table contents. Insert and FlashSale build flash sales whose
 * campaign and product rows sit in different databases. AuctionLot and Product build an auction
 * lot on a sellable size held in warehouse 0101. Within a test the calls depend on order, because
 * each step reads what the previous one left behind, such as points spent, pieces sold or an order
 * form attached.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Web;
using Selnotec.PMethod.Sql;
using Selnotec.www.Rules.Activities;
using Selnotec.www.Rules.Activities.PointAuction;
using Selnotec.www.Rules.Shopping;
using Xunit;
using ModelList = Selnotec.www.DatasInfo.Proc.Parameter.w_UserUpFile_List;
using Relation = Selnotec.www.DatasInfo.DataLayer.DataClasses.ActivitiesComm;

namespace Selnotec.www.Rules.Tests
{
    /// <summary>Flash sales, campaign results that become orders, the points auction and the model contest.</summary>
    public class ActivitiesTests
    {
        /// <summary>
        /// Keys of the two connection strings: flash-sale campaigns go into Main, while their
        /// products and member rows go into Second, so one flash sale needs rows in both.
        /// </summary>
        private const string Main = "DBCONNSTR", Second = "DBCONNSTR_SecondActivity";

        /// <summary>Inserts one row and returns its identity.</summary>
        private static int Insert(string database, string sql, params object[] values)
        {
            // Appending select scope_identity() makes the same batch return the identity of the
            // row just inserted; the i-th value binds to @pi, so the SQL must use the names @p0,
            // @p1 and so on.
            SqlCommand cmd = new SqlCommand(sql + "; select scope_identity()");
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
            // scope_identity() comes back as a decimal in the first cell of the first row, so
            // Convert.ToInt32 is used instead of a cast.
            return Convert.ToInt32(new SqlConn(database, true).sqlExecute(cmd).Rows[0][0]);
        }

        private static int NewId()
        {
            // Gives a value from 1 to 1000000000: the hash modulo 1000000000 lies between
            // -999999999 and 999999999, Math.Abs makes it non-negative and the +1 rules out zero;
            // a hash of -1234567890 gives 234567891.
            return Math.Abs(Guid.NewGuid().GetHashCode() % 1000000000) + 1;
        }

        private static int FlashSale(int startInMinutes, int pieces)
        {
            // The campaign runs from an hour ago to an hour ahead, so only the product's own start
            // time decides whether selling has begun.
            int campaign = Insert(Main, "insert into w_SecondKill_Campaign (CampaignName, StartTime, EndTime) values ('flash', @p0, @p1)", DateTime.Now.AddHours(-1), DateTime.Now.AddHours(1));
            // The product code SK<campaign>M is unique per campaign and is what the created order
            // carries as its ClothesCode; GetUser shows the pipe in the description as a
            // full-width space.
            Insert(Second, "insert into w_SecondKill_Product (CampaignId, Xuhao, ProductCode, ProductDescribe, StartTime, Amount) values (@p0, 1, @p1, @p2, @p3, @p4)",
                campaign, "SK" + campaign + "M", "连衣裙|一件", DateTime.Now.AddMinutes(startInMinutes), pieces);
            return campaign;
        }

        [Fact]
        public void FlashSaleSignUpBuyAndOrderRight()
        {
            HttpContext context = Web.Request("http://www.selnotec.com/activity/seckill.aspx");
            // The product started a minute ago with a single piece, so the first buyer succeeds
            // and the second finds it sold out.
            int campaign = FlashSale(-1, 1);
            Assert.Equal("signupok", SecondKill.SignUp(11, "flash.one@mail.example", campaign));
            // A second sign-up for the same campaign reports repeat instead of adding another.
            Assert.Equal("repeat", SecondKill.SignUp(11, "flash.one@mail.example", campaign));
            Assert.Equal("signupok", SecondKill.SignUp2(12, "flash.two@mail.example", campaign));

            string init = SecondKill.InitCampaign(campaign);
            // The product id is the text after PID:" up to the next quote, so PID:"37" gives 37.
            int pid = int.Parse(init.Split(new[] { "PID:\"" }, StringSplitOptions.None)[1].Split('"')[0]);
            Assert.Contains("CampaignState:\"start\"", init);
            Assert.Contains("ProductState:\"start\"", init);
            // Once the start time has passed, the remaining time is negative.
            Assert.True(double.Parse(SecondKill.GetTime(pid)) < 0);

            Assert.Equal("no", SecondKill.IsCreateOrderForm(campaign, 11));
            Assert.Equal("ok", SecondKill.DoSecondKill(11, campaign, pid));
            // A successful buy writes the MarketCampaign cookie as campaign|user in URL-encoded
            // form, so it is decoded before the comparison.
            Assert.Equal(campaign + "|11", HttpUtility.UrlDecode(context.Response.Cookies["MarketCampaign"].Value));
            Assert.Equal("over", SecondKill.DoSecondKill(12, campaign, pid));
            // The buyer's name is masked after the @ sign.
            Assert.Equal("[{UserName:\"flash.one@***\",Product:\"连衣裙　一件\"}]", SecondKill.GetUser(campaign, 0));
            Assert.Equal("have", SecondKill.IsCreateOrderForm(campaign, 11));
            Assert.Equal("no", SecondKill.IsCreateOrderForm(campaign, 12));
            // The buy itself created the campaign result row that becomes an order, holding the
            // product code and the buyer as OperId.
            DataRow order = ActivitiesComm.IsCreateOrderForm(campaign, 11).Rows[0];
            Assert.Equal("SK" + campaign + "M", order["ClothesCode"]);
            Assert.Equal(11, (int)order["OperId"]);
        }

        [Fact]
        public void FlashSaleRefusesEarlyUnsignedAndUnknownAndUndoesAFailedCopy()
        {
            Web.Request("http://www.selnotec.com/activity/seckill.aspx");
            // The start is thirty minutes ahead, so the product stays in its not-started state for
            // the whole test.
            int campaign = FlashSale(30, 5);
            // The first quoted value in ProductInfo's text is the product id.
            int pid = int.Parse(SecondKill.ProductInfo(campaign).Split('"')[1]);
            Assert.Contains("ProductState:\"nostart\"", SecondKill.ProductInfo(campaign));
            // The sign-up check comes before the start check: an unsigned member gets nosignup,
            // and only after signing up does the same call report nostart.
            Assert.Equal("nosignup", SecondKill.DoSecondKill(21, campaign, pid));
            Assert.Equal("signupok", SecondKill.SignUp(21, "u21", campaign));
            Assert.Equal("nostart", SecondKill.DoSecondKill(21, campaign, pid));
            // An unknown campaign id yields a different code from each method: nocampaign, error
            // and the text null.
            Assert.Equal("nocampaign", SecondKill.SignUp(21, "u21", campaign + 100000));
            Assert.Equal("error", SecondKill.InitCampaign(campaign + 100000));
            Assert.Equal("null", SecondKill.ProductInfo(campaign + 100000));
            // With no buyer yet, the buyer list is an empty string.
            Assert.Equal("", SecondKill.GetUser(campaign, 0));

            // The activity database already has the member, so the copy fails and the sign-up is undone.
            string log = Path.Combine(Setup.SiteRoot, "log", "secondkill.txt");
            // The name holds the campaign id, so the log checks match this run's entries and not
            // earlier ones.
            string name = "copy" + campaign;
            // A row for member 22 put into Second before the sign-up is what makes the copy fail.
            DatabaseTests.Exec(Second, "insert into w_SecondKill_bmd values(22, 'x', @p0, getdate(), 0, null, null)", campaign);
            Assert.Equal("error", SecondKill.SignUp2(22, name, campaign));
            Assert.Contains(name, System.IO.File.ReadAllText(log));
            // SignUp fails the same way, and its log entry carries the campaign and user
            // condition.
            Assert.Equal("error", SecondKill.SignUp(22, name, campaign));
            Assert.Contains("CampaignId=" + campaign + " AND UserId=22", System.IO.File.ReadAllText(log));
            DatabaseTests.Exec(Second, "delete from w_SecondKill_bmd where CampaignId = @p0 and UserId = 22", campaign);
            // Getting signupok rather than repeat shows that the two failed attempts left no
            // sign-up behind.
            Assert.Equal("signupok", SecondKill.SignUp2(22, name, campaign));
        }

        /// <summary>Puts a points-auction product with one lot of one piece up; returns the lot (PAId).</summary>
        private static int AuctionLot(string sku, int surplus, out int pacid)
        {
            // ProductCode is the SKU without its last character, the size letter; the config is
            // begun, priced 100 with a floor of 60, and each point spent takes 0.1 off, with the
            // given surplus of further pieces.
            pacid = Insert(Main, "insert into w_PointAuctionConfig (ProductCode, ClothesCode, OriginalPrice, LowestPrice, PointValue, SurplusAmount, ImageName, IsBegin, Operator, OperTime) values (@p0, @p1, 100, 60, 0.1, @p2, 'a.jpg', 1, 'admin', getdate())",
                sku.Substring(0, sku.Length - 1), sku, surplus);
            // The lot starts at the original price of 100 for one piece.
            return Insert(Main, "insert into w_PointAuction (PACId, CurrentPrice, productcount) values (@p0, 100, 1)", pacid);
        }

        /// <summary>
        /// Creates a product with the single size M and the given stock in warehouse 0101, and
        /// returns its SKU, the code plus M; the eight random hex characters keep runs apart.
        /// </summary>
        private static string Product(int stock)
        {
            string product = "A" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            DatabaseTests.Exec(Main, "insert into Product (ProductCode, ProductName, Intro, Unit, VPrice, Price, SPrice) values (@p0, '风衣', 'intro', '件', 199, 129, 99)", product);
            DatabaseTests.Exec(Main, "insert into Clothes (ClothesCode, ProductCode, Color, Size) values (@p0, @p1, '黑', 'M')", product + "M", product);
            DatabaseTests.Exec(Main, "insert into Storage (ProductCode, HouseCode, ForOrder) values (@p0, '0101', @p1)", product + "M", stock);
            return product + "M";
        }

        [Fact]
        public void PointsAuctionCutsBuysCountsAndCancels()
        {
            Web.Request("http://www.selnotec.com/activity/auction.aspx");
            string sku = Product(5);
            int pacid;
            string paid = AuctionLot(sku, 2, out pacid).ToString();
            string active = NewId().ToString();
            // A fresh lot is open for buying; it reports false once sold.
            Assert.True(PointAuctionActivity.GetOper(paid));
            Assert.Contains(PointAuctionActivity.GetActiveProduct(0, "PAId").Rows.Cast<DataRow>(), r => r["PAId"].ToString() == paid && (string)r["size"] == "M");

            // A cut spends the member's points; one it cannot pay, or that goes below the lowest price, spends none.
            int member = NewId();
            UsersTests.Member(member, 1100);
            // 100 points at 0.1 each take 10 off, so the price drops from 100 to 90 and the
            // balance from 1100 to 1000.
            Assert.Equal("ok", PointAuctionActivity.CheapenOper(member.ToString(), 0, 100, paid));
            Assert.Equal(1000, Prize.getUserPoint(member));
            // 1001 points is more than the 1000 left.
            Assert.Equal("not enough point", PointAuctionActivity.CheapenOper(member.ToString(), 0, 1001, paid));
            // 1000 points would take 100 off the 90, far below the floor of 60, so the cut is
            // refused and the balance stays at 1000.
            Assert.Equal("lowest", PointAuctionActivity.CheapenOper(member.ToString(), 0, 1000, paid));
            Assert.Equal(1000, Prize.getUserPoint(member));
            Assert.Equal(90m, (decimal)PointAuctionActivity.GetProductInfoByProductCode(paid).Rows[0]["CurrentPrice"]);
            Assert.Equal(100, (int)PointAuctionActivity.GetUserOperInfoByUserid(member.ToString(), paid).Rows[0]["InvolvedPoint"]);

            // The first buyer wins; the second buyer of the one-piece lot is told it is sold.
            Assert.Equal("ok", PointAuctionActivity.AuctionOper("1003", 1, 0, paid, active));
            Assert.Equal("sold", PointAuctionActivity.AuctionOper("1001", 1, 0, paid, active));
            Assert.False(PointAuctionActivity.GetOper(paid));
            Assert.Equal(1, PointAuctionActivity.GetSaleCount(pacid.ToString(), active));
            // The lot is bought but not yet ordered, so it shows as an unsold activity of the
            // buyer.
            Assert.Equal(paid, PointAuctionActivity.GetNotSaleActiveByUserid("1003", active).Rows[0]["paid"].ToString());
            // Log rows ordered by autoid show the cut and then the buy, in the order they
            // happened.
            Assert.Equal(new[] { "减价", "抢买" }, PointAuctionActivity.GetActiveLogByPaid(paid).Rows.Cast<DataRow>().OrderBy(r => (int)r["autoid"]).Select(r => (string)r["opertype"]));
            DataSet cheapen = PointAuctionActivity.GetCheapenInfoByPaid(paid, "");
            Assert.Equal("100|1|1", string.Join("|", cheapen.Tables[0].Rows[0].ItemArray));

            // The next lot comes from the surplus; the buyer then gives the lot back.
            Assert.Equal(1, PointAuctionActivity.InsertAuctionProductByPaid(paid));
            Assert.Single(PointAuctionActivity.GetProductByPacid(pacid.ToString()).Rows);
            Assert.Equal("取消成功", PointAuctionActivity.CancelOper(paid, active));
            // A second user cancel is refused with the message for an order that is already placed
            // or cancelled.
            Assert.Equal("已下单，或是已过时被系统取消，用户都不能自行取消订单", PointAuctionActivity.CancelOper(paid, active));
            // On the lot the user already cancelled, the system cancel returns the timed-out
            // message.
            Assert.Equal("已超过24小时未提交订单被系统取消", PointAuctionActivity.CancelActiveByid(paid, active));
            Assert.Equal(new[] { "1", "" }, PointAuctionActivity.GetActiveProductCount(sku.Substring(0, sku.Length - 1), active));
            // After a lot was put up for the next round and the bought lot was given back, the
            // surplus reads 2, its starting value.
            Assert.Equal(2, (int)PointAuctionActivity.GetAllActiveProduct("pacid=" + pacid).Rows[0]["surplusamount"]);
            // The given-back lot is marked as cancelled by the user.
            Assert.Contains(PointAuctionActivity.GetActiveProductByPacid(sku.Substring(0, sku.Length - 1)).Rows.Cast<DataRow>(), r => r["paid"].ToString() == paid && (string)r["iscanel"] == "用户取消");

            // A bought lot of two given back when no pieces are left goes up again at the price of two.
            string two = AuctionLot(Product(5), 0, out pacid).ToString();
            // A price of 200 for two pieces; with a surplus of 0 there are no spare pieces to draw
            // on.
            DatabaseTests.Exec(Main, "update w_PointAuction set CurrentPrice = 200, productcount = 2 where PAId = @p0", two);
            Assert.Equal("ok", PointAuctionActivity.AuctionOper("1003", 1, 0, two, active));
            Assert.Equal("取消成功", PointAuctionActivity.CancelActiveByid(two, active));
            Assert.Equal(200m, (decimal)PointAuctionActivity.GetProductByPacid(pacid.ToString()).Rows[0]["CurrentPrice"]);
        }

        [Fact]
        public void AuctionWinGoesToTheCartAndTheOrderCannotBeCancelled()
        {
            Web.Request("http://www.selnotec.com/shopping/cart.aspx");
            string sku = Product(1);
            int pacid;
            int paid = AuctionLot(sku, 0, out pacid);
            // 50 points at 0.1 each take 5 off the 100, which is the 95 the cart line shows below.
            Assert.Equal("ok", PointAuctionActivity.CheapenOper("1003", 0, 50, paid.ToString()));
            Assert.Equal("ok", PointAuctionActivity.CheapenOper("1003", 1, 0, paid.ToString()));

            DataRow line = Shopping_MarketCampaign.GetProductTable(sku, false, "0101", 1003, 0, paid).Rows[0];
            Assert.Equal(95m, line["CurrentPrice"]);
            Assert.Equal(100m, line["OriginalPrice"]);
            // Passing true gives a table without the CurrentPrice column.
            Assert.False(Shopping_MarketCampaign.GetProductTable(sku, true, "0101", 1003, 0, paid).Columns.Contains("CurrentPrice"));
            // Another member sees no auction price for the same lot.
            Assert.Equal(DBNull.Value, Shopping_MarketCampaign.GetProductTable(sku, false, "0101", 1001, 0, paid).Rows[0]["CurrentPrice"]);
            // Stock is 1: asking for 1 gives null, and asking for 2 gives a row carrying the
            // amount wanted.
            Assert.Null(Shopping_MarketCampaign.GetOutOfStock("0101", sku, 1));
            Assert.Equal(2, Shopping_MarketCampaign.GetOutOfStock("0101", sku, 2).Rows[0]["OrderAmount"]);

            // Form codes start above 9000000000, beyond int, so the value is a long; NewId keeps
            // it between 9000000001 and 10000000000.
            long formCode = 9000000000L + NewId();
            Shopping_MarketCampaign.SetOrderFormTime(formCode, 0, paid, 1003);
            Assert.Equal(formCode, Shopping_MarketCampaign.GetCampaignResultInfo(0, paid, 1003).Rows[0]["FormCode"]);
            // Once an order form is attached, both the user cancel and the system cancel refuse.
            Assert.Equal("此订单已提交不能取消", PointAuctionActivity.CancelOper(paid.ToString(), "0"));
            Assert.Equal("此订单已提交不能取消", PointAuctionActivity.CancelActiveByid(paid.ToString(), "0"));
        }

        [Fact]
        public void CampaignResultIsSavedOnlyWithItsTime()
        {
            int campaign = NewId();
            Relation result = new Relation { CampaignId = campaign, OperId = 5, UserId = 5, ClothesCode = "X1M", Amount = 1, ExpireDays = 1, IsNormal = true };
            // Without AddTime the result is not saved; setting it is enough for the same object to
            // be saved.
            Assert.False(ActivitiesComm.CreateOrderForm(result));
            result.AddTime = DateTime.Now;
            Assert.True(ActivitiesComm.CreateOrderForm(result));
            // Exactly one row exists for the campaign and member, so the failed first call left
            // nothing behind.
            Assert.True((bool)ActivitiesComm.IsCreateOrderForm(campaign, 5).Rows.Cast<DataRow>().Single()["IsNormal"]);
        }

        [Fact]
        public void ModelContestEntriesPhotosVotesAuditAndLists()
        {
            // D8 pads to at least eight digits and the first eight are kept, so an id of 12345
            // gives 13900012345, an eleven-digit mobile.
            string mobile = "139" + NewId().ToString("D8").Substring(0, 8);
            var entry = new Activities.Model.ModelInfo.ModelDetail { ModelId = "0", ModelName = "Ann", ModelSex = "1", ModelAge = "20", ModelMobile = mobile, ModelEmail = "ann@mail.example",
                ModelBust = "84", ModelWaist = "62", ModelHips = "88", ModelHeight = "172", ModelWeigh = "50", ModelBackdrop = "杭州", ModelExperience = "无", ModelEnounce = "hello" };
            int id = Activities.Model.ModelActivity.InsertModelInfo(entry);
            Assert.True(id > 0);
            // Inserting the same entry a second time returns 0 instead of an id.
            Assert.Equal(0, Activities.Model.ModelActivity.InsertModelInfo(entry));
            Assert.Equal(id, (int)Activities.Model.ModelActivity.GetModelInfoByMobile(mobile).Rows[0]["WMI_Id"]);

            string[] names = { "2010_5_3_id.jpg", "2010_5_3_a.jpg", "2010_5_3_b.jpg", "2010_5_3_c.jpg" };
            // The first photo gets type 1 and the rest type 2; the date at the start of each name
            // decides its folder.
            int[] photos = names.Select((n, i) => Activities.Model.ModelActivity.InsertPhotoInfo(new Activities.Model.ModelInfo.ModelPhotoInfo { PhotoId = "0", PhotoModelId = id.ToString(), PhotoName = n, PhotoType = i == 0 ? "1" : "2" })).ToArray();
            Assert.True(photos[2] > photos[1] && photos[1] > photos[0]);
            // The fourth insert returns 0 instead of an id, as does a photo for model 0.
            Assert.Equal(0, photos[3]);
            Assert.Equal(0, Activities.Model.ModelActivity.InsertPhotoInfo(new Activities.Model.ModelInfo.ModelPhotoInfo { PhotoId = "0", PhotoModelId = "0", PhotoName = "x.jpg" }));
            // The folder is the name's date with month and day padded to two digits, 2010/05/03,
            // followed by the type argument passed to the lookups.
            string image = "http:/" + System.Configuration.ConfigurationManager.AppSettings["ImagePath"] + "/ModelPhoto/2010/05/03/2/";
            // The three saved photos are listed in insert order under the folder for the type
            // argument, including the one stored as type 1.
            Assert.Equal(new[] { image + names[0], image + names[1], image + names[2] }, Activities.Model.ModelActivity.GetImgPathByModelId(id.ToString(), "2"));
            Assert.Equal(image + names[1], Activities.Model.ModelActivity.GetImgPathByPhotoName(names[1], "2"));
            Assert.Equal("/ModelPhoto/2010/05/03/", Activities.Model.ModelActivity.PhotoPathByName(names[1]));

            // Each of the two ModelActivity classes adds a vote to the same model, giving 2; a
            // non-numeric id adds none and returns 0.
            Assert.Equal(1, Activities.Model.ModelActivity.AddVode(id.ToString()));
            Assert.Equal(1, Activities.ModelActivity.AddVode(id.ToString()));
            Assert.Equal(0, Activities.Model.ModelActivity.AddVode("x"));
            Assert.Equal(2, (int)Activities.Model.ModelActivity.GetModelPhotoInfoByModelId(id.ToString()).Rows[0]["WMI_Vote"]);
            // An unaudited model is left out of this list; ModelAudit returns an empty string for
            // a non-numeric id and a SetAudit script call for a real one.
            Assert.Empty(Activities.Model.ModelActivity.GetModelPhotoInfo("and m.WMI_Id=" + id + " ").Rows);
            Assert.Equal("", Activities.Model.ModelActivity.ModelAudit("1", "x"));
            Assert.Equal("SetAudit('" + id + "','1')", Activities.Model.ModelActivity.ModelAudit("1", id.ToString()));
            // After the audit the model appears, with three rows.
            Assert.Equal(3, Activities.Model.ModelActivity.GetModelPhotoInfo("and m.WMI_Id=" + id + " ").Rows.Count);

            // SqlWhere is raw SQL text, here matching this test's own mobile; the call fills
            // RecordCount on the list object.
            ModelList list = new ModelList { IndexPage = 1, PageSize = 5, SqlWhere = "WMI_Mobile='" + mobile + "'" };
            Assert.Equal("Ann", Activities.Model.ModelActivity.SelectModelListByPage(list).Rows[0]["WMI_Name"]);
            Assert.Equal(1, list.RecordCount);
            int count = 0;
            // count is filled through ref; the second table holds two rows for this model.
            DataSet page = Activities.Model.ModelActivity.GetModelInfo(1, 1000, ref count, 1);
            Assert.Contains(page.Tables[0].Rows.Cast<DataRow>(), r => (int)r["WMI_Id"] == id);
            Assert.Equal(2, page.Tables[1].Rows.Cast<DataRow>().Count(r => (int)r["WMI_Id"] == id));
            Assert.True(count >= 1);
        }
    }
}
