/*
 * Reads and writes the UserDetail table. Select runs a caller-supplied condition, while Insert and
 * Update both build their parameterized command through Command, so the two statements bind the
 * same four values from one DataClasses.UserDetail.
 */
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 会员详细资料表 UserDetail，每个会员至多一行
    /// </summary>
    public static class UserDetail
    {
        /// <summary>
        /// select * from UserDetail where ...
        /// </summary>
        public static DataTable Select(string where)
        {
            // The where text is appended as is after "where", so it must be a complete SQL
            // condition; an empty string leaves a bare "where" and the statement cannot run.
            return new SqlConn().sqlExecute("select * from UserDetail where " + where);
        }

        public static bool Insert(DataClasses.UserDetail detail)
        {
            // Success means sqlUpdate's result is exactly 1; any other value, including 0, gives
            // false.
            return new SqlConn().sqlUpdate(Command("insert into UserDetail (UserID,Birthday,Interest,SelfIntro) values (@UserID,@Birthday,@Interest,@SelfIntro)", detail)) == 1;
        }

        /// <summary>
        /// 按 UserID 更新
        /// </summary>
        public static int Update(DataClasses.UserDetail detail)
        {
            return new SqlConn().sqlUpdate(Command("update UserDetail set Birthday=@Birthday,Interest=@Interest,SelfIntro=@SelfIntro where UserID=@UserID", detail));
        }

        /// <summary>
        /// UserID is bound directly and the three optional columns go through DbValue.Of. The
        /// insert and update texts each use all four names, so one parameter set serves both.
        /// </summary>
        private static SqlCommand Command(string sql, DataClasses.UserDetail detail)
        {
            SqlCommand cmd = new SqlCommand(sql);
            cmd.Parameters.AddWithValue("@UserID", detail.UserID);
            cmd.Parameters.AddWithValue("@Birthday", DbValue.Of(detail.Birthday));
            cmd.Parameters.AddWithValue("@Interest", DbValue.Of(detail.Interest));
            cmd.Parameters.AddWithValue("@SelfIntro", DbValue.Of(detail.SelfIntro));
            return cmd;
        }
    }
}
