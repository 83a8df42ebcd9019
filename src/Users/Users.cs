/*
 * Wraps reads and writes of user data for registration, password and answer changes, profile
 * edits, address defaults and member level checks. Most methods build SQL where or set fragments
 * and pass them to the data-layer Users and UserDetail classes or to SqlConn directly. String
 * inputs go through StringOper.SqlSafeString before being quoted, while numeric ids are
 * concatenated as they are. Passwords are stored as the MD5 value from the login Config, which Reg
 * and Changes_UserPWD both use. Two methods hash a fixed key string with request data to call
 * external gift and member services.
 */
using System;
using System.Data;
using Selnotec.www.DatasInfo.DataLayer.DataClasses;
using Selnotec.www.DatasInfo.DataLayer.DBOper;
using Selnotec.PMethod;
using Selnotec.PMethod.Sql;

using Selnotec.login.Rules;
using Selnotec.www.Rules.Shopping;
namespace Selnotec.www.Rules.Users
{
    /// <summary>
    /// 用户数据管理
    /// </summary>
    public class Users
    {
        /// <summary>
        /// 按照UserID查找用户
        /// </summary>
        /// <param name="UserID">用户uid</param>
        /// <returns></returns>
        public static Selnotec.www.DatasInfo.DataLayer.DataClasses.Users Select(int UserID)
        {
            // Returns null when the query gives no table or no rows. Otherwise only the first row
            // is mapped, so if several rows matched, just one would be returned.
            Selnotec.www.DatasInfo.DataLayer.DataClasses.Users oUser = null;
            string sqlWhere="UserID=" + UserID;
            DataTable dt=Selnotec.www.DatasInfo.DataLayer.DBOper.Users.Select(sqlWhere);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    oUser = new Selnotec.www.DatasInfo.DataLayer.DataClasses.Users(dt.Rows[0]);
                }
            }
            return oUser;
        }

        /// <summary>
        /// 用户注册
        /// </summary>
        /// <param name="user">Users 类型</param>
        /// <returns>TRUE（注册成功）/False（失败）</returns>
        public static bool Reg(Selnotec.www.DatasInfo.DataLayer.DataClasses.Users user)
        {
            bool Flag = false;
            // Both times are set from separate DateTime.Now reads, so a new account starts with
            // its last login at its registration moment.
            user.RegTime = DateTime.Now;
            user.LastLogin = DateTime.Now;
            // The plain password on the passed object is replaced by its hash. The caller's object
            // no longer holds the plain text, and calling Reg twice with the same object would
            // hash the hash.
            user.UserPwd = Selnotec.login.Rules.Config.MD5StringEncrypt(user.UserPwd);
            // The source cookie id is read twice and copied only when positive. A zero or negative
            // value leaves WebSourceID as the caller set it.
            if (WebSourceCookie.getCookieID() > 0)
            {
                user.WebSourceID = WebSourceCookie.getCookieID();
            }
            // The result is exactly what the data-layer Insert reports. Check_UserName is separate
            // and is not called here.
            Flag = Selnotec.www.DatasInfo.DataLayer.DBOper.Users.Insert(user);



            return Flag;
        }

        /// <summary>
        /// 检测注册时用户名是否存在
        /// </summary>
        /// <param name="UserName">注册时需要的用户名</param>
        /// <returns>TRUE（存在）/False（不存在）</returns>
        public static bool Check_UserName(string UserName)//检查用户名是否存在
        {
            bool Flag = false;
            // Returns true when at least one row matches, meaning the name is taken. A null or
            // empty table counts as not existing.
            string Where = "UserName='" + StringOper.SqlSafeString(UserName, true) + "'";
            DataTable dt = Selnotec.www.DatasInfo.DataLayer.DBOper.Users.Select(Where);
            if (dt != null && dt.Rows.Count > 0)
            {
                Flag = true;
            }
            return Flag;
        }


        /// <summary>
        /// 更改用户密码（找回密码用）
        /// </summary>
        /// <param name="UserName">更改时验证用户名</param>
        /// <param name="UserPWD">更改后的密码</param>
        /// <returns>TRUE（更改成功）/False（失败）</returns>
        public static bool Changes_UserPWD(string UserName,string UserPWD)
        {
            bool flag = false;
            int s;
            // The new password is hashed with the same routine Reg uses, so the stored value
            // matches what registration would produce. The user name is passed through
            // SqlSafeString, while the hash is inserted as it is.
            string Where = "Update Users set UserPwd='" + Selnotec.login.Rules.Config.MD5StringEncrypt(UserPWD) + "' where UserName='" + StringOper.SqlSafeString(UserName, true) + "'";
            s = new SqlConn().sqlUpdate(Where);
            // The count from sqlUpdate decides the result: zero means no row had that name, and
            // any other value gives true.
            if (s == 0)
            {
                flag = false;
            }
            else
            {
                flag = true;
            }
            return flag;
        }
        /// <summary>
        /// 更改密保答案
        /// </summary>
        /// <param name="UserName">验证用户名</param>
        /// <param name="Answer">更改后的密保答案</param>
        /// <returns>TRUE（更改成功）/False（失败）</returns>
        public static bool Changes_User_Answer(string UserName, string Answer)
        {
            bool flag = false;
            int s;
            // Follows the same pattern as the password change, but the answer is stored as escaped
            // plain text rather than hashed.
            string Where = "Update Users set Answer='" + StringOper.SqlSafeString(Answer, true) + "' where UserName='" + StringOper.SqlSafeString(UserName, true) + "'";
            s = new SqlConn().sqlUpdate(Where);
            if (s == 0)
            {
                flag = false;
            }
            else
            {
                flag = true;
            }
            return flag;
        }



        /// <summary>
        /// 修改用户资料
        /// </summary>
        /// <param name="TrueName">要修改的真实姓名</param>
        /// <param name="Email">要修改的EMAIL</param>
        /// <param name="Mobile">要修改的手机</param>
        /// <param name="Address">要修改的地址</param>
        /// <param name="Postalcode">要修改的邮编</param>
        /// <param name="Vocation">要修改的职业</param>
        /// <param name="UserName">根据UserName进行验证修改</param>
        public static int Update_User_Info(string TrueName, string Email, string Mobile, string Address, string Postalcode, string Vocation, string UserName)
        {
            // Builds one SET clause for six profile columns. Every value is escaped and quoted, so
            // an empty argument writes an empty string rather than leaving the column unchanged.
            string Value = "TrueName='" + StringOper.SqlSafeString(TrueName, true) +
                "',Email='" + StringOper.SqlSafeString(Email, true) +
                "', Mobile='" + StringOper.SqlSafeString(Mobile, true) +
                "', Address='" + StringOper.SqlSafeString(Address, true) +
                "', Postalcode='" + StringOper.SqlSafeString(Postalcode, true) +
                "', Vocation='" + StringOper.SqlSafeString(Vocation, true) + "'";
            string Where = "UserName='" + StringOper.SqlSafeString(UserName, true) + "'";

            // Returns whatever the data-layer Update reports for rows matching the user name.
            return Selnotec.www.DatasInfo.DataLayer.DBOper.Users.Update(Value, Where);
        }
        /// <summary>
        /// 修改用户资料,users,userDetial 都需要修改
        /// </summary>
        /// <param name="ur"></param>
        /// <param name="ud"></param>
        /// <param name="BTimeExist"></param>
        /// <returns></returns>
        public static bool Update_User_Info_Ex(Selnotec.www.DatasInfo.DataLayer.DataClasses.Users ur, Selnotec.www.DatasInfo.DataLayer.DataClasses.UserDetail ud, bool BTimeExist)
        {
                // The Users row is written first and unconditionally. It therefore stays updated
                // even when the detail write below does not succeed and the method returns false.
                int R = Selnotec.www.DatasInfo.DataLayer.DBOper.Users.Update(ur);
                int D = 0;
                // Exactly one existing detail row leads to an update. Zero rows, or more than one,
                // fall through to an insert branch.
                if (Selnotec.www.DatasInfo.DataLayer.DBOper.UserDetail.Select("UserID=" + ur.UserID.ToString()).Rows.Count == 1)
                {
                     D = Selnotec.www.DatasInfo.DataLayer.DBOper.UserDetail.Update(ud);
                }
                else
                {
                    // BTimeExist chooses between the data-layer Insert, which takes the whole
                    // detail object, and a hand-written insert that puts NULL in the second
                    // column.
                    if (BTimeExist)//如果传参时间和数据库中的不同，说明时间已经被更新
                    {
                        if (Selnotec.www.DatasInfo.DataLayer.DBOper.UserDetail.Insert(ud))
                        {
                            D = 1;
                        }
                        else
                        {
                            D = 0;
                        }
                    }
                    else //如果时间没有更新，则可以使用按照UserID插入的方式
                    {
                        // Values go in by position: user id, NULL, interest, then self
                        // introduction. The column order of UserDetail must match this list.
                        System.Data.SqlClient.SqlCommand Sqlcom = new System.Data.SqlClient.SqlCommand("INSERT INTO UserDetail VALUES(@UID,NULL,@Inst,@SInfo)");
                        Sqlcom.Parameters.Add("@UID", SqlDbType.Int).Value = ud.UserID;
                        Sqlcom.Parameters.Add("@Inst", SqlDbType.NVarChar).Value = ud.Interest;
                        Sqlcom.Parameters.Add("@SInfo", SqlDbType.NVarChar).Value = ud.SelfIntro;
                        D = new SqlConn().sqlUpdate(Sqlcom);
                    }
                }
                // True only when the Users update and the detail write each report exactly 1.
                if (R == 1 && D == 1) return true; else return false;
        }
        /// <summary>
        /// 修改用户资料
        /// </summary>
        /// <param name="TrueName">用户名称</param>
        /// <param name="Email">用户Email</param>
        /// <param name="Mobile">用户Mobile</param>
        /// <param name="Address">用户Address</param>
        /// <param name="Postalcode">用户邮编</param>
        /// <param name="Vocation">用户职业</param>
        /// <param name="UserName">验证UserName</param>
        /// <param name="Interest">用户爱好</param>
        /// <param name="SelfIntro">用户个人简介</param>
        /// <param name="Birthday">用户生日</param>
        /// <param name="Sex">性别</param>
        /// <param name="UserID">用户标识</param>
        /// <returns></returns>
        public static int Update_User_Info_Ex(int Sex,string TrueName, string Email, string Mobile, string Address, string Postalcode, string Vocation, string UserName, string Interest, string SelfIntro, DateTime Birthday, int UserID)
        {
            // Sex is written as a bare number, while the text fields are escaped and quoted.
            string Value = string.Format("TrueName='{0}',Email='{1}', Mobile='{2}', Address='{3}', Postalcode='{4}', Vocation='{5}', Sex={6}",
                StringOper.SqlSafeString(TrueName, true),
                StringOper.SqlSafeString(Email, true),
                StringOper.SqlSafeString(Mobile, true),
                StringOper.SqlSafeString(Address, true),
                StringOper.SqlSafeString(Postalcode, true),
                StringOper.SqlSafeString(Vocation, true),
                Sex);
            string Where = string.Format("UserName='{0}'", StringOper.SqlSafeString(UserName, true));
            // The Users row is matched by name but the detail row by id, so both arguments must
            // refer to the same user.
            string uWhere = string.Format("UserID={0}", UserID);
            //更新UserDetail表
            Selnotec.www.DatasInfo.DataLayer.DataClasses.UserDetail UserDUpdate = new Selnotec.www.DatasInfo.DataLayer.DataClasses.UserDetail();
            UserDUpdate.UserID = UserID;
            UserDUpdate.SelfIntro = SelfIntro;
            UserDUpdate.Interest = Interest;
            UserDUpdate.Birthday = Birthday;
            int Flag = 0;


            // Inserts when no detail row exists and updates otherwise. An insert that returns
            // false adds nothing to the count.
            if (Selnotec.www.DatasInfo.DataLayer.DBOper.UserDetail.Select(uWhere).Rows.Count == 0) //如果还没有设置过UserDetail
            {
                if (Selnotec.www.DatasInfo.DataLayer.DBOper.UserDetail.Insert(UserDUpdate))
                {
                    Flag = Flag + 1;
                }
                
            }
            else
            {
                Flag = Flag + Selnotec.www.DatasInfo.DataLayer.DBOper.UserDetail.Update(UserDUpdate);
            }
                // The result sums both writes. For example, a successful insert (1) plus a Users
                // update reporting 1 returns 2, while 1 means only one of the two took effect.
                Flag = Flag + Selnotec.www.DatasInfo.DataLayer.DBOper.Users.Update(Value, Where);
   


            return Flag;
        }
        public static void Insert_User_Address(Selnotec.www.DatasInfo.DataLayer.DataClasses.Addressee add)
        {
            // Nothing happens when no user with that id is found.
            Selnotec.www.DatasInfo.DataLayer.DataClasses.Users u = Selnotec.www.Rules.Users.Users.Select(add.UserID);//获取用户信息

            if (u != null)//能够查到用户
            {

                // Only users without a province are changed. The address's province, area and city
                // are written unconditionally, while postal code, address, phone and mobile are
                // filled only where empty. A user who already has a province keeps all fields as
                // they are.
                if (u.Province == null || u.Province == "")//省份，如果用户的省份没有数据
                {
                    u.Province = add.Province;//省份，市，地区，全数据设置为此
                    u.Area = add.Area;
                    u.City = add.City;
                    u.UserID = add.UserID;//按照用户ID更新该用户

                    if (u.Postalcode == "" || u.Postalcode == null) u.Postalcode = add.Postalcode;
                    if (u.Address == "" || u.Address == null) u.Address = add.Address;
                    if (u.Phone == "" || u.Phone == null) u.Phone = add.Phone;
                    if (u.Mobile == "" || u.Mobile == null) u.Mobile = add.MobilePhone;//电话之类的用户资料没有的话都设置为现在的收件人信息
                    // The update result is ignored, so this method gives callers no sign of
                    // failure.
                    Selnotec.www.DatasInfo.DataLayer.DBOper.Users.Update(u, true);
                }
            }
        }


        /// <summary>
        /// 检查用户是否有过交易
        /// </summary>
        /// <param name="UserID">需要查询的用户ID</param>
        /// <returns>TRUE（没有）/FALSE（有）</returns>
        public static bool Check_User_first(int UserID)
        {
            bool flag = false;
            // Orders with status -1 or -5 are skipped. Any other order for the user makes the
            // result false, and true means none was found, including when the query returns null.
            string s = "select 0 from OrderForm(nolock) where UserID=" + UserID + " and Status!=-1 and Status!=-5";
            DataTable dt = new SqlConn().sqlExecute(s);

            if (dt != null && dt.Rows.Count > 0)
            {
                flag = false;
            }
            else
            {
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// 检查密码找回时的信息有效性
        /// </summary>
        /// <param name="TrueName">检查时的真实姓名</param>
        /// <param name="Email">检查时的Email</param>
        /// <returns>True（有效）/False（无效）</returns>
        public static bool Check_User_Info(string TrueName, string Email)
        {
            bool flag=false;
            // Returns true only when no user has both this real name and this email. A match
            // returns false.
            string where = "TrueName='" + StringOper.SqlSafeString(TrueName, true) + "' and Email='" + StringOper.SqlSafeString(Email, true) + "'";
            
            DataTable dt = Selnotec.www.DatasInfo.DataLayer.DBOper.Users.Select(where);
            if (dt != null && dt.Rows.Count > 0)
            {
                flag = false;
            }
            else
            {
                flag = true;
            }
            return flag;
        }
        public static bool Check_User_Info(string Email)
        {
            bool flag = false;
            // This overload compares the given value against UserName, not the Email column. As
            // above, it returns true when no such user exists.
            string where = "UserName='" + StringOper.SqlSafeString(Email, true) + "'";

            DataTable dt = Selnotec.www.DatasInfo.DataLayer.DBOper.Users.Select(where);
            if (dt != null && dt.Rows.Count > 0)
            {
                flag = false;
            }
            else
            {
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// 检查用户是否为VIP会员
        /// </summary>
        /// <param name="UserID">需要检查的用户ID</param>
        /// <returns>-1（出错）/0（不是）/1（是）</returns>
        public static int CheckVIP(int UserID)
        {
            // -1 stays when no user row is found. Otherwise LevelID is returned as stored, so 2
            // can come back as well as 0 or 1.
            int flag = -1;
            string Where = "UserID=" + UserID;
            DataTable dt = Selnotec.www.DatasInfo.DataLayer.DBOper.Users.Select(Where);
            if (dt != null && dt.Rows.Count > 0)
            {
                Selnotec.www.DatasInfo.DataLayer.DataClasses.Users u = new Selnotec.www.DatasInfo.DataLayer.DataClasses.Users(dt.Rows[0]);
                flag = u.LevelID;
            }
            return flag;
        }
        /// <summary>
        /// 修改用户额外积分并转为VIP会员
        /// </summary>
        /// <param name="UserID">需要修改的用户</param>
        public static void UpdateVIP(int UserID)
        {
            // Sets LevelID to 1 for that id and discards the update result; no other column is
            // changed.
            string Value = "LevelID=1";
            string Where = "UserID=" + UserID;
            Selnotec.www.DatasInfo.DataLayer.DBOper.Users.Update(Value, Where);//升级
        }

        /// <summary>
        /// 根据更改前后的用户眅个人信息判断是否有必要增发礼券
        /// </summary>
        /// <param name="oldUsers">更改前的个人信息</param>
        /// <param name="newUsers">更改后的个人信息</param>
        /// <returns>True（修改）/False（不需要）</returns>
        public static bool Check_UpdateInfo(Selnotec.www.DatasInfo.DataLayer.DataClasses.Users oldUsers, Selnotec.www.DatasInfo.DataLayer.DataClasses.Users newUsers)
        {
            bool flag = false;
            // Each field is compared after treating null as empty and trimming, so null against ""
            // or " 123" against "123" count as unchanged. Any one differing field makes the result
            // true. Name, email, city and province are not compared.
            if ((oldUsers.Mobile ?? "").Trim() != (newUsers.Mobile ?? "").Trim()) flag = true;
            if ((oldUsers.Address ?? "").Trim() != (newUsers.Address ?? "").Trim()) flag = true;
            if ((oldUsers.Postalcode ?? "").Trim() != (newUsers.Postalcode ?? "").Trim()) flag = true;
            if ((oldUsers.Phone ?? "").Trim() != (newUsers.Phone ?? "").Trim()) flag = true;
            return flag;
        }
        /// <summary>
        /// 根据更改前后的收件人信息判断是否有必要增发礼券
        /// </summary>
        /// <param name="oleAddressee">更改前的收件人信息</param>
        /// <param name="newAddressee">更改后的收件人信息</param>
        /// <returns>True（修改）/False（不需要）</returns>
        public static bool Check_Update_Addressee(Selnotec.www.DatasInfo.DataLayer.DataClasses.Addressee oleAddressee, Selnotec.www.DatasInfo.DataLayer.DataClasses.Addressee newAddressee)
        {
            bool flag = false;
            // Applies the same rule to an addressee, with MobilePhone in place of Mobile.
            if ((oleAddressee.MobilePhone ?? "").Trim() != (newAddressee.MobilePhone ?? "").Trim()) flag = true;
            if ((oleAddressee.Address ?? "").Trim() != (newAddressee.Address ?? "").Trim()) flag = true;
            if ((oleAddressee.Postalcode ?? "").Trim() != (newAddressee.Postalcode ?? "").Trim()) flag = true;
            if ((oleAddressee.Phone ?? "").Trim() != (newAddressee.Phone ?? "").Trim()) flag = true;
            return flag;
        }

        /// <summary>
        /// 发送单笔短信礼券，主要用于5.2活动
        /// </summary>
        /// <param name="InfoID">需要更新的ID</param>
        /// <param name="mobile">接收短信的手机号</param>
        /// <param name="InfoType">更改类型</param>
        public static void Update_UserInfo_GiftXml(int InfoID, string InfoType, string mobile, int UserID)
        {
            // The service password is the MD5 hex text of the fixed key string, the activity id
            // and the mobile number, joined in that order, as produced by the FormsAuthentication
            // helper.
            int activeID = Selnotec.www.Rules.Config.activeID;
            string pw = "SP_MD5_KEY_PLACEHOLDER" + activeID + mobile;
            // The template's two format slots are not filled here; it is passed to SendMessage as
            // it is.
            const string smsText = "尊敬的VANCL用户,您的礼券卡号{0} 密码{1},满200减20";
            pw = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(pw, "md5");
            Selnotec.www.Rules.SelnotecXml.GiveGift.GiveGift sender = new Selnotec.www.Rules.SelnotecXml.GiveGift.GiveGift();
            int ResultCode = sender.SendMessage(activeID, mobile, UserID, smsText, 0, pw, 0);
            // Only a result code of 1 writes the delivery log entry; any other code leaves no
            // record from this method.
            if (ResultCode == 1) Selnotec.www.DatasInfo.Proc.w_Users_Update.Exec_ProcDeliverInfoLogInsert(InfoID, InfoType);
        }

        /// <summary>
        /// 获取积分比率
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public static decimal GetPointRate(int userId)
        {
            Selnotec.www.Rules.SelnotecXml.Member.MemberInfo myInfo = new Selnotec.www.Rules.SelnotecXml.Member.MemberInfo();
            Selnotec.www.Rules.SelnotecXml.Member.MemberService ms = new Selnotec.www.Rules.SelnotecXml.Member.MemberService();
            // Here the user id comes before the fixed key string, the reverse of the gift method,
            // so the two hashes are built differently.
            string originalPassword = userId + "SP_MD5_KEY_PLACEHOLDER";
            string strHashPwd = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(originalPassword, "md5");
            myInfo = ms.GetMemberInfo(userId, strHashPwd);
            // The rate is taken straight from the member service reply, with no fallback value.
            decimal rate = myInfo.PointRate;
            return rate;
        }

         /// <summary>
        /// 根据用户等级Id获取等级
        /// </summary>
        /// <param name="userLevel"></param>
        /// <returns></returns>
        public static string LevelIdToName(int userLevel)
        {
            string str = "";
            // Returns Normal, VIP or SVIP for 0, 1 and 2. Any other level, including -1 from
            // CheckVIP, gives an empty string.
            switch (userLevel)
            {
                case 0:
                    return str="Normal";
                    
                case 1:
                    return str="VIP";
                    
                case 2:
                    return str="SVIP";
            }
            return str;
        }
    }
}
