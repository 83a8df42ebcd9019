/*
 * Helpers for campaign shopping that load product rows through Shopping_Car. For a point auction,
 * they merge auction prices into those rows. GetOutOfStock checks the first row's PForOrder stock
 * against an order amount. The last two methods only forward to w_MarketCampaign.
 */
using System;
using System.Data;
using Selnotec.www.DatasInfo.DataLayer.DBOper;
using Selnotec.www.DatasInfo.ModelInfo;

namespace Selnotec.www.Rules.Shopping
{
    /// <summary>
    /// 电商本身针对活动的价格优惠购物
    /// </summary>
    public class Shopping_MarketCampaign
    {
        /// <summary>
        /// When isNormal is true, the plain product table comes back unchanged. The price columns
        /// are added only for PointAuction, and rows with no matching auction row keep DBNull in
        /// them.
        /// </summary>
        public static DataTable GetProductTable(string skus, bool isNormal, string houseCode, int userId, int campaignId, int operId)
        {
            DataTable dt = null;
            dt = new Shopping.Shopping_Car().GetProductTable(skus, houseCode, "");
            if (!isNormal)
            {
                if (campaignId == Convert.ToInt32(ActionType.PointAuction))
                {
                    DataTable dtAuction = w_MarketCampaign.GetAuctionProductTable(operId, userId, skus);
                    dt.Columns.Add("CurrentPrice", typeof(decimal));
                    dt.Columns.Add("OriginalPrice", typeof(decimal));
                    if (dtAuction != null && dtAuction.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            for (int j = 0; j < dtAuction.Rows.Count; j++)
                            {
                                // Rows match on ClothesCode; if several auction rows share a code,
                                // the last one's prices win.
                                if (dt.Rows[i]["ClothesCode"].ToString() == dtAuction.Rows[j]["ClothesCode"].ToString())
                                {
                                    dt.Rows[i]["CurrentPrice"] = dtAuction.Rows[j]["CurrentPrice"];
                                    dt.Rows[i]["OriginalPrice"] = dtAuction.Rows[j]["OriginalPrice"];
                                }
                            }
                        }
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// Only Rows[0] is checked, so with several skus only the first product counts, and an
        /// empty table throws on Rows[0].
        /// </summary>
        public static DataTable GetOutOfStock(string houseCode, string skus, int orderAmount)
        {
            DataTable dt = null;
            int stock = 0;
            DataTable _productTable = new Shopping.Shopping_Car().GetProductTable(skus, houseCode, "");
            // A missing or unparsable PForOrder counts as zero stock. With PForOrder 3 and
            // orderAmount 5, stock becomes -2 and the table is returned; with orderAmount 3 it
            // becomes 0 and null is returned.
            if (!Int32.TryParse(_productTable.Rows[0]["PForOrder"].ToString(), out stock))
                stock = 0;
            stock -= orderAmount;
            //如果库存小于下单商品数，提示缺货
            if (stock < 0)
            {
                dt = _productTable;
                dt.Columns.Add("OrderAmount", typeof(int));
                dt.Rows[0]["OrderAmount"] = orderAmount;
            }
            // A null result means there is enough stock.
            return dt;
        }

        /// <summary>
        /// The callee takes formCode third, after campaignId and operId.
        /// </summary>
        public static void SetOrderFormTime(long formCode, int campaignId, int operId, int userId)
        {
            w_MarketCampaign.SetOrderFormTime(campaignId, operId, formCode, userId);
        }

        /// <summary>
        /// 获取活动统计显示数据
        /// </summary>
        /// <param name="campaignId">活动Id</param>
        /// <param name="operId">操作Id</param>
        /// <param name="userId">用户Id</param>
        /// <returns></returns>
        public static DataTable GetCampaignResultInfo(int campaignId, int operId, int userId)
        {
            return w_MarketCampaign.GetCampaignResultInfo(campaignId, operId, userId);
        }
    }
}
