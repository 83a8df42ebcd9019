/*
 * Data access for the w_PublishChannelArea channel area table. Insert binds explicitly typed
 * parameters. Update and Delete append caller SQL after set and where and return sqlUpdate's
 * result.
 */
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 栏目区域表 w_PublishChannelArea
    /// </summary>
    public static class w_PublishChannelArea
    {
        /// <summary>
        /// 新增区域
        /// </summary>
        public static bool Insert(DataClasses.w_PublishChannelArea area)
        {
            // No key column is supplied, so the table assigns it, and the id is not read back.
            SqlCommand cmd = new SqlCommand("insert into w_PublishChannelArea (ChannelID,AreaName,ReplaceContent,EditingCode,NormalCode,AddTime,EditTime,LastUpTime)"
                + " values (@ChannelID,@AreaName,@ReplaceContent,@EditingCode,@NormalCode,@AddTime,@EditTime,@LastUpTime)");
            cmd.Parameters.Add("@ChannelID", SqlDbType.Int).Value = area.ChannelID;
            // AreaName is NVarChar(50) and ReplaceContent is NVarChar(100), so longer values are
            // truncated when sent. The two code fields are NText and carry their full text.
            cmd.Parameters.Add("@AreaName", SqlDbType.NVarChar, 50).Value = DbValue.Of(area.AreaName);
            cmd.Parameters.Add("@ReplaceContent", SqlDbType.NVarChar, 100).Value = DbValue.Of(area.ReplaceContent);
            cmd.Parameters.Add("@EditingCode", SqlDbType.NText).Value = DbValue.Of(area.EditingCode);
            cmd.Parameters.Add("@NormalCode", SqlDbType.NText).Value = DbValue.Of(area.NormalCode);
            cmd.Parameters.Add("@AddTime", SqlDbType.DateTime).Value = DbValue.Of(area.AddTime);
            cmd.Parameters.Add("@EditTime", SqlDbType.DateTime).Value = DbValue.Of(area.EditTime);
            cmd.Parameters.Add("@LastUpTime", SqlDbType.DateTime).Value = DbValue.Of(area.LastUpTime);
            // Any positive result from sqlUpdate counts as success.
            return new SqlConn().sqlUpdate(cmd) > 0;
        }

        /// <summary>
        /// update w_PublishChannelArea set 值 where 条件
        /// </summary>
        public static int Update(string value, string where)
        {
            return new SqlConn().sqlUpdate("update w_PublishChannelArea set " + value + " where " + where);
        }

        /// <summary>
        /// delete from w_PublishChannelArea where 条件
        /// </summary>
        public static int Delete(string where)
        {
            // The where text is appended as is and must be a full SQL condition.
            return new SqlConn().sqlUpdate("delete from w_PublishChannelArea where " + where);
        }
    }
}
