/*
 * Backs a member profile page by combining the Users and UserDetail tables. The two update methods
 * copy the page's info objects into DataClasses rows and hand them to Users.Update and
 * UserDetail.Update, and InsertUserDetailInfo goes through UserDetail.Insert. SelectInfoByUserID
 * reads both tables in one left join. Update and insert are separate calls, so updating a member
 * who has no UserDetail row matches no row, and the caller must insert instead.
 */
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;
using Selnotec.www.DatasInfo.DataLayer.DataClasses.UserDetail_New;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 会员资料页：表 Users 的个人资料与表 UserDetail 的详细资料一起读写
    /// </summary>
    public static class UserDetail_New
    {
        /// <summary>
        /// 按 UserID 更新 Users 的个人资料；改到一行时为 true
        /// </summary>
        public static bool UpdateUserInfo(UserInfo info)
        {
            // Only the profile fields that Users.Update writes are copied. UserName stays unset,
            // which the UserID form of the update below does not need.
            DataClasses.Users user = new DataClasses.Users
            {
                UserID = info.UserID,
                TrueName = info.TrueName,
                Email = info.Email,
                Sex = info.Sex,
                Mobile = info.Mobile,
                Phone = info.Phone,
                Province = info.Province,
                City = info.City,
                Area = info.Area,
                Address = info.Address,
                Postalcode = info.Postalcode,
                Vocation = info.Vocation
            };
            // Passing true selects the "where UserID=@UserID" form of Users.Update.
            return Users.Update(user, true) == 1;
        }

        /// <summary>
        /// 按 UserID 更新 UserDetail；改到一行时为 true
        /// </summary>
        public static bool UpdateUserDetailInfo(UserDetailInfo info)
        {
            return UserDetail.Update(ToDetail(info)) == 1;
        }

        /// <summary>
        /// 为会员新增 UserDetail 一行
        /// </summary>
        public static bool InsertUserDetailInfo(UserDetailInfo info)
        {
            return UserDetail.Insert(ToDetail(info));
        }

        /// <summary>
        /// 会员资料：Users 的一行连同其 UserDetail 的 Birthday、Interest、SelfIntro（没有详细资料时为 NULL）
        /// </summary>
        public static DataTable SelectInfoByUserID(int userID)
        {
            // The left join keeps the Users row when the member has no UserDetail row, and
            // Birthday, Interest and SelfIntro then come back as DBNull. An unknown userID gives
            // an empty table.
            SqlCommand cmd = new SqlCommand("select u.*, d.Birthday, d.Interest, d.SelfIntro from Users as u"
                + " left join UserDetail as d on d.UserID = u.UserID where u.UserID=@UserID");
            cmd.Parameters.AddWithValue("@UserID", userID);
            return new SqlConn().sqlExecute(cmd);
        }

        /// <summary>
        /// Used by both the update and the insert, so both copy the same four fields.
        /// </summary>
        private static DataClasses.UserDetail ToDetail(UserDetailInfo info)
        {
            return new DataClasses.UserDetail { UserID = info.UserID, Birthday = info.Birthday, Interest = info.Interest, SelfIntro = info.SelfIntro };
        }
    }
}
