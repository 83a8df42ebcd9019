/*
 * Writes rows of the w_PublishChannels table. Insert binds each field of a
 * DataClasses.w_PublishChannels to a typed parameter, while Update and Delete paste caller-written
 * SQL fragments into the statement. Every method constructs its own SqlConn and passes the command
 * or text to its sqlUpdate, so calls share no connection or state.
 */
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 发布栏目表 w_PublishChannels
    /// </summary>
    public static class w_PublishChannels
    {
        /// <summary>
        /// 新增栏目
        /// </summary>
        public static bool Insert(DataClasses.w_PublishChannels channel)
        {
            SqlCommand cmd = new SqlCommand("insert into w_PublishChannels (PublID,ChannelName,ChannelPath,ChannelTemplatePath,IsUsing,AddTime,LastUpdateTime)"
                + " values (@PublID,@ChannelName,@ChannelPath,@ChannelTemplatePath,@IsUsing,@AddTime,@LastUpdateTime)");
            // PublID and IsUsing are not wrapped in DbValue.Of, so an unset value is written as 0,
            // not NULL.
            cmd.Parameters.Add("@PublID", SqlDbType.Int).Value = channel.PublID;
            cmd.Parameters.Add("@ChannelName", SqlDbType.NVarChar, 50).Value = DbValue.Of(channel.ChannelName);
            cmd.Parameters.Add("@ChannelPath", SqlDbType.NVarChar, 200).Value = DbValue.Of(channel.ChannelPath);
            cmd.Parameters.Add("@ChannelTemplatePath", SqlDbType.NVarChar, 200).Value = DbValue.Of(channel.ChannelTemplatePath);
            cmd.Parameters.Add("@IsUsing", SqlDbType.Int).Value = channel.IsUsing;
            // An AddTime left at DateTime.MinValue, the default of a new object, is stored as NULL
            // through DbValue.Of.
            cmd.Parameters.Add("@AddTime", SqlDbType.DateTime).Value = DbValue.Of(channel.AddTime);
            cmd.Parameters.Add("@LastUpdateTime", SqlDbType.DateTime).Value = DbValue.Of(channel.LastUpdateTime);
            // True only when sqlUpdate returns a positive value.
            return new SqlConn().sqlUpdate(cmd) > 0;
        }

        /// <summary>
        /// update w_PublishChannels set 值 where 条件
        /// </summary>
        public static int Update(string value, string where)
        {
            // Both fragments are inserted verbatim, e.g. Update("IsUsing=0", "ChannelID=3") runs
            // update w_PublishChannels set IsUsing=0 where ChannelID=3.
            return new SqlConn().sqlUpdate("update w_PublishChannels set " + value + " where " + where);
        }

        /// <summary>
        /// delete from w_PublishChannels where 条件
        /// </summary>
        public static int Delete(string where)
        {
            return new SqlConn().sqlUpdate("delete from w_PublishChannels where " + where);
        }
    }
}
