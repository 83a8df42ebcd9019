/*
 * Wraps the member and award web services and the order database for point-based prizes and member
 * pricing. Each service call is signed with an MD5 hash of its key arguments plus a fixed suffix,
 * computed by FormsAuthentication and passed with the request. When an order is placed, addprize
 * loads the user's redeemable prizes from Shopping_Car and confirms each one with AwardFollowOrder
 * before writing a zero-price order line. The point checks read the member's balance through
 * getUserPoint, so pending payment holds reduce what CheckPointIsSatisfy accepts.
 */
using System;
using System.Web;
using System.Web.Security;
using Selnotec.www.Rules.SelnotecXml.Awards;
using Selnotec.www.Rules.SelnotecXml.Member;
using System.Data;
using Selnotec.PMethod;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;
using Selnotec.www.DatasInfo.DataLayer.DataClasses;
using Selnotec.www.DatasInfo.DataLayer.DBOper;
using System.Web.Services;

namespace Selnotec.www.Rules.Shopping
{
    public class Prize
    {
        /// <summary>
        /// 返回数值商品，所有参与促销活动且是整单赠品的商品列表
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public static ChangedAward[] GetNoForm(int UserID)
        {
            AwardsService service = new AwardsService();
            // Unlike the other calls here, this signature hashes only a fixed string with no user
            // or order value in it, and it is not uppercased.
            string val = FormsAuthentication.HashPasswordForStoringInConfigFile("YOUR_SP_MD5_KEY1", "md5");            
            return service.GetNoForm(1, UserID,val);
        }

        public static bool AwardFollowOrder(string ProductCode, long FormCode)
        {
            bool r = false;

            MemberService service = new MemberService();           
            // The signature covers product and order together, so a key made for one pairing does
            // not match another order.
            string productkey = ProductCode + FormCode.ToString() + "YOUR_SP_MD5_KEY";

            string keys = FormsAuthentication.HashPasswordForStoringInConfigFile(productkey, "md5").ToUpper();
            // Only FollowOrderEnum.Succ counts as success; every other result leaves r false.
            FollowOrderEnum FoE = service.AwardFollowOrder(ProductCode, FormCode, keys);
            if (FoE == FollowOrderEnum.Succ) {
                r = true;
            }

            return r;
        }

        /// <summary>
        /// 将积分商品添加到数据库，并且扣除积分
        /// </summary>
        /// <param name="oform"></param>
        public static void addprize(Selnotec.www.DatasInfo.DataLayer.DataClasses.OrderForm oform)
        {
            Shopping_Car car = new Shopping_Car() ;           
            // The prize list is taken per user and house, not from the order lines, so each prize
            // is checked against the order here.
            ChangedAward[] ca = car.get_prize_ForOrder(oform.UserID, oform.HouseCode);
            for (int i = 0; i < ca.Length; i++) {
                // Short-circuit order matters: the remote AwardFollowOrder call is made only for
                // awards whose Status already reaches Amount, so it is not made for prizes that
                // fail that check.
                if (ca[i].Status >= ca[i].Amount && AwardFollowOrder(ca[i].ProductCode,oform.FormCode)) {
                // Prize lines are inserted with SellPrice 0 and a marked name, so they add nothing
                // to the order value.
                OrderDetail1.Insert(new OrderDetail() { 
                FormCode = oform.FormCode,
                OrderAmount = ca[i].Amount,
                PremiumID=0,
                ProductCode=ca[i].ProductCode,
                ProductName=ca[i].ProductName+"( 积分奖品 )",
                SellPrice=0,
                Size=ca[i].Sizes,
                SuitCode="0",
                SuitRowNo=-2019,
                Unit=ca[i].UNit});
            }
            }
        }

        /// <summary>
        /// 返回会员的价格
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public static double GetUsersprice(int UserID,double NewMoney)
        {
            MemberService clClub = new MemberService();
            string vldkey = UserID.ToString() + "YOUR_SP_MD5_KEY";
            string keys = FormsAuthentication.HashPasswordForStoringInConfigFile(vldkey, "md5").ToUpper();
            MemberInfo member = clClub.GetMemberInfo(UserID, keys);
            double result = 0.00;
            if (member != null)
            {
                // The result is the amount saved, not the price to pay: NewMoney 100 with Discount
                // 0.9 gives 100 - 90 = 10. An unknown member or a Discount of 0 or less returns 0.
                if (member.Discount > 0) result = (NewMoney - NewMoney * Convert.ToDouble(member.Discount));
                
            }
            return result;
        }

        /// <summary>
        /// 验证用户是否有足够的积分和其他附加条件。
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="pointTable"></param>
        /// <param name="points">需要消耗的总积分。</param>
        /// <returns></returns>        
        public static bool CheckPointIsSatisfy(int UserID,DataTable pointTable,out int points) {//积分支付验证
            int pointSum = 0;
            if (pointTable != null && pointTable.Rows.Count > 0) {
                for (int i = 0; i < pointTable.Rows.Count; i++) {
                    // The conditional applies to the whole product, so a row whose points is
                    // DBNull adds 0. Otherwise it adds points times OrderAmount, e.g. 50 points ×
                    // 3 = 150.
                    pointSum += pointTable.Rows[i]["points"] is DBNull ? 0 : Convert.ToInt32(pointTable.Rows[i]["points"]) * Convert.ToInt32(pointTable.Rows[i]["OrderAmount"]);
                }
            }
            points = pointSum;
            // With a null or empty table the sum is 0, which passes unless pending holds have
            // pushed the balance below zero.
            return getUserPoint(UserID) >= pointSum;
        }


        /// <summary>
        /// 返回用户的积分数量
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public static int getUserPoint(int UserID)
        {
            MemberService clClub = new MemberService();
            string vldkey = UserID.ToString() + "YOUR_SP_MD5_KEY";
            string keys = FormsAuthentication.HashPasswordForStoringInConfigFile(vldkey, "md5").ToUpper();
            MemberInfo member = clClub.GetMemberInfo(UserID, keys);
            // Points already held by pending payments are subtracted, so the balance can be lower
            // than the stored total. A member the service does not know holds 0 points.
            return (member == null ? 0 : member.Points) - OrderPayRequest.UserTempPaidPoint(UserID);
        }

        /// <summary>
        /// 添加积分
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="points">积分</param>
        /// <param name="Text">描述</param>
        public static int addUserPoint(int UserID, int points, string Text)
        {
            MemberService clClub = new MemberService();
            // The points amount is part of the signature, so a key made for one amount does not
            // match a different amount.
            string vldkey = UserID.ToString() + points.ToString() + "YOUR_SP_MD5_KEY";
            string keys = FormsAuthentication.HashPasswordForStoringInConfigFile(vldkey, "md5").ToUpper();
            return clClub.GivePointsSimple(UserID, points, Text, keys);
        }

        public static void addntegral(int UserID, int RegUserID, string RegEmail, int GetPoint, int GetPoint_, string Text)
        {
            // The caller's host address is stored with the recommendation row.
            string UserIP = PMethod.Users.getUserHostAddress();
            SqlCommand cmd = new SqlCommand("Insert into w_MSN_Recommend (RegUserID,RegEmail,RecommendUserID,GetPoint,UserIP) values (@RegUserID,@RegEmail,@UserID,@GetPoint,@UserIP)");
            cmd.Parameters.Add("@UserID", SqlDbType.Int).Value = UserID;
            cmd.Parameters.Add("@RegUserID", SqlDbType.Int).Value = RegUserID;
            cmd.Parameters.Add("@RegEmail", SqlDbType.NVarChar, 100).Value = RegEmail;
            cmd.Parameters.Add("@GetPoint", SqlDbType.Int).Value = 0;
            cmd.Parameters.Add("@UserIP", SqlDbType.NVarChar, 50).Value = UserIP;
            new SqlConn().sqlUpdate(cmd);
        }
  
    }
}
