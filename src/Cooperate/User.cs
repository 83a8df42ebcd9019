/*
 * Binds partner marks to site accounts through the w_Cooperate_User_Mark table, where each row
 * holds a mark, a user id (0 until an account is linked) and a cooperate type. CheckUser looks the
 * mark up through GetMarkData. If no row exists, it inserts a placeholder row with user id 0; for
 * a linked mark, it passes the user id to UserLogin.UserLoginMethod, optionally raising the VIP
 * level first through ChangeLevel. InsertUser is the registration step that follows: it reads the
 * mark and type from cookies, creates the account, writes the new id into the mark row, mails the
 * password and sets the login cookies. ShowUser and ShowUserCenterTitle build display text from
 * cookies and the CooperateUtil templates.
 */
namespace Selnotec.www.Rules.Cooperate
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.IO;
    using System.Text;
    using System.Web;
    using Selnotec.login.DatasInfo.DataLayer.DataClasses;
    using Selnotec.login.Rules.Struct;
    using Selnotec.login.Rules.Users;
    using Selnotec.PMethod;
    using Selnotec.PMethod.Database;
    using Selnotec.PMethod.Email;
    using Selnotec.PMethod.Sql;
    using Selnotec.SessionState;
    using Selnotec.SessionState.CacheHandle.util;
    using Selnotec.www.DatasInfo.DataLayer.DBOper;
    using Selnotec.www.DatasInfo.Proc;
    using Selnotec.www.Rules.Activities.QQFanLi;
    using Selnotec.www.Rules.Email;
    using Selnotec.www.Rules.File;
    using Selnotec.www.Rules.Shopping;
    using Selnotec.www.Rules.Users;
    using Selnotec.www.Rules.SelnotecXml.GiveGift;

    public class User
    {
        /// <summary>
        /// A missing mark row produces a new row with user id 0, which InsertUser later fills in. A
        /// row whose user id is empty or "0" means the mark is known but not yet linked. An empty
        /// markId makes GetMarkData return null, so it also takes the insert branch.
        /// </summary>
        public static bool CheckUser(string markId, int cooperateType)
        { 
            DataTable _dt = GetMarkData(markId, cooperateType);
            if (_dt != null && _dt.Rows.Count > 0)
            {
                string _userid = _dt.Rows[0][0].ToString();
                if (string.IsNullOrEmpty(_userid) || _userid == "0")
                { 
                    return false;
                }
                else
                {
                    return UserLogin.UserLoginMethod(Convert.ToInt32(_userid));
                }                
            }
            else
            {
                AddCoUser(markId, cooperateType, 0);               
                return false;
            }
        }

        /// <summary>
        /// 校对markid是否为用户进入并且登录
        /// </summary>
        public static bool CheckUser(string markId, int cooperateType,int level)
        {
            string _userid = "";
            DataTable _dt = GetMarkData(markId, cooperateType);
            if (_dt != null && _dt.Rows.Count > 0)
            {
                _userid = _dt.Rows[0][0].ToString();
                if (string.IsNullOrEmpty(_userid) || _userid == "0")
                {
                    return false;
                }
                else
                {
                    // The level is raised before UserLoginMethod runs, so the linked account's
                    // level changes whatever that call returns.
                    ChangeLevel(Convert.ToInt32(_userid), level);
                    return UserLogin.UserLoginMethod(Convert.ToInt32(_userid));
                }
            }
            else
            {
                AddCoUser(markId, cooperateType, 0);
                return false;
            }
           
        }

        /// <summary>
        /// Reads the current level from the first row's levelid (0 when there is no row) and calls
        /// SetVIP only to raise it. Level 3 over a current 1 writes level 3 for 365 days; level 1
        /// over a current 3, or an equal level, changes nothing.
        /// </summary>
        public static void ChangeLevel(int userid, int level)
        {
            int leveluser = 0;
            DataTable dtlevel = Insert.GetVIP(userid);
            if (dtlevel != null)
            {
                if (dtlevel.Rows.Count > 0)
                {
                    leveluser = Convert.ToInt32(dtlevel.Rows[0]["levelid"].ToString());
                }
            }
            if (level > leveluser)
            {
                Insert.SetVIP(userid, level, 365, DateTime.Now.ToString(), "QQ返利过来的");
            }
        }

        private static void AddCoUser(string markId, int cooperateType, int userid)
        {
            // With no column list, the values must follow the table's column order: mark, user id,
            // type.
            string _sqlUpdate = "insert into w_Cooperate_User_Mark values(@markId,@userid,@cooperatetype)";
            SqlCommand _cmd = new SqlCommand(_sqlUpdate);
            _cmd.Parameters.AddWithValue("@markId", markId);
            _cmd.Parameters["@markId"].SqlDbType = SqlDbType.VarChar;
            _cmd.Parameters.AddWithValue("@userid", userid);
            _cmd.Parameters["@userid"].SqlDbType = SqlDbType.Int;
            _cmd.Parameters.AddWithValue("@cooperatetype", cooperateType);
            _cmd.Parameters["@cooperatetype"].SqlDbType = SqlDbType.Int;
            SqlConn _sqlserver = new SqlConn();
            _sqlserver.sqlUpdate(_cmd);
        }	

        public static DataTable GetMarkData(string markId, int cooperateType)
        {
            DataTable _dt = null;
            // A null or empty markId skips the query and returns null, which every caller treats
            // the same as finding no row.
            if (!string.IsNullOrEmpty(markId))
            {
                string _sqlQuery = "select top 1 userid from w_Cooperate_User_Mark where markId=@markId and cooperatetype=@cooperatetype";
                SqlCommand _cmdQuery = new SqlCommand(_sqlQuery);
                _cmdQuery.Parameters.AddWithValue("@markId", markId);
                _cmdQuery.Parameters["@markId"].SqlDbType = SqlDbType.VarChar;
                _cmdQuery.Parameters.AddWithValue("@cooperatetype", cooperateType);
                _cmdQuery.Parameters["@cooperatetype"].SqlDbType = SqlDbType.Int;
                SqlConns sqlserver = new SqlConns();
                sqlserver.isReadOnly = 0;
                _dt = sqlserver.sqlExecute(_cmdQuery);
                sqlserver.SqlClose(); 
            }
            return _dt;
        } 

        /// <summary>
        /// Returns an empty string on success and a user-facing message otherwise. Several checks
        /// come before any account is created: the mark row must exist and be unlinked, the email
        /// must be free, and for type 2 a level must be available. After Reg succeeds, the mark row
        /// is bound to the new id.
        /// </summary>
        public static string InsertUser(string email)
        {
            string _markid;
            int _cooperateType = 0;
            // 获取Cookie中的标识和合作来源
            _markid = CookieHelper.ReadCookie(CooperateUtil.ID);
            string cooperatId = CookieHelper.ReadCookie(CooperateUtil.COOPERATETYPE);
            // Without a type cookie the type stays 0, so the lookup finds a row only if one was
            // stored with type 0.
            if (!string.IsNullOrEmpty(cooperatId))
                _cooperateType = Convert.ToInt32(cooperatId);
            DataTable _dt = GetMarkData(_markid, _cooperateType);
            // A positive user id means the mark is already linked; no row at all means CheckUser
            // never recorded this mark.
            if (_dt != null && _dt.Rows.Count > 0)
            {
                if (Convert.ToInt32(_dt.Rows[0][0].ToString()) > 0)
                {
                    return "您已经在本站注册过了!";
                }
            }
            else
            {
                return "用户来源不合法";
            }
            //检查用户名是否存在
            if (Selnotec.www.Rules.Users.Users.Check_UserName(email))
            {
                return "此Email已经被人占用!";
            }
            int _qqlevel = -1;
            //qq邮箱 返利 获取返利级别
            if (_cooperateType == 2)
            {
                _qqlevel = QqFanliUtil.GetQqLevel();
                // For type 2, a level of -1 rejects the registration with the same source message
                // as a missing mark.
                if (_qqlevel == -1) return "用户来源不合法";

            }
            //生成密码
            string pwd = Selnotec.www.Rules.File.File.GenerateRandom(10);

            Selnotec.www.DatasInfo.DataLayer.DataClasses.Users users = new Selnotec.www.DatasInfo.DataLayer.DataClasses.Users();
            users.UserType = 0;
            users.UserName = email;
            users.UserPwd = pwd;
            users.Email = email;
            

            //如果此用户带来源标示
            if (WebSourceCookie.WebSource_GetCookie() != "")
            {
                //加入 主来源标识
                users.WebSourceUserName = WebSourceCookie.Cookie_SplitMulti_Name();
                //加入 子来源标识
                users.WebSourceSon_UserName = WebSourceCookie.Cookie_SplitMulti_Sun();
            }

            //执行保存
            bool intReg = Selnotec.www.Rules.Users.Users.Reg(users);
            DataTable _dtEmail = new DataTable();
            int userid = 0;
            if (intReg)
            {
                // Reg returns only a bool, so the new id is read back by user name; the email
                // passes through SqlSafeString before being placed inside the quoted where text.
                string uwhere = "UserName='" + StringOper.SqlSafeString(email, true) + "'";
                _dtEmail = Selnotec.www.DatasInfo.DataLayer.DBOper.Users.Select(uwhere);
                
                // An id that cannot be parsed counts as 0 and ends the registration with the retry
                // message.
                if (!int.TryParse(_dtEmail.Rows[0]["userid"].ToString(), out userid)) 
                    userid = 0;

                if (userid == 0)
                    return "出现网络故障，请重新注册";

                string _sqlUpdate = "update w_Cooperate_User_Mark set userid=@userid where markid=@markid and cooperatetype=@cooperatetype";
                SqlCommand _cmd = new SqlCommand(_sqlUpdate);
                _cmd.Parameters.AddWithValue("@markId", _markid);
                _cmd.Parameters["@markId"].SqlDbType = SqlDbType.VarChar;
                _cmd.Parameters.AddWithValue("@userid",userid);
                _cmd.Parameters["@userid"].SqlDbType = SqlDbType.Int;
                _cmd.Parameters.AddWithValue("@cooperatetype", _cooperateType);
                _cmd.Parameters["@cooperatetype"].SqlDbType = SqlDbType.Int;
                try
                {
                    SqlConn _sqlserver = new SqlConn();
                    _sqlserver.sqlUpdate(_cmd);
                }
                catch
                {
                    // Deletes the account just created when the mark update throws, so the same
                    // email can register again on retry.
                    Selnotec.www.DatasInfo.DataLayer.DBOper.Users.Delete("userid=" + userid);
                    return "出现网络故障，请重新注册";
                }

                 
            }
            else
            {
                return "出现网络故障，请重新注册";
            }
            // Failures in the password mail and the partner follow-up are swallowed; the account
            // and mark binding already exist, so the method still goes on to log the user in.
            try
            {
                //发送注册密码消息
                EmailSend.EmailSend_USER_PWD(userid, pwd);
            }
            catch
            {
            }
            try
            {
                // Only type 1 runs the partner follow-up for the new user id.
                if(_cooperateType==1)//tenpay qq邮箱 返利操作
                {
                    TenpayUtil.GetAddressbtn(userid);

                }
            }
            catch
            {
            }

            //保存用户信息
            DataRow _drUserInfo = _dtEmail.Rows[0];
            // The row read back after Reg becomes the login model. A fresh GUID serves as the
            // security token shared by the login cookie and the addALoginUser record.
            Selnotec.login.DatasInfo.DataLayer.DataClasses.Users _users = new Selnotec.login.DatasInfo.DataLayer.DataClasses.Users(_drUserInfo);
             
            string strsecurity =     Guid.NewGuid().ToString();
            
            //将客户信息存储在cookie当中
            UserLogin.SetCookies(_users, strsecurity);
            // LastIP is assigned after SetCookies, so SetCookies sees the value loaded from the
            // database row, while addALoginUser gets the current client address.
            _users.LastIP = System.Web.HttpContext.Current.Request.UserHostAddress;
            //添加登陆用户
            UserLogin.addALoginUser(strsecurity, _users.UserID, _users.LastIP);
            return "";
        }

        /// <summary>
        /// Without the UserLogin cookie the result is empty. Otherwise the name is the decrypted
        /// NewUserName, falling back to UserName, and a non-empty result from fanli.getqqfanli for
        /// the websourcename cookie replaces it. Partner users whose type has a TITLE template get
        /// that name wrapped as {0}=member word, {1}=nickname, {2}=name. Single quotes are finally
        /// replaced with the full-width ’.
        /// </summary>
        public static string ShowUser()
        {
            HttpCookie userNameCookie = System.Web.HttpContext.Current.Request.Cookies["UserLogin"];
            string str = string.Empty;
            if (userNameCookie != null)
            {
                string _username = UserLogin.DecryptCookies(userNameCookie["NewUserName"]);
                str = !string.IsNullOrEmpty(_username) ? _username : UserLogin.DecryptCookies(userNameCookie["UserName"]);
                string s = fanli.getqqfanli(CookieHelper.ReadCookie("websourcename"));
                if (!string.IsNullOrEmpty(s))
                {
                    str = s;
                }
                if (QqFanliUtil.IsQqFanliUser())
                {
                    int level = QqFanliUtil.GetQqLevel();
                    string _vip = "用户";
                    // Any level above 0 selects the member word; 0 or -1 keeps the user word.
                    if (level > 0)
                        _vip = "会员";
                    string _cotype = CookieHelper.ReadCookie(CooperateUtil.COOPERATETYPE);
                    if (CooperateUtil.TITLE.Contains(_cotype))
                    {
                        string _title = CooperateUtil.TITLE[_cotype].ToString();
                        str = string.Format(_title, _vip, QqFanliUtil.GetQqFanliNickName(), str);
                    }
                }
                str = str.Replace("'", "’");
            }
            return str;
        }
        /// <summary>
        /// Same member/user choice as ShowUser, but the result stays empty unless the visitor is a
        /// partner user whose type has a UsercentTITLE entry, which is only "2".
        /// </summary>
        public static string ShowUserCenterTitle()
        {
            int level = QqFanliUtil.GetQqLevel();
            string _vip = "用户";
            if (level > 0)
                _vip = "会员";
            string str = "";
            string _cotype = CookieHelper.ReadCookie(CooperateUtil.COOPERATETYPE);
            if (QqFanliUtil.IsQqFanliUser())
            {

                if (CooperateUtil.UsercentTITLE.Contains(_cotype))
                {
                    string _title = CooperateUtil.UsercentTITLE[_cotype].ToString();
                    str = string.Format(_title, _vip, QqFanliUtil.GetQqFanliNickName());
                }
            }
            return str;

        }
        /// <summary>
        /// Fills the template's {email} and {pwd} placeholders and sends the body as HTML. Only the
        /// send step is wrapped, so its errors are swallowed and the caller gets no signal of them.
        /// </summary>
        public static void SendEmail(string email, string pwd)
        {
            Send_Email send = new Send_Email();
            send.Body = GetPwdMuban().Replace("{email}", email).Replace("{pwd}", pwd);
            send.From = "webmaster@mailhost.example";
            send.FromName = "shop";
            send.HTML = true;
            send.MailSmtpServer = "smtp.mailhost.example";
            send.MailValiPassword = "<smtp-password>";
            send.MailValiUsername = "webmaster@office.example";
            send.ReplyTo = "service@mailhost.example";
            send.Subject = "密码修改";
            send.To = email;
            try
            {
                send.Sending();
            }
            catch
            {
            }
        }
        /// <summary>
        /// 取密码的模板
        /// </summary>
        public static string GetPwdMuban()
        {
            // The template is read from disk on every call; a missing file throws, and because
            // SendEmail calls this outside its try block, that exception reaches SendEmail's
            // caller.
            string _filepath=System.Web.HttpContext.Current.Server.MapPath("/PublicControls/html/cosendemail.html");
            return System.IO.File.ReadAllText(_filepath, System.Text.Encoding.UTF8); 
        }
    }
}
