/*
 * Registers or logs in users who arrive from a partner source and keeps the user-to-partner
 * binding rows in w_CooperateVSUser. RegOrLogin decides the path with Check_UserName on the email.
 * New users go through RegUser, which registers, logs in and returns the user id, then get a
 * binding row from InsertCooperateVSUser. Existing users are looked up with GetCooperateVSUser,
 * are bound if no binding exists, and are then logged in. SendCardInfo checks an activity's flag
 * and time window and picks a card for a mobile number; EditSendMessage fills the SMS template,
 * sends it, and only then marks the card row as assigned.
 */
using System;
using System.Linq;
using System.Text;
using Selnotec.www.Rules.Shopping;
using System.Data;
using Selnotec.PMethod.Sql;
using Selnotec.login.Rules.Users;
using Selnotec.login.DatasInfo;
using Selnotec.www.DatasInfo.DataLayer.DBOper;
using Selnotec.www.DatasInfo.DataLayer.DataClasses;
using Selnotec.login.DatasInfo.DataLayer.DataClasses;
using Selnotec.www.Rules.Activities.QQFanLi;
using Selnotec.login.Rules;

namespace Selnotec.www.Rules.Cooperate
{
    #region 合作伙伴
    /// <summary>
    /// 合作伙伴
    /// </summary>
    public class HP
    {

        /// <summary>
        /// 验证是否为邮箱
        /// </summary>
        /// <param name="email"></param>
        /// <returns></returns>
        public static bool IsValidEmail(string email)
        {
            if (string.IsNullOrEmpty(email)) return false;
            return System.Text.RegularExpressions.Regex.Match(email,
              @"^\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$",
              System.Text.RegularExpressions.RegexOptions.Compiled).Success;
        }

        /// <summary>
        /// 验证是否为手机号
        /// </summary>
        /// <param name="Mobile"></param>
        /// <returns></returns>
        public static bool IsValidMobile(string Mobile)
        {
            // The length test runs first, so the regex only ever sees 11-character strings; Mobile
            // must not be null when this is called.
            if (Mobile.Length != 11)
            {
                return false;
            }
            // Accepts a leading 1, any digit, then nine more digits. "13812345678" passes;
            // "23812345678" fails on the first character.
            string partern = @"^(1[0-9])\d{9}$";
            if (System.Text.RegularExpressions.Regex.IsMatch(Mobile, partern))
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// 验证Code是否合法
        /// </summary>
        /// <param name="ActiveID"></param>
        /// <param name="Code"></param>
        /// <returns></returns>
        public static DataTable GetActiveValidCode(string ActiveID, string Code)
        {
            // An empty DataTable, not null, comes back when ActiveID is empty, and no query is run
            // in that case.
            DataTable dt = new DataTable();
            if (!string.IsNullOrEmpty(ActiveID))
            {
                // Only rows with IsEnable=1 are returned; each value goes through SqlSafeString
                // before being placed inside the quoted literal.
                string sql = @"select * from w_activevalidcode where IsEnable=1 and ActiveID='"
                  + Selnotec.PMethod.StringOper.SqlSafeString(ActiveID, true) + "'";
                // Without a Code the filter stays at activity level, so every enabled code of that
                // activity is returned.
                if (!string.IsNullOrEmpty(Code))
                {
                    sql +=@" and Code='"+Selnotec.PMethod.StringOper.SqlSafeString(Code,true)+"'";
                }
                dt = new SqlConn().sqlExecute(sql);
            }
            return dt;
        }


        /// <summary>
        /// 根据合作伙伴的账号(Email)判断是否注册过,
        /// 没注册过：
        /// 则注册VANCL账号,并插入用户跟合作伙伴账户间的绑定关系(登录的账号为Email,密码为系统随机生成6位数字)
        /// 注册过:
        /// 则直接为该账号登录VANCL(登录的账号为Email,密码为系统随机生成的密码[如果该账号为第一次被绑定的，则为系统生成6位随机数字,否则的话密码为已绑定过的密码])
        /// </summary>
        /// <param name="Email"></param> 
        /// <param name="webSource"></param>
        /// <returns></returns> 
        public static bool RegOrLogin(string Email, string webSource, string password)
        {
            // The result stays false unless a branch completes fully. For example, a successful
            // registration followed by a binding insert that returns 0 still yields false.
            bool r = false;
            // The email is used as the username. A false result from Check_UserName means no such
            // user exists yet, so the user is registered.
            if (!Users.Users.Check_UserName(Email))  //判断是否有该用户
            {
                // RegUser has already logged the new user in, so success on this path only depends
                // on the binding insert.
                int useid = HP.RegUser(Email, webSource, password);
                if (useid > 0)
                {
                    int sysflag = HP.InsertCooperateVSUser(useid, webSource);
                    if (sysflag > 0)
                    {
                        r = true;
                    }
                }
            }
            else
            {
                //Email是否绑定了合作伙伴
                DataTable dt = HP.GetCooperateVSUser(Email, webSource);
                // An existing binding leads straight to login. With no password,
                // fanli.UserLoginMethod logs in by email alone; otherwise the password is checked
                // together with the current request's client address.
                if (dt != null && dt.Rows.Count > 0)
                {
                    if (string.IsNullOrEmpty(password))
                    {
                        r = fanli.UserLoginMethod(Email);
                    }
                    else
                    {
                        r = UserLogin.UserLoginMethod(Email, password, System.Web.HttpContext.Current.Request.UserHostAddress);
                    }
                }
                else
                {
                    // No binding yet, so one is created for the existing user's id before logging
                    // in. If the insert returns 0, no login is attempted and false is returned.
                    int sysflag = HP.InsertCooperateVSUser(HP.GetUserIdByEmail(Email), webSource);
                    if (sysflag > 0)
                    {
                        if (string.IsNullOrEmpty(password))
                        {
                            r = fanli.UserLoginMethod(Email);
                        }
                        else
                        {
                            r = UserLogin.UserLoginMethod(Email, password, System.Web.HttpContext.Current.Request.UserHostAddress);
                        }
                    }
                }
            }
            return r;
        }
        /// <summary>
        /// 根据合作伙伴的账号(Email)判断是否注册过,
        /// 没注册过：
        /// 则注册VANCL账号,并插入用户跟合作伙伴账户间的绑定关系(登录的账号为Email,密码为系统随机生成6位数字)
        /// 注册过:
        /// 则直接为该账号登录VANCL(登录的账号为Email,密码为系统随机生成的密码[如果该账号为第一次被绑定的，则为系统生成6位随机数字,否则的话密码为已绑定过的密码])
        /// </summary>
        /// <param name="Email"></param> 
        /// <param name="webSource"></param>
        /// <param name="cooperateUserID"></param>
        /// <returns></returns>
        public static bool RegOrLogin(string Email, string webSource, string password, string cooperateUserID)
        {
            // Works like the three-argument overload, but the binding row also stores
            // cooperateUserID. For an existing, unbound account, a supplied password is verified
            // before any binding row is written.
            bool r = false;
            if (!Users.Users.Check_UserName(Email))  //判断是否有该用户
            {
                int useid = HP.RegUser(Email, webSource, password);
                if (useid > 0)
                {
                    int sysflag = HP.InsertCooperateVSUser(useid, webSource, cooperateUserID);
                    if (sysflag > 0)
                    {
                        r = true;
                    }
                }
            }
            else
            {
                //Email是否绑定了合作伙伴
                DataTable dt = null;
                // When cooperateUserID is given, an existing binding must match it as well;
                // otherwise any active binding of this email to webSource counts.
                if (!string.IsNullOrEmpty(cooperateUserID))
                {
                    dt = HP.GetCooperateVSUser(Email, webSource, cooperateUserID);
                }
                else
                {
                    dt = HP.GetCooperateVSUser(Email, webSource);
                }
                if (dt != null && dt.Rows.Count > 0)
                {
                    if (string.IsNullOrEmpty(password))
                    {
                        r = fanli.UserLoginMethod(Email);
                    }
                    else
                    {
                        r = UserLogin.UserLoginMethod(Email, password, System.Web.HttpContext.Current.Request.UserHostAddress);
                    }
                }
                else
                {
                    //没有绑定
                    int sysflag = 0;
                    // Without a password the binding is inserted first, and the passwordless login
                    // follows only if that insert reported success.
                    if (string.IsNullOrEmpty(password))   //没有传入密码
                    {
                        sysflag = HP.InsertCooperateVSUser(HP.GetUserIdByEmail(Email), webSource, cooperateUserID);
                        if (sysflag > 0)
                        {
                            r = fanli.UserLoginMethod(Email);
                        }
                    }
                    else
                    {
                        //有验证密码
                        DataTable userdt = HP.GetUserByNamePass(Email, password);
                        // The credentials are verified before the binding is inserted, so a wrong
                        // password leaves no binding row behind. UserLoginMethod then checks the
                        // password again along with the request address.
                        if (userdt != null && userdt.Rows.Count > 0)
                        {
                            sysflag = HP.InsertCooperateVSUser(HP.GetUserIdByEmail(Email), webSource, cooperateUserID);
                            if (sysflag > 0)
                            {
                                r = UserLogin.UserLoginMethod(Email, password, System.Web.HttpContext.Current.Request.UserHostAddress);
                            }
                        }
                    }
                }
            }
            return r;
        }

        /// <summary>
        /// 获得用户信息
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="password">密码</param>
        /// <returns></returns>
        public static DataTable GetUserByNamePass(string username, string password)
        {
            DataTable dt = null;
            // The lookup receives the MD5StringEncrypt form of the password rather than the plain
            // text, so it returns rows only when that hashed value matches.
            dt = Selnotec.login.DatasInfo.Proc.UserCenter.GetUserInfo(username, Selnotec.login.Rules.Config.MD5StringEncrypt(password));

            return dt;
        }

        /// <summary>
        /// 根据UserName和websource判断是否绑定了合作伙伴
        /// </summary>
        /// <param name="Email"></param>
        /// <param name="webSource"></param>
        /// <returns></returns>
        public static DataTable GetCooperateVSUser(string Email, string webSource)
        {
            // Both Email and webSource are required here; if either is empty, no query runs and an
            // empty table comes back.
            DataTable dt = new DataTable();
            if (!string.IsNullOrEmpty(Email) && !string.IsNullOrEmpty(webSource))
            {
                // Only bindings with CooperateState=0 count, and the join to users matches the
                // email against UserName.
                string strWhere = " where c.CooperateState=0 ";
                strWhere += @" and c.Websource='" + Selnotec.PMethod.StringOper.SqlSafeString(webSource, true) + @"'";
                strWhere += @" and u.UserName='" + Selnotec.PMethod.StringOper.SqlSafeString(Email, true) + @"'";
                string sql = " select c.* from w_CooperateVSUser(nolock) as c inner join users as u on u.userid=c.userid " + strWhere;
                dt = new SqlConn().sqlExecute(sql);
            }
            return dt;
        }

        /// <summary>
        /// 通过合作伙伴的账号Email、COOPERATEUSERID判断是否绑定了合作伙伴
        /// </summary>
        /// <param name="Email"></param>
        /// <param name="webSource"></param>
        /// <returns></returns>
        public static DataTable GetCooperateVSUser(string Email, string webSource, string cooperateUserID)
        {
            // Unlike the two-argument overload, every filter is optional. With all three empty,
            // the query returns every binding with CooperateState=0.
            DataTable dt = new DataTable();
            string strWhere = " where c.CooperateState=0 ";
            if (!string.IsNullOrEmpty(Email))
            {
                strWhere += @" and u.UserName='" + Selnotec.PMethod.StringOper.SqlSafeString(Email, true) + @"'";
            }
            if (!string.IsNullOrEmpty(webSource))
            {
                strWhere += @" and c.Websource='" + Selnotec.PMethod.StringOper.SqlSafeString(webSource, true) + @"'";
            }
            if (!string.IsNullOrEmpty(cooperateUserID))
            {
                strWhere += @" and c.CooperateUserId='" + Selnotec.PMethod.StringOper.SqlSafeString(cooperateUserID, true) + @"'";
            }
            string sql = " select c.* from w_CooperateVSUser(nolock) as c inner join users as u on u.userid=c.userid " + strWhere;
            dt = new SqlConn().sqlExecute(sql);
            return dt;
        }


        /// <summary>
        /// 根据数据插入用户表
        /// </summary>
        /// <param name="email">用户Email</param>
        /// <param name="websource">所属合作伙伴</param>
        /// <returns></returns>
        public static int RegUser(string email, string websource, string password)
        {
            // Stays 0 when registration, the follow-up login or the user lookup fails; RegOrLogin
            // treats any value of 0 or less as failure.
            int userid = 0;
            string UserPassword = string.Empty;
            Selnotec.www.DatasInfo.DataLayer.DataClasses.Users us = new Selnotec.www.DatasInfo.DataLayer.DataClasses.Users();
            // An empty password gets a six-digit random one from RndNum. The same plain value is
            // later used for login and for the registration email.
            if (string.IsNullOrEmpty(password))   //根据随机码用户的密码
            {
                UserPassword = RndNum(6);
            }
            else   //根据合作伙伴传入的密码
            {
                UserPassword = password;
            }
            // The escaped values returned by SqlSafeString are what get stored on the Users
            // object.
            string UserName = Selnotec.PMethod.StringOper.SqlSafeString(email, true);
            string WebSource = Selnotec.PMethod.StringOper.SqlSafeString(websource, true);
            us.UserType = 0;
            us.UserName = UserName;
            us.UserPwd = UserPassword;
            us.WebSourceUserName = WebSource;
            // A non-empty source cookie overrides webSource: its name and sub-name become the
            // registration source fields.
            if (WebSourceCookie.WebSource_GetCookie() != "")
            {
                us.WebSourceUserName = WebSourceCookie.Cookie_SplitMulti_Name();
                us.WebSourceSon_UserName = WebSourceCookie.Cookie_SplitMulti_Sun();
            }
            if (Users.Users.Reg(us))
            {
                // The user id is read back only after the login with the plain password succeeds.
                if (Selnotec.login.Rules.Users.UserLogin.UserLoginMethod(us.UserName, UserPassword, PMethod.Users.getUserHostAddress()))
                {
                    string where = @"UserName='" + Selnotec.PMethod.StringOper.SqlSafeString(us.UserName, true) + "'";
                    DataTable dt = Selnotec.www.DatasInfo.DataLayer.DBOper.Users.Select(where);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        userid = Convert.ToInt32(dt.Rows[0]["UserID"].ToString());
                        // A UserID of zero or less from the users table falls back to
                        // fanli.GetUserInfo, keyed by the escaped username.
                        if (userid <= 0)
                        {
                            DataTable qqdt = fanli.GetUserInfo(UserName);
                            if (qqdt != null && qqdt.Rows.Count > 0)
                            {
                                userid = Convert.ToInt32(qqdt.Rows[0]["UserID"].ToString());
                            }
                        }
                        // The Users object is built from the users-table row, so the email uses
                        // that row's UserID even if the fallback above replaced userid.
                        Selnotec.login.DatasInfo.DataLayer.DataClasses.Users u = new Selnotec.login.DatasInfo.DataLayer.DataClasses.Users(dt.Rows[0]); //写入新的的user对象
                        // Any exception from sending the email is caught, so it cannot change the
                        // returned user id.
                        try
                        {
                            //写邮件发送服务
                            Rules.Email.EmailSend.EmailSend_UserReg(u.UserID, UserPassword);
                        }
                        catch (Exception ex)
                        {


                        }
                    }
                }
            }
            return userid;
        }
        /// <summary>
        /// 插入用户跟合作伙伴中间表
        /// </summary>
        /// <param name="userid">用户编号</param>
        /// <param name="webSource">合作伙伴编号</param>
        /// <returns></returns>
        public static int InsertCooperateVSUser(int userid, string webSource)
        {
            // Holds what sqlUpdate returns. Any exception leaves it at 0, which RegOrLogin treats
            // as a failed binding.
            int sysflag = 0;
            // This form writes only UserID and Websource. The three-argument overload is the one
            // that also fills CooperateUserId, and the three-argument GetCooperateVSUser filters
            // on that column.
            string sql = "INSERT INTO w_CooperateVSUser(UserID,Websource) values(@userid,@websource)";
            System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand(sql);
            command.Parameters.AddWithValue("@userid", userid);
            command.Parameters["@userid"].SqlDbType = System.Data.SqlDbType.Int;
            command.Parameters.AddWithValue("@websource", webSource);
            command.Parameters["@websource"].SqlDbType = System.Data.SqlDbType.NVarChar;
            try
            {
                sysflag = new SqlConn().sqlUpdate(command);
            }
            catch (Exception ex)
            {

            }
            return sysflag;
        }


        /// <summary>
        /// 插入合作伙伴中间表
        /// </summary>
        /// <param name="userid">用户编号</param>
        /// <param name="webSource">合作伙伴编号</param> 
        /// <param name="cooperateUserID">合作伙伴的Email</param>
        /// <returns></returns>
        public static int InsertCooperateVSUser(int userid, string webSource, string cooperateUserID)
        {
            // Same as the two-argument insert but also fills CooperateUserId; exceptions again
            // turn into a return of 0.
            int sysflag = 0;
            string sql = "INSERT INTO w_CooperateVSUser(UserID,Websource,CooperateUserId) values(@userid,@websource,@cooperateUserID)";
            System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand(sql);
            command.Parameters.AddWithValue("@userid", userid);
            command.Parameters["@userid"].SqlDbType = System.Data.SqlDbType.Int;
            command.Parameters.AddWithValue("@websource", webSource);
            command.Parameters["@websource"].SqlDbType = System.Data.SqlDbType.NVarChar;
            command.Parameters.AddWithValue("@cooperateUserID", cooperateUserID);
            command.Parameters["@cooperateUserID"].SqlDbType = System.Data.SqlDbType.NVarChar;
            try
            {
                sysflag = new SqlConn().sqlUpdate(command);
            }
            catch (Exception ex)
            {

            }
            return sysflag;
        }

        /// <summary>
        /// 生成六位随机数
        /// </summary>
        /// <param name="numLength"></param>
        /// <returns></returns>
        public static string RndNum(int numLength)
        {
            // Builds a string of numLength decimal digits. A numLength of 0 or less returns an
            // empty string.
            string[] Num = "0,1,2,3,4,5,6,7,8,9".Split(',');
            string tempstr = "";
            // The generator is created per call and disposed by the using block once all digits
            // are drawn.
            using (System.Security.Cryptography.RandomNumberGenerator rnd = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                byte[] buffer = new byte[1];
                for (int i = 1; i < numLength + 1; i++)
                {
                    // Bytes 250 to 255 are drawn again, so each digit 0 to 9 maps from exactly 25
                    // of the 250 accepted values. For example, byte 137 gives 7, while byte 253 is
                    // discarded and redrawn.
                    do
                    {
                        rnd.GetBytes(buffer);
                    } while (buffer[0] >= 250);
                    int t = buffer[0] % 10;
                    tempstr += Num[t];
                }
            }
            return tempstr;
        }

        /// <summary>
        /// 通过邮箱查询用户编号
        /// </summary>
        /// <returns></returns>
        public static int GetUserIdByEmail(string email)
        {
            // Returns 0 when no user has this UserName. RegOrLogin passes the value straight to
            // InsertCooperateVSUser.
            int userid = 0;
            string where = @"UserName='" + Selnotec.PMethod.StringOper.SqlSafeString(email, true) + "'";
            DataTable dt = Selnotec.www.DatasInfo.DataLayer.DBOper.Users.Select(where);
            if (dt != null && dt.Rows.Count > 0)
            {
                userid = Convert.ToInt32(dt.Rows[0]["userid"].ToString());
            }
            return userid;
        }

        /// <summary>
        /// 发送短信
        /// </summary>
        /// <param name="passID"></param>
        /// <param name="mobilePhone"></param>
        /// <param name="activeid"></param>
        /// <param name="activemessage"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        public static string SendCardInfo(string passID, string mobilePhone, string activeid, string activemessage, int userid)
        {
            // Holds the not-found message until an activity row with this ActCode is found; every
            // later check replaces it with a status message shown to the caller.
            string r = "活动不存在";
            string sql = "select * from w_Activities where ActCode='" + Selnotec.PMethod.StringOper.SqlSafeString(activeid, true) + "'";
            DataTable dt_Act = new SqlConn().sqlExecute(sql);
            if (dt_Act != null && dt_Act.Rows.Count > 0)
            {
                //有效性判断
                if (dt_Act.Rows[0]["ActIsEnabled"].ToString() != "1")
                {
                    r = "活动已结束";
                }
                else
                {
                    if (Convert.ToDateTime(dt_Act.Rows[0]["ActStartTime"]) > DateTime.Now)
                    {
                        r = "活动未开始";
                    }
                    else
                    {
                        if (Convert.ToDateTime(dt_Act.Rows[0]["ActEndTime"]) < DateTime.Now)
                        {
                            r = "活动已结束";
                        }
                        else
                        {
                            // First looks for a card already tied to this mobile number in the
                            // same activity.
                            string sqlpass = @"Select * from w_ActPass where mobile='{0}' and actcode='{1}'";
                            sqlpass = string.Format(sqlpass, Selnotec.PMethod.StringOper.SqlSafeString(mobilePhone, true), Selnotec.PMethod.StringOper.SqlSafeString(activeid, true));
                            DataTable dpass = new SqlConn().sqlExecute(sqlpass);
                            // A found row with UseTime set allows a resend of that same card only
                            // after 10 minutes: sent at 12:00, a request at 12:05 is refused, one
                            // at 12:11 is sent. A found row with an empty UseTime is refused
                            // outright.
                            if (dpass.Rows.Count > 0)
                            {
                                
                                //判断短信时间
                                if (!string.IsNullOrEmpty(dpass.Rows[0]["UseTime"].ToString()))
                                {
                                    //判断短信发送时间
                                    if ((DateTime.Parse(dpass.Rows[0]["UseTime"].ToString()).AddMinutes(10)) > DateTime.Now)
                                    {
                                        r = "短信如未收到，请等待10分钟后重试。";
                                    }
                                    else
                                    {
                                        r = EditSendMessage(dpass.Rows[0], activemessage, mobilePhone, userid, activeid);
                                    }
                                }
                                else
                                {
                                    r = "获取失败，同一手机只能领取一次";
                                }
                            }
                            else
                            {

                                // With no card for this mobile, the first unused card that has no
                                // mobile and no UserID is taken. "top 1" has no ORDER BY, so the
                                // database decides which card that is.
                                string sqlpass1 = @"Select top 1 * from w_ActPass where mobile is null and actcode='{0}' and IsUsed=0 and Mobile is null and UserID is null";
                                sqlpass1 = string.Format(sqlpass1, Selnotec.PMethod.StringOper.SqlSafeString(activeid, true));
                                DataTable dpass1 = new SqlConn().sqlExecute(sqlpass1);
                                if (dpass1.Rows.Count > 0)
                                {
                                    r = EditSendMessage(dpass1.Rows[0], activemessage, mobilePhone, userid, activeid);
                                }
                                else
                                {
                                    // Reached when no unassigned card remains for the activity.
                                    r = "礼品卡已发完";
                                }
                            }
                        }
                    }
                }
            }
            return r;
        }






        /// <summary>
        /// 发送有关活动卡号的短信
        /// </summary>
        /// <param name="message"></param>
        /// <param name="mobile"></param>
        private static string SendActiveMessage(string message, string mobile)
        {
            // Returns an empty string when the send succeeds or is skipped, and the exception text
            // when it fails. EditSendMessage treats any non-empty return as a send failure.
            string m = string.Empty;
            // With an empty message or mobile nothing is sent and "" is returned, which
            // EditSendMessage reads as success.
            if (message != "" && mobile != "")
            {
                string sendMessage = message;
                try
                { 
                    Rules.SelnotecXml.Sp.Msg.SmsService sendMsg = new Rules.SelnotecXml.Sp.Msg.SmsService();
                    // The value passed to SendMsg is an MD5 of the mobile number joined to a fixed
                    // suffix, so it differs for each recipient.
                    string key = mobile + "SMS_SERVICE_KEY_PLACEHOLDER";
                    string keyMD5=System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(key, "md5");
                    sendMsg.SendMsg(mobile, sendMessage, keyMD5);
                } 
                catch (Exception ex) 
                { 
                    m = ex.ToString(); 
                }
            }
            return m;
        }
        /// <summary>
        /// 对短信进行编辑
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        private static string EditMessage(string message, DataRow dr)
        {
            // Returns "" for an empty template or a null row. SendActiveMessage then skips the
            // send.
            string mess = string.Empty;
            if (!string.IsNullOrEmpty(message) && dr != null)
            {
                mess = message;
                // The literal tokens "CardNum" and "CardPass" are replaced by the row's PassID and
                // ValidateCode. For example, "No CardNum pw CardPass" with PassID 1001 and
                // ValidateCode 5678 becomes "No 1001 pw 5678".
                mess = mess.Replace("CardNum", dr["PassID"].ToString());
                mess = mess.Replace("CardPass", dr["ValidateCode"].ToString());
            }
            return mess;
        }


        /// <summary>
        /// Base64转换中文
        /// </summary>
        /// <param name="Code"></param>
        /// <returns></returns>
        public static string DecodeBase64(string Code)
        {
            string encode = Code;
            string decode = "";
            try
            {
                // Input that FromBase64String rejects, including null, is returned unchanged by
                // the catch block; decoded bytes are read as GB2312.
                byte[] bytes = Convert.FromBase64String(encode);
                decode = Encoding.GetEncoding("gb2312").GetString(bytes);
            }
            catch
            {
                decode = encode;
            }
            return decode;
        }

        /// <summary>
        /// 把中文code专程Base64
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static string Decode(string code)
        {
            // Encodes with Encoding.Default, the system's default code page, while DecodeBase64
            // always reads the bytes back as GB2312.
            code = Convert.ToBase64String(Encoding.Default.GetBytes(code));
            return code;
        }


        /// <summary>
        /// 统一的发送方法
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="message"></param>
        /// <param name="mobilePhone"></param>
        /// <param name="userid"></param>
        /// <param name="activeid"></param>
        /// <returns></returns>
        public static string EditSendMessage(DataRow dr, string message, string mobilePhone, int userid, string activeid)
        {
            // The template is filled first. The card row is updated only if SendActiveMessage
            // reported no error, so a failed send leaves the card unassigned.
            message = EditMessage(message, dr);
            string r;
            if (!string.IsNullOrEmpty(SendActiveMessage(message, mobilePhone)))
            {
                r = "短信发送失败";
            }
            else
            {
                // A first send records 1; otherwise the stored sendcount is incremented, so 2
                // becomes 3.
                int count = 1;
                if (dr["sendcount"] != null && dr["sendcount"].ToString() != "")
                {
                    count = Convert.ToInt32(dr["sendcount"].ToString()) + 1;
                }
                // Matches only an unused card that has no mobile or already has this one. If
                // another request took the card between the select and this update, no row changes
                // even though the SMS has already gone out.
                string sqlup = @"update w_ActPass set mobile=@mobile,UserID=@userid,UseTime=@usetime,sendcount=@sendcount where PassID=@passid and actcode=@actcode and IsUsed=0 and (mobile is null or mobile=@mobile)";
                System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand(sqlup);
                command.Parameters.AddWithValue("@mobile", mobilePhone ?? "");
                command.Parameters.AddWithValue("@userid", userid);
                command.Parameters.AddWithValue("@usetime", DateTime.Now);
                command.Parameters.AddWithValue("@sendcount", count);
                command.Parameters.AddWithValue("@passid", dr["PassID"].ToString());
                command.Parameters.AddWithValue("@actcode", activeid ?? "");
                // Any positive row count is reported as success; 0 yields the status-update
                // failure message.
                int sa = new SqlConn().sqlUpdate(command);
                if (sa > 0)
                {
                    r = "现金卡发送成功";
                }
                else
                {
                    r = "修改状态失败";
                }
            }
            return r;
        }

    }
    #endregion
}
