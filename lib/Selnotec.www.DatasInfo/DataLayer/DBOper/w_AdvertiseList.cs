/*
 * Data access for the w_AdvertiseList ad slot table, whose adsID key is written by the caller
 * rather than produced by the table. Insert and Update(ads) share AddParameters, so both bind the
 * same four typed parameters. Update(value, where) instead runs caller SQL text.
 */
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 广告位表 w_AdvertiseList
    /// </summary>
    public static class w_AdvertiseList
    {
        /// <summary>
        /// select * from w_AdvertiseList where ...
        /// </summary>
        public static DataTable Select(string where)
        {
            return new SqlConn().sqlExecute("select * from w_AdvertiseList where " + where);
        }

        /// <summary>
        /// 新增广告位
        /// </summary>
        public static bool Insert(DataClasses.w_AdvertiseList ads)
        {
            SqlCommand cmd = new SqlCommand("insert into w_AdvertiseList (adsID,adsName,adsContent,UpdateTime) values (@adsID,@adsName,@adsContent,@UpdateTime)");
            AddParameters(cmd, ads);
            // Any positive result from sqlUpdate counts as success.
            return new SqlConn().sqlUpdate(cmd) > 0;
        }

        /// <summary>
        /// 按 adsID 更新广告位的名称、内容和更新时间
        /// </summary>
        public static int Update(DataClasses.w_AdvertiseList ads)
        {
            SqlCommand cmd = new SqlCommand("update w_AdvertiseList set adsName=@adsName,adsContent=@adsContent,UpdateTime=@UpdateTime where adsID=@adsID");
            AddParameters(cmd, ads);
            // Returns sqlUpdate's result as is; adsID is used only to find the row, not changed.
            return new SqlConn().sqlUpdate(cmd);
        }

        /// <summary>
        /// update w_AdvertiseList set 值 where 条件
        /// </summary>
        public static int Update(string value, string where)
        {
            return new SqlConn().sqlUpdate("update w_AdvertiseList set " + value + " where " + where);
        }

        /// <summary>
        /// Parameters are declared with explicit types and sizes: adsID is NVarChar(50) and adsName
        /// is NVarChar(100), so longer strings are truncated to those lengths when sent. adsContent
        /// is NText, and UpdateTime is DateTime.
        /// </summary>
        private static void AddParameters(SqlCommand cmd, DataClasses.w_AdvertiseList ads)
        {
            cmd.Parameters.Add("@adsID", SqlDbType.NVarChar, 50).Value = DbValue.Of(ads.adsID);
            cmd.Parameters.Add("@adsName", SqlDbType.NVarChar, 100).Value = DbValue.Of(ads.adsName);
            cmd.Parameters.Add("@adsContent", SqlDbType.NText).Value = DbValue.Of(ads.adsContent);
            cmd.Parameters.Add("@UpdateTime", SqlDbType.DateTime).Value = DbValue.Of(ads.UpdateTime);
        }
    }
}
