/*
 * Appends one row to DeliverInfoLog with the given info ID and type. The row is time-stamped by
 * the database server's getdate(), not the web server's clock.
 */
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.Proc
{
    /// <summary>
    /// 会员资料更新相关
    /// </summary>
    public static class w_Users_Update
    {
        /// <summary>
        /// 记下一次礼券短信的发送：信息编号、类型和时间
        /// </summary>
        public static void Exec_ProcDeliverInfoLogInsert(int infoID, string infoType)
        {
            SqlCommand cmd = new SqlCommand("insert into DeliverInfoLog (InfoID,InfoType,AddTime) values (@InfoID,@InfoType,getdate())");
            cmd.Parameters.AddWithValue("@InfoID", infoID);
            // A null type is stored as an empty string, not NULL.
            cmd.Parameters.AddWithValue("@InfoType", infoType ?? "");
            new SqlConn().sqlUpdate(cmd);
        }
    }
}
