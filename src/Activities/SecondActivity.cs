/*
 * Supports a click-promotion activity kept in the database configured as DBCONNSTR_SecondActivity.
 * getactivitybyCode and getactivityinfo read one activity row by its code together with the
 * database server's current time, and getactivityinfo turns the start and end times into a status
 * string. insertactiveuser sends an ActiveUser to a stored procedure and returns the first cell of
 * its reply. activeuserAll uses the activity's id and count to fetch the first users recorded for
 * it, and CheckPhone is a standalone format check for mobile numbers.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Text.RegularExpressions;

namespace Selnotec.www.Rules.Activities
{
    public class SecondActivity
    {
        /// <summary>
        /// Carries one click record to insertactiveuser, where Userid, Usermobile, ActivityCode,
        /// Username and Remark become the procedure's five parameters; the string fields other than
        /// ActivityCode start as empty text rather than null.
        /// </summary>
        public class ActiveUser
        {
            public int Userid;
            public string Usermobile = "";
            public string ActivityCode;
            public string Username = "";
            public DateTime ClickTime = DateTime.Now; 
            public string Remark = "";
        }

        #region 第二次促销方式
        #region 手机验证
        /// <summary>
        /// 检查手机合法性
        /// </summary>
        /// <param name="MobilePhone"></param>
        /// <returns></returns>
        public static bool CheckPhone(string MobilePhone)
        {
            if (String.IsNullOrEmpty(MobilePhone))
            {
                return false;
            }
            else
            {
                if (MobilePhone.Length != 11)
                {
                    return false;
                }
                else
                {
                    // The length check and the pattern both demand exactly 11 characters: a 1, one
                    // ASCII digit, then nine digits, so 13800000000 passes while the ten-digit
                    // 1380000000 and 23800000000 fail. In .NET, \d also matches non-ASCII decimal
                    // digits, so only the first two characters are limited to ASCII.
                    string StringExpression = @"^(1[0-9])\d{9}$";
                    if (Regex.IsMatch(MobilePhone, StringExpression))
                    {
                        return true;
                    }
                    else
                        return false;

                }
            }
        }
        #endregion

        #region 插入用户点击记录
        /// <summary>
        /// 插入用户点击记录
        /// </summary>
        /// <param name="userinfo"></param>
        /// <returns></returns>
        public static string insertactiveuser(ActiveUser userinfo)
        {
            string result = string.Empty;
            if (userinfo != null)
            {
                // The result stays empty for null input, a failed call or a reply with no rows;
                // otherwise it is the first column of the first row of the first table.
                SqlCommand comm = new SqlCommand("[w_seconduserinsert2]");
                comm.CommandType = CommandType.StoredProcedure;
                comm.Parameters.Add(new SqlParameter("@userid", SqlDbType.Int));
                comm.Parameters.Add(new SqlParameter("@usermobile", SqlDbType.VarChar, 50));
                comm.Parameters.Add(new SqlParameter("@ActivityCode", SqlDbType.VarChar, 50));
                comm.Parameters.Add(new SqlParameter("@username", SqlDbType.VarChar, 50));
                comm.Parameters.Add(new SqlParameter("@Remark", SqlDbType.VarChar, 50));
                comm.Parameters[0].Value = userinfo.Userid;
                comm.Parameters[1].Value = userinfo.Usermobile;
                comm.Parameters[2].Value = userinfo.ActivityCode;
                comm.Parameters[3].Value = userinfo.Username;
                comm.Parameters[4].Value = userinfo.Remark;
                Selnotec.PMethod.Sql.SqlConns conn = new Selnotec.PMethod.Sql.SqlConns("DBCONNSTR_SecondActivity", true);
                object[] obj = null;
                try
                {
                    // Execution errors are swallowed so the connection is still closed below; obj
                    // then stays null, reading obj[0] fails inside the next try, and the result
                    // stays empty.
                    obj = conn.ExecProcedures(comm);
                }
                catch
                {
                }
                conn.SqlClose();
                //获取服务器端返回值
                try
                {
                    DataSet dt = (DataSet)obj[0];
                    if (dt != null && dt.Tables.Count > 0 && dt.Tables[0].Rows.Count > 0)
                    {
                        result = dt.Tables[0].Rows[0][0].ToString();
                    }
                }
                catch
                { }
            }
            return result;
        }
        #endregion


        #region 检索已经点击的用户
        /// <summary>
        /// 检索已经点击的用户
        /// </summary>
        public static DataTable activeuserAll(string stractivicode)
        {
            DataTable dt = new DataTable();
            int id = 0;
            int count = 0;
            // An unknown code leaves id and count at 0, so the query becomes select top 0 and
            // returns an empty table. For WDA_ID 7 and WDA_Count 50 it returns the 50 rows of
            // activity 7 with the lowest WDU_ID.
            DataTable dtactive = getactivitybyCode(stractivicode);
            if (dtactive != null && dtactive.Rows.Count > 0)
            {
                id = Convert.ToInt32(dtactive.Rows[0]["WDA_ID"].ToString());
                count = Convert.ToInt32(dtactive.Rows[0]["WDA_Count"].ToString());
            }

            Selnotec.PMethod.Sql.SqlConn conn = new Selnotec.PMethod.Sql.SqlConn("DBCONNSTR_SecondActivity", true);
            string strsql = "select top " + count + " * from w_DissertationUser where WDU_WDA_ID=" + id + " order by WDU_ID";
            dt = conn.sqlExecute(strsql);
            return dt;
        }
        #endregion
        /// <summary>
        /// 检索小说点击活动方式是否活动已经开始和结束
        /// </summary>
        /// <param name="strcode"></param>
        /// <returns></returns>
        public static DataTable getactivitybyCode(string strcode)
        {
            DataTable dt = new DataTable();
            Selnotec.PMethod.Sql.SqlConn conn = new Selnotec.PMethod.Sql.SqlConn("DBCONNSTR_SecondActivity", true);
            // getdate() comes back as curtime so callers compare times against the database
            // server's clock, not the web server's. A null code is sent as an empty string.
            SqlCommand comm = new SqlCommand("select *,getdate() as curtime from w_DissertationActivity where WDA_Code=@WDA_Code");
            comm.Parameters.Add("@WDA_Code", SqlDbType.VarChar).Value = strcode ?? string.Empty;
            dt = conn.sqlExecute(comm);
            return dt;
        }
        /// <summary>
        /// 检查小说点击方式是否结束，记录
        /// </summary>
        /// <param name="activicode"></param>
        /// <returns></returns>
        public static string getactivityinfo(string activicode)
        {
            string result = "";
            // Returns an empty string for an empty or unknown code or a running activity,
            // StartTime|curtime|EndTime|nostart before the start, and finished after the end. The
            // two checks are independent and the second runs last, so if a row's start were after
            // its end and now lay between them, finished would win.
            if (activicode != "")
            {
                DataTable dtEditUser = new DataTable();
                Selnotec.PMethod.Sql.SqlConn conn1 = new Selnotec.PMethod.Sql.SqlConn("DBCONNSTR_SecondActivity", true);
                SqlCommand comm = new SqlCommand("select *,getdate() as curtime  from w_DissertationActivity where WDA_Code=@WDA_Code");
                comm.Parameters.Add("@WDA_Code", SqlDbType.VarChar).Value = activicode ?? string.Empty;
                dtEditUser = conn1.sqlExecute(comm);
                if (dtEditUser != null && dtEditUser.Rows.Count > 0)
                {//开始活动了
                    // Both times are compared after going through ToString and DateTime.Parse, so
                    // they rely on the current culture's date format.
                    if (DateTime.Parse(dtEditUser.Rows[0]["WDA_StartTime"].ToString()) > DateTime.Parse(dtEditUser.Rows[0]["curtime"].ToString()))
                    {
                        result = dtEditUser.Rows[0]["WDA_StartTime"].ToString() + "|" + dtEditUser.Rows[0]["curtime"].ToString() + "|" + dtEditUser.Rows[0]["WDA_EndTime"].ToString()
                            + "|nostart";
                    }
                    if (DateTime.Parse(dtEditUser.Rows[0]["curtime"].ToString()) > DateTime.Parse(dtEditUser.Rows[0]["WDA_EndTime"].ToString()))
                    {
                        result = "finished";
                    }
                }
            }
            return result;
        }
        #endregion
    }
}
