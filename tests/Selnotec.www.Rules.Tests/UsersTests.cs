/*
 * Exercises member accounts through Users, Login, Prize, Exchange and related classes, against the
 * database at DBCONNSTR and against the member and gift web services reached over HTTP. Most tests
 * register a fresh member with NewUser, which sets HttpContext.Current for a registration page
 * before calling Reg. Other tests draw random IDs or add rows directly with Exec. Member and Post
 * seed the member service before points are read or spent. Many tests check a refused case as well
 * as the accepted one, such as a wrong password, an unknown name or a negative user ID.
 */
using System;
using System.Data;
using System.Linq;
using System.Net;
using Selnotec.PMethod.Sql;
using Selnotec.www.DatasInfo.DataLayer.DataClasses.UserDetail_New;
using Selnotec.www.Rules.Else;
using Selnotec.www.Rules.SelnotecXml.GiveGift;
using Selnotec.www.Rules.SelnotecXml.Member;
using Selnotec.www.Rules.Shopping;
using Selnotec.www.Rules.Users;
using Xunit;
using AddresseeRow = Selnotec.www.DatasInfo.DataLayer.DataClasses.Addressee;
using DetailRow = Selnotec.www.DatasInfo.DataLayer.DataClasses.UserDetail;
using UserRow = Selnotec.www.DatasInfo.DataLayer.DataClasses.Users;

namespace Selnotec.www.Rules.Tests
{
    /// <summary>Members: login, staff login, profile, levels, points, the coupon SMS, referrals and points for a gift card.</summary>
    public class UsersTests
    {
        private static void Exec(string sql, params object[] values)
        {
            DatabaseTests.Exec("DBCONNSTR", sql, values);
        }

        /// <summary>Registers a new member with password "secret" and returns it.</summary>
        private static UserRow NewUser()
        {
            // Sets HttpContext.Current to a request for the registration page before Reg runs.
            Web.Request("http://www.selnotec.com/user/reg.aspx");
            // A Guid fragment keeps each name unique across runs. The tests read UserID from this
            // object after Reg, so Reg is expected to fill it in.
            UserRow user = new UserRow { UserName = "u" + Guid.NewGuid().ToString("N").Substring(0, 12) + "@mail.example", UserPwd = "secret" };
            Assert.True(Users.Users.Reg(user));
            return user;
        }

        /// <summary>Calls a test helper of a web-service stand-in by HTTP POST.</summary>
        private static void Post(string url, string form)
        {
            using (WebClient client = new WebClient())
            {
                // Form encoding, so userID=...&points=... reaches the service as named fields.
                client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                client.UploadString(url, form);
            }
        }

        /// <summary>Makes userID a Normal member of the member service, holding this many points.</summary>
        internal static void Member(int userID, int points)
        {
            // Posts to the service's AddMember helper, so the member exists there before its
            // points are read or added.
            Post(new MemberService().Url + "/AddMember", "userID=" + userID + "&points=" + points + "&level=0");
        }

        [Fact]
        public void NameIsFreeOnlyWhenNeitherTheDatabaseNorTheUserServiceHoldsIt()
        {
            UserRow user = NewUser();
            // A random name is free and a freshly registered name is taken. xmluser1 is expected
            // to be taken only through the user service.
            Assert.True(Login.Check_UserName("free" + Guid.NewGuid().ToString("N")));
            Assert.False(Login.Check_UserName(user.UserName));
            Assert.False(Login.Check_UserName("xmluser1"));
        }

        [Fact]
        public void MemberAndStaffLogInOnlyWithTheirPasswords()
        {
            UserRow user = NewUser();
            // Exactly one row comes back, and its UserID matches the registered member. Passwords
            // compare case-sensitively, since Secret finds nothing.
            Assert.Equal(user.UserID, (int)Login.Select(user.UserName, "secret").Rows.Cast<DataRow>().Single()["UserID"]);
            Assert.Empty(Login.Select(user.UserName, "Secret").Rows);
            Assert.Empty(Login.Select("nobody" + user.UserName, "secret").Rows);
            // An apostrophe in the password must survive registration and login.
            UserRow quoted = new UserRow { UserName = "q" + user.UserName, UserPwd = "it's" };
            Assert.True(Users.Users.Reg(quoted));
            Assert.Single(Login.Select(quoted.UserName, "it's").Rows);

            string admin = "staff" + Guid.NewGuid().ToString("N").Substring(0, 10);
            // Staff accounts are inserted straight into Admin_Users. The a'b password checks
            // quoting on that login path too.
            Exec("insert into Admin_Users (AdminUserName, AdminPassWord) values (@p0, @p1)", admin, "a'b");
            Assert.Equal(admin, Admin_Users.Select(admin, "a'b").Rows.Cast<DataRow>().Single()["AdminUserName"]);
            Assert.Empty(Admin_Users.Select(admin, "ab").Rows);
        }

        [Fact]
        public void PasswordAndSecurityAnswerChangeOnlyForAKnownName()
        {
            UserRow user = NewUser();
            // After the change, only the new password logs in.
            Assert.True(Users.Users.Changes_UserPWD(user.UserName, "newpass"));
            Assert.Empty(Login.Select(user.UserName, "secret").Rows);
            Assert.Single(Login.Select(user.UserName, "newpass").Rows);
            Assert.True(Users.Users.Changes_User_Answer(user.UserName, "上海"));
            Assert.Equal("上海", Users.Users.Select(user.UserID).Answer);
            // Names that match no member make both changes return false.
            Assert.False(Users.Users.Changes_UserPWD("nobody" + user.UserName, "x"));
            Assert.False(Users.Users.Changes_User_Answer("nobody" + user.UserName, "x"));
        }

        [Fact]
        public void ProfileAndDetailAreInsertedThenUpdated()
        {
            UserRow user = NewUser();
            // The first UpdateOrInsert creates the profile and detail. The second, with Interest
            // and City changed, updates them, so exactly one detail row remains for the user.
            UserInfo info = new UserInfo { UserID = user.UserID, TrueName = "王五", Email = user.UserName, Sex = 1, Mobile = "13900000000", Province = "浙江" };
            UserDetailInfo detail = new UserDetailInfo { UserID = user.UserID, Birthday = new DateTime(1990, 5, 1), Interest = "跑步" };
            Assert.True(UserDetail_New.UpdateOrInsert(info, detail));
            detail.Interest = "游泳";
            info.City = "杭州";
            Assert.True(UserDetail_New.UpdateOrInsert(info, detail));
            DataRow row = UserDetail_New.SelectByUserID(user.UserID).Rows.Cast<DataRow>().Single();
            Assert.Equal("王五", row["TrueName"]);
            Assert.Equal("杭州", row["City"]);
            Assert.Equal("游泳", row["Interest"]);
            Assert.Equal(new DateTime(1990, 5, 1), (DateTime)row["Birthday"]);

            // This overload takes the fields one by one and returns 2 here. It writes Interest to
            // the detail row and Vocation to the user row.
            Assert.Equal(2, Users.Users.Update_User_Info_Ex(0, "赵六", user.UserName, "13800000000", "文一路1号", "310000", "教师", user.UserName, "读书", "", new DateTime(1991, 1, 1), user.UserID));
            Assert.Equal("读书", UserDetail_New.SelectByUserID(user.UserID).Rows[0]["Interest"]);
            Assert.Equal("教师", Users.Users.Select(user.UserID).Vocation);

            UserRow other = NewUser();
            other.TrueName = "孙七";
            // The row-object overload, called with false as its last argument, writes both the
            // user's TrueName and the detail's Interest.
            Assert.True(Users.Users.Update_User_Info_Ex(other, new DetailRow { UserID = other.UserID, Interest = "登山", SelfIntro = "" }, false));
            Assert.Equal("登山", UserDetail_New.SelectByUserID(other.UserID).Rows[0]["Interest"]);
            Assert.Equal("孙七", Users.Users.Select(other.UserID).TrueName);

            // A negative ID matches no member, so UpdateOrInsert reports false and inserts no
            // detail row for it.
            Assert.False(UserDetail_New.UpdateOrInsert(new UserInfo { UserID = -user.UserID }, new UserDetailInfo { UserID = -user.UserID }));
            Assert.Empty(UserDetail_New.SelectByUserID(-user.UserID).Rows);
        }

        [Fact]
        public void FirstShippingAddressFillsAnEmptyProfileOnly()
        {
            UserRow user = NewUser();
            // Only the first address is copied into the empty profile. After both inserts, the
            // profile still holds the first address's province, street and mobile.
            AddresseeRow first = new AddresseeRow { UserID = user.UserID, Province = "浙江", City = "杭州", Area = "上城区", Address = "解放路1号", Postalcode = "310000", Phone = "0571-1", MobilePhone = "13900000001" };
            Users.Users.Insert_User_Address(first);
            AddresseeRow second = new AddresseeRow { UserID = user.UserID, Province = "江苏", City = "南京", Area = "玄武区", Address = "中山路2号", Postalcode = "210000", Phone = "025-2", MobilePhone = "13900000002" };
            Users.Users.Insert_User_Address(second);
            UserRow saved = Users.Users.Select(user.UserID);
            Assert.Equal("浙江", saved.Province);
            Assert.Equal("解放路1号", saved.Address);
            Assert.Equal("13900000001", saved.Mobile);

            // Two different addresses compare as changed, and an address compared with itself as
            // unchanged.
            Assert.True(Users.Users.Check_Update_Addressee(first, second));
            Assert.False(Users.Users.Check_Update_Addressee(first, first));
            UserRow moved = Users.Users.Select(user.UserID);
            // A trailing space added to the phone does not count as a change, but a new postal
            // code does.
            moved.Phone = moved.Phone + " ";
            Assert.False(Users.Users.Check_UpdateInfo(saved, moved));
            moved.Postalcode = "310001";
            Assert.True(Users.Users.Check_UpdateInfo(saved, moved));

            // A member or an address with no phone yet compares too.
            Assert.True(Users.Users.Check_UpdateInfo(Users.Users.Select(NewUser().UserID), saved));
            AddresseeRow noPhone = new AddresseeRow { Address = "中山路2号", Postalcode = "210000", MobilePhone = "13900000002" };
            // An address with Phone unset, compared with itself, reports no change.
            Assert.False(Users.Users.Check_Update_Addressee(noPhone, noPhone));
        }

        [Fact]
        public void FirstValidOrderAndVipLevel()
        {
            UserRow user = NewUser();
            // Ticks plus the user ID give a form code unlikely to repeat. The second order uses
            // that code plus 1.
            long form = DateTime.Now.Ticks + user.UserID;
            // A Status -1 order doesn't count, so the member is still on a first order. A Status 0
            // order ends that.
            Exec("insert into OrderForm (FormCode, UserID, Status) values (@p0, @p1, -1)", form, user.UserID);
            Assert.True(Users.Users.Check_User_first(user.UserID));
            Exec("insert into OrderForm (FormCode, UserID, Status) values (@p0, @p1, 0)", form + 1, user.UserID);
            Assert.False(Users.Users.Check_User_first(user.UserID));

            // A new member starts at Normal, and UpdateVIP raises them to VIP. An ID matching no
            // member gives -1, which LevelIdToName maps to an empty string.
            Assert.Equal("Normal", Users.Users.LevelIdToName(Users.Users.CheckVIP(user.UserID)));
            Users.Users.UpdateVIP(user.UserID);
            Assert.Equal("VIP", Users.Users.LevelIdToName(Users.Users.CheckVIP(user.UserID)));
            Assert.Equal(-1, Users.Users.CheckVIP(-user.UserID));
            Assert.Equal("", Users.Users.LevelIdToName(-1));
        }

        [Fact]
        public void PointsRateDiscountAndPointsCartGoThroughTheMemberService()
        {
            // A random ID from 500000 to 899999 makes reruns unlikely to meet an existing member.
            // The member starts with 300 points at level 1.
            int id = 500000 + new Random().Next(400000);
            Post(new MemberService().Url + "/AddMember", "userID=" + id + "&points=300&level=1");
            // Two payment requests that hold points: 100 with Status 0 and 50 with Status 1.
            Exec("insert into OrderPayRequest (FormCode, UserID, PaidPoint, Status) values (1, @p0, 100, 0)", id);
            Exec("insert into OrderPayRequest (FormCode, UserID, PaidPoint, Status) values (2, @p0, 50, 1)", id);

            // Level 1 gives a point rate of 1.5, and GetUsersprice for 200 points is expected to
            // return 10.
            Assert.Equal(1.5m, Users.Users.GetPointRate(id));
            Assert.Equal(10.0, Prize.GetUsersprice(id, 200), 6);
            // 200 equals 300 less the 100 of the Status 0 request, so the Status 1 request's 50 is
            // not taken off. Adding 50 returns 1 and raises the balance to 250.
            Assert.Equal(200, Prize.getUserPoint(id));
            Assert.Equal(1, Prize.addUserPoint(id, 50, "gift"));
            Assert.Equal(250, Prize.getUserPoint(id));

            // Cart cost is each row's points times OrderAmount, with a null points cell counting
            // as 0. So 100 times 2 plus 0 times 5 gives 200, within 250, which is true. Adding a
            // row of 30 times 2 makes 260, over 250, which is false and reports 260.
            DataTable cart = new DataTable();
            cart.Columns.Add("points", typeof(int));
            cart.Columns.Add("OrderAmount", typeof(int));
            cart.Rows.Add(100, 2);
            cart.Rows.Add(DBNull.Value, 5);
            int points;
            Assert.True(Prize.CheckPointIsSatisfy(id, cart, out points));
            Assert.Equal(200, points);
            cart.Rows.Add(30, 2);
            Assert.False(Prize.CheckPointIsSatisfy(id, cart, out points));
            Assert.Equal(260, points);

            // id + 1 is expected to be unknown to the member service: adding points returns 0, the
            // price is 0 and the cart check fails.
            Assert.Equal(0, Prize.addUserPoint(id + 1, 50, "gift"));
            Assert.Equal(0.0, Prize.GetUsersprice(id + 1, 200));
            Assert.False(Prize.CheckPointIsSatisfy(id + 1, cart, out points));
        }

        [Fact]
        public void CouponSmsIsLoggedOnceAMobile()
        {
            // A random InfoID from 100000 to 899999, which D8 pads to eight digits, so 123456
            // gives mobile 13900123456.
            int infoID = 100000 + new Random().Next(800000);
            string mobile = "139" + infoID.ToString("D8");
            // Loads one card into pool 3 of the gift service before the updates that use this
            // mobile.
            Post(new GiveGift().Url + "/AddGiftCard", "Pool=3&CardNo=GC" + infoID + "&CardPwd=p" + infoID);
            // Two InfoIDs share one mobile, and only the first is expected in DeliverInfoLog.
            Users.Users.Update_UserInfo_GiftXml(infoID, "Mobile", mobile, 1001);
            Users.Users.Update_UserInfo_GiftXml(infoID + 1, "Mobile", mobile, 1001);
            Assert.Equal("Mobile", DatabaseTests.Scalar("select InfoType from DeliverInfoLog where InfoID = @p0", infoID));
            Assert.Null(DatabaseTests.Scalar("select InfoType from DeliverInfoLog where InfoID = @p0", infoID + 1));
        }

        [Fact]
        public void ReferralIsStoredWithTheClientAddress()
        {
            // A random registering user ID, so the single-row select below finds only this run's
            // row.
            int regUser = 100000 + new Random().Next(800000);
            Web.Request("http://www.selnotec.com/user/reg.aspx");
            Prize.addntegral(1001, regUser, "friend@mail.example", 10, 20, "msn");
            DataRow row = new SqlConn().sqlExecute("select * from w_MSN_Recommend where RegUserID = " + regUser).Rows.Cast<DataRow>().Single();
            Assert.Equal(1001, (int)row["RecommendUserID"]);
            Assert.Equal(0, (int)row["GetPoint"]);
            Assert.Equal("127.0.0.1", row["UserIP"]);
        }

        [Fact]
        public void PointsBuyOneGiftCardOfABatchADayWhileCardsAndPointsLast()
        {
            // A fresh batch costs 100 points a card and holds two cards, each with balance 50,
            // valid for a year.
            string batch = "B" + Guid.NewGuid().ToString("N").Substring(0, 12);
            Exec("insert into GiftCardExchange (CardNoBatch, Points) values (@p0, 100)", batch);
            foreach (string card in new[] { batch + "1", batch + "2" })
                Exec("insert into GiftCard (CardID, CardPass, Batch, Balance, EndTime) values (@p0, 'x', @p1, 50, @p2)", card, batch, DateTime.Now.AddYears(1));
            // rich ends with 250 points, poor with 99, one short of the price, and other with
            // exactly 100.
            UserRow rich = NewUser(), poor = NewUser(), other = NewUser();
            Member(rich.UserID, 0);
            Assert.Equal(1, Prize.addUserPoint(rich.UserID, 250, "gift"));
            Member(poor.UserID, 99);
            Member(other.UserID, 100);

            // Success takes 100 points (250 down to 150) and assigns the batch's first card to
            // rich.
            Assert.Equal("兑换成功", Exchange.ExchangeGiftCard(rich.UserID, batch));
            Assert.Equal(150, Prize.getUserPoint(rich.UserID));
            Assert.Equal(rich.UserID, DatabaseTests.Scalar("select UserID from GiftCard where CardID = @p0", batch + "1"));
            // A second exchange of the same batch by the same member on the same day is refused.
            Assert.Equal("对不起，您今日已经兑换过本种礼品卡。如有需要请明日兑换。", Exchange.ExchangeGiftCard(rich.UserID, batch));
            // 99 points is short of 100 and leaves the balance untouched. other's 100 is exactly
            // enough and takes the last card.
            Assert.Equal("积分不足", Exchange.ExchangeGiftCard(poor.UserID, batch));
            Assert.Equal(99, Prize.getUserPoint(poor.UserID));
            Assert.Equal("兑换成功", Exchange.ExchangeGiftCard(other.UserID, batch));
            // With both cards gone, poor gets the sold-out message rather than the short-of-points
            // one, so the stock check comes first. A batch with no GiftCardExchange row is refused
            // as unsupported.
            Assert.Equal("该礼品卡号批次已兑换完", Exchange.ExchangeGiftCard(poor.UserID, batch));
            Assert.Equal("该礼品卡号批次不支持兑换", Exchange.ExchangeGiftCard(rich.UserID, "no" + batch));
        }
    }
}
