/*
 * Reads and stamps campaign results used for ordering. GetAuctionProductTable joins a member's
 * auction record to its config and to the uncancelled campaign result to price a won item.
 * GetCampaignResultInfo reads that uncancelled result, and SetOrderFormTime stamps it with the
 * order code and the database server's current time. All three filter on IsCanel=0, so cancelled
 * results are never read or stamped.
 */
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 营销活动下单：活动结果（w_CampaignAndOrderFormRelation）与积分拍卖（w_PointAuction、w_PointAuctionConfig）
    /// </summary>
    public static class w_MarketCampaign
    {
        /// <summary>
        /// 会员拍得的一件拍卖商品在购物车中的价格：ClothesCode、CurrentPrice（成交价）、OriginalPrice（原价）；
        /// 只给出 skus（逗号分隔的货号）中的、未取消的那一件
        /// </summary>
        public static DataTable GetAuctionProductTable(int operId, int userId, string skus)
        {
            // Wrapping both the code and the list in commas makes charindex match whole entries
            // only. With skus "A1,B2" the test string is ",A1,B2,", so code "A1" matches as ",A1,"
            // but code "A" does not. isnull uses SalePrice and falls back to CurrentPrice when
            // SalePrice is NULL.
            SqlCommand cmd = new SqlCommand("select pac.ClothesCode,isnull(pa.SalePrice,pa.CurrentPrice) as CurrentPrice,pac.OriginalPrice from w_PointAuction as pa inner join w_PointAuctionConfig as pac on pa.PACId=pac.PACId"
                + " inner join w_CampaignAndOrderFormRelation as cr on cr.OperId=pa.PAId and cr.UserId=pa.Userid"
                + " where pa.PAId=@OperId and pa.Userid=@UserId and cr.IsCanel=0 and charindex(',' + pac.ClothesCode + ',', ',' + @Skus + ',') > 0");
            cmd.Parameters.Add("@OperId", SqlDbType.Int).Value = operId;
            cmd.Parameters.Add("@UserId", SqlDbType.Int).Value = userId;
            // A null skus becomes the empty string, which matches no code. Spaces are removed, so
            // "A1, B2" still matches B2, and NVarChar(4000) limits the length of the list.
            cmd.Parameters.Add("@Skus", SqlDbType.NVarChar, 4000).Value = (skus ?? "").Replace(" ", "");
            return new SqlConn().sqlExecute(cmd);
        }

        /// <summary>
        /// 活动结果生成订单：记下订单号与下单时间
        /// </summary>
        public static void SetOrderFormTime(int campaignId, int operId, long formCode, int userId)
        {
            // PostTime comes from getdate() on the database server, not from the application's
            // clock, and the affected row count is ignored.
            SqlCommand cmd = new SqlCommand("update w_CampaignAndOrderFormRelation set FormCode=@FormCode,PostTime=getdate() where CampaignId=@CampaignId and OperId=@OperId and UserId=@UserId and IsCanel=0");
            cmd.Parameters.Add("@FormCode", SqlDbType.BigInt).Value = formCode;
            cmd.Parameters.Add("@CampaignId", SqlDbType.Int).Value = campaignId;
            cmd.Parameters.Add("@OperId", SqlDbType.Int).Value = operId;
            cmd.Parameters.Add("@UserId", SqlDbType.Int).Value = userId;
            new SqlConn().sqlUpdate(cmd);
        }

        /// <summary>
        /// 会员在活动一次操作中的结果（未取消的）：货号、件数、是否已下单（FormCode、PostTime）
        /// </summary>
        public static DataTable GetCampaignResultInfo(int campaignId, int operId, int userId)
        {
            SqlCommand cmd = new SqlCommand("select * from w_CampaignAndOrderFormRelation where CampaignId=@CampaignId and OperId=@OperId and UserId=@UserId and IsCanel=0");
            cmd.Parameters.Add("@CampaignId", SqlDbType.Int).Value = campaignId;
            cmd.Parameters.Add("@OperId", SqlDbType.Int).Value = operId;
            cmd.Parameters.Add("@UserId", SqlDbType.Int).Value = userId;
            return new SqlConn().sqlExecute(cmd);
        }
    }
}
