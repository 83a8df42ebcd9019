using System;

namespace Selnotec.www.DatasInfo.DataLayer.DataClasses
{
    /// <summary>
    /// 表 w_CampaignAndOrderFormRelation 的一行：会员在营销活动中得到的下单资格（活动结果与订单的关系）
    /// </summary>
    public class ActivitiesComm
    {
        /// <summary>
        /// 活动编号（秒杀活动编号；积分拍卖为 ModelInfo.ActionType.PointAuction）
        /// </summary>
        public int CampaignId { get; set; }
        /// <summary>
        /// 活动中的操作编号：秒杀为会员编号，积分拍卖为 w_PointAuction.PAId
        /// </summary>
        public int OperId { get; set; }
        public int UserId { get; set; }
        /// <summary>
        /// 货号（SKU，Clothes.ClothesCode）
        /// </summary>
        public string ClothesCode { get; set; }
        /// <summary>
        /// 可下单件数
        /// </summary>
        public int Amount { get; set; }
        /// <summary>
        /// 是否按商品的正常价格下单
        /// </summary>
        public bool IsNormal { get; set; }
        /// <summary>
        /// 资格的有效天数，自 AddTime 起
        /// </summary>
        public int ExpireDays { get; set; }
        public DateTime AddTime { get; set; }
    }
}
