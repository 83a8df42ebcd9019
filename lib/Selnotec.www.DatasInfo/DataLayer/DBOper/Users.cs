/*
 * Data access for the Users member table. Select, Update(value, where) and Delete splice caller
 * SQL after set or where. Insert and the Update(user, …) overloads build parameterized commands
 * and share AddProfile for the eleven profile columns, so a profile column added there reaches
 * both statements. Insert reads back the identity of the new row and stores it on the object it
 * was given.
 */
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 会员表 Users
    /// </summary>
    public static class Users
    {
        /// <summary>
        /// select * from Users where ...
        /// </summary>
        public static DataTable Select(string where)
        {
            // The where text is appended as is and must be a full SQL condition.
            return new SqlConn().sqlExecute("select * from Users where " + where);
        }

        /// <summary>
        /// 新增会员，成功后把新的 UserID 写回 user
        /// </summary>
        public static bool Insert(DataClasses.Users user)
        {
            // The insert and a select of scope_identity() run as one batch, so the id read back is
            // the one this insert produced. The cast to int lets the value be unboxed as int
            // further down.
            SqlCommand cmd = new SqlCommand("insert into Users (UserName,UserPwd,Email,TrueName,Sex,Mobile,Phone,Province,City,Area,Address,Postalcode,Vocation,Answer,LevelID,UserType,WebSourceID,WebSourceUserName,WebSourceSon_UserName,RegTime,LastLogin)"
                + " values (@UserName,@UserPwd,@Email,@TrueName,@Sex,@Mobile,@Phone,@Province,@City,@Area,@Address,@Postalcode,@Vocation,@Answer,@LevelID,@UserType,@WebSourceID,@WebSourceUserName,@WebSourceSon_UserName,@RegTime,@LastLogin);"
                + " select cast(scope_identity() as int)");
            // AddProfile supplies eleven of the 21 column parameters, and the lines below add the
            // other ten.
            AddProfile(cmd, user);
            cmd.Parameters.AddWithValue("@UserName", DbValue.Of(user.UserName));
            cmd.Parameters.AddWithValue("@UserPwd", DbValue.Of(user.UserPwd));
            cmd.Parameters.AddWithValue("@Answer", DbValue.Of(user.Answer));
            cmd.Parameters.AddWithValue("@LevelID", user.LevelID);
            cmd.Parameters.AddWithValue("@UserType", user.UserType);
            cmd.Parameters.AddWithValue("@WebSourceID", user.WebSourceID);
            cmd.Parameters.AddWithValue("@WebSourceUserName", DbValue.Of(user.WebSourceUserName));
            cmd.Parameters.AddWithValue("@WebSourceSon_UserName", DbValue.Of(user.WebSourceSon_UserName));
            cmd.Parameters.AddWithValue("@RegTime", DbValue.Of(user.RegTime));
            cmd.Parameters.AddWithValue("@LastLogin", DbValue.Of(user.LastLogin));
            DataTable dt = new SqlConn().sqlExecute(cmd);
            // If no row comes back, or the first cell is NULL, no id was produced. The method then
            // returns false and leaves user.UserID unchanged.
            if (dt.Rows.Count == 0 || dt.Rows[0].IsNull(0))
                return false;
            // This direct unbox works because the SQL casts scope_identity(), whose own type is
            // numeric, to int.
            user.UserID = (int)dt.Rows[0][0];
            return true;
        }

        /// <summary>
        /// update Users set 值 where 条件
        /// </summary>
        public static int Update(string value, string where)
        {
            // Both fragments are spliced in as is: value must be a valid set list such as
            // "LastLogin=getdate()", and where must be a full condition.
            return new SqlConn().sqlUpdate("update Users set " + value + " where " + where);
        }

        /// <summary>
        /// delete from Users where 条件
        /// </summary>
        public static void Delete(string where)
        {
            // The result of sqlUpdate is discarded, so the caller cannot tell how many rows went.
            new SqlConn().sqlUpdate("delete from Users where " + where);
        }

        /// <summary>
        /// 按 UserID 更新会员资料
        /// </summary>
        public static int Update(DataClasses.Users user)
        {
            return Update(user, true);
        }

        /// <summary>
        /// 更新会员资料（邮箱、姓名、性别、电话、地址、职业）；byUserID 为 true 时按 UserID，否则按 UserName
        /// </summary>
        public static int Update(DataClasses.Users user, bool byUserID)
        {
            // Only one of the two where forms is in the text, but both @UserID and @UserName are
            // bound below. The one the text does not name is simply unused.
            SqlCommand cmd = new SqlCommand("update Users set Email=@Email,TrueName=@TrueName,Sex=@Sex,Mobile=@Mobile,Phone=@Phone,Province=@Province,City=@City,Area=@Area,Address=@Address,Postalcode=@Postalcode,Vocation=@Vocation"
                + (byUserID ? " where UserID=@UserID" : " where UserName=@UserName"));
            AddProfile(cmd, user);
            cmd.Parameters.AddWithValue("@UserID", user.UserID);
            cmd.Parameters.AddWithValue("@UserName", DbValue.Of(user.UserName));
            return new SqlConn().sqlUpdate(cmd);
        }

        /// <summary>
        /// Binds the eleven profile columns shared by Insert and Update(user, byUserID). Sex is
        /// bound directly and the other ten go through DbValue.Of.
        /// </summary>
        private static void AddProfile(SqlCommand cmd, DataClasses.Users user)
        {
            cmd.Parameters.AddWithValue("@Email", DbValue.Of(user.Email));
            cmd.Parameters.AddWithValue("@TrueName", DbValue.Of(user.TrueName));
            cmd.Parameters.AddWithValue("@Sex", user.Sex);
            cmd.Parameters.AddWithValue("@Mobile", DbValue.Of(user.Mobile));
            cmd.Parameters.AddWithValue("@Phone", DbValue.Of(user.Phone));
            cmd.Parameters.AddWithValue("@Province", DbValue.Of(user.Province));
            cmd.Parameters.AddWithValue("@City", DbValue.Of(user.City));
            cmd.Parameters.AddWithValue("@Area", DbValue.Of(user.Area));
            cmd.Parameters.AddWithValue("@Address", DbValue.Of(user.Address));
            cmd.Parameters.AddWithValue("@Postalcode", DbValue.Of(user.Postalcode));
            cmd.Parameters.AddWithValue("@Vocation", DbValue.Of(user.Vocation));
        }
    }
}
