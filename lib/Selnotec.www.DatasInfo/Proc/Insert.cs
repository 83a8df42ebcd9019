/*
 * Reads and writes a member's time-limited level in UserLevelInfo. GetVIP returns the record only
 * while its EndTime is later than the database clock, and SetVIP either updates the member's
 * existing record or inserts one, in the same batch.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.Proc
{
    /// <summary>
    /// 会员的有期限等级（表 UserLevelInfo，如合作伙伴带来的 VIP）
    /// </summary>
    public static class Insert
    {
        /// <summary>
        /// 会员当前有效的等级
        /// </summary>
        /// <returns>有效时一行（列 LevelID、StartTime、EndTime、Remark），否则没有行</returns>
        public static DataTable GetVIP(int userID)
        {
            SqlCommand cmd = new SqlCommand("select LevelID,StartTime,EndTime,Remark from UserLevelInfo where UserID=@UserID and EndTime>getdate()");
            cmd.Parameters.Add("@UserID", SqlDbType.Int).Value = userID;
            return new SqlConn().sqlExecute(cmd);
        }

        /// <summary>
        /// 设定会员的等级，自 startTime 起 days 天有效；已有等级记录时改写
        /// </summary>
        /// <param name="userID">会员编号</param>
        /// <param name="levelID">等级</param>
        /// <param name="days">有效天数</param>
        /// <param name="startTime">起始时间（可被 DateTime.Parse 解析的字符串）</param>
        /// <param name="remark">备注：等级的来由</param>
        public static void SetVIP(int userID, int levelID, int days, string startTime, string remark)
        {
            // DateTime.Parse throws on text it cannot read, so a bad startTime stops the method
            // before anything is written.
            DateTime start = DateTime.Parse(startTime);
            SqlCommand cmd = new SqlCommand("if exists(select 1 from UserLevelInfo where UserID=@UserID)"
                + " update UserLevelInfo set LevelID=@LevelID,StartTime=@StartTime,EndTime=@EndTime,Remark=@Remark where UserID=@UserID"
                + " else insert into UserLevelInfo (UserID,LevelID,StartTime,EndTime,Remark) values (@UserID,@LevelID,@StartTime,@EndTime,@Remark)");
            cmd.Parameters.Add("@UserID", SqlDbType.Int).Value = userID;
            cmd.Parameters.Add("@LevelID", SqlDbType.Int).Value = levelID;
            cmd.Parameters.Add("@StartTime", SqlDbType.DateTime).Value = start;
            // EndTime is start plus days; for example, days 30 gives an EndTime 30 days after
            // StartTime, and GetVIP stops returning the record once the database clock passes it.
            cmd.Parameters.Add("@EndTime", SqlDbType.DateTime).Value = start.AddDays(days);
            // A null remark is stored as NULL.
            cmd.Parameters.Add("@Remark", SqlDbType.NVarChar, 100).Value = (object)remark ?? DBNull.Value;
            new SqlConn().sqlUpdate(cmd);
        }
    }
}
