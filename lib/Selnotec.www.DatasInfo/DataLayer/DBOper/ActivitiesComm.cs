/*
 * Writes and reads w_CampaignAndOrderFormRelation, which links a member's campaign result to later
 * ordering. CreateOrderFormRelation inserts one row from a DataClasses.ActivitiesComm object, and
 * GetUsersResultInfo reads back a member's rows for one campaign.
 */
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 活动结果与订单关系表 w_CampaignAndOrderFormRelation
    /// </summary>
    public static class ActivitiesComm
    {
        /// <summary>
        /// 记录会员在活动中得到的下单资格（未取消、尚未下单）
        /// </summary>
        public static void CreateOrderFormRelation(DataClasses.ActivitiesComm acc)
        {
            // IsCanel is fixed at 0, so every new row is one that GetUsersResultInfo returns until
            // something sets it otherwise.
            SqlCommand cmd = new SqlCommand("insert into w_CampaignAndOrderFormRelation (CampaignId,OperId,UserId,ClothesCode,Amount,IsNormal,ExpireDays,AddTime,IsCanel) values (@CampaignId,@OperId,@UserId,@ClothesCode,@Amount,@IsNormal,@ExpireDays,@AddTime,0)");
            cmd.Parameters.Add("@CampaignId", SqlDbType.Int).Value = acc.CampaignId;
            cmd.Parameters.Add("@OperId", SqlDbType.Int).Value = acc.OperId;
            cmd.Parameters.Add("@UserId", SqlDbType.Int).Value = acc.UserId;
            // ClothesCode is limited to 20 characters, the same size used for ClothesCode in the
            // Clothes lookup.
            cmd.Parameters.Add("@ClothesCode", SqlDbType.NVarChar, 20).Value = DbValue.Of(acc.ClothesCode);
            cmd.Parameters.Add("@Amount", SqlDbType.Int).Value = acc.Amount;
            cmd.Parameters.Add("@IsNormal", SqlDbType.Bit).Value = acc.IsNormal;
            cmd.Parameters.Add("@ExpireDays", SqlDbType.Int).Value = acc.ExpireDays;
            // AddTime comes from the caller, not getdate(), and it decides the order
            // GetUsersResultInfo returns.
            cmd.Parameters.Add("@AddTime", SqlDbType.DateTime).Value = DbValue.Of(acc.AddTime);
            new SqlConn().sqlUpdate(cmd);
        }

        /// <summary>
        /// 会员在某活动中未取消的结果，最新的在前
        /// </summary>
        public static DataTable GetUsersResultInfo(int campaignId, int userId)
        {
            // Newest first, so Rows[0] is the latest uncanceled result; the table is empty when
            // there is none.
            SqlCommand cmd = new SqlCommand("select * from w_CampaignAndOrderFormRelation where CampaignId=@CampaignId and UserId=@UserId and IsCanel=0 order by AddTime desc");
            cmd.Parameters.Add("@CampaignId", SqlDbType.Int).Value = campaignId;
            cmd.Parameters.Add("@UserId", SqlDbType.Int).Value = userId;
            return new SqlConn().sqlExecute(cmd);
        }
    }
}
