namespace Selnotec.Services.Promotions.DTO
{
    /// <summary>
    /// 商品、套装或赠品上的一个促销
    /// </summary>
    public class PromotionInfoDTO
    {
        /// <summary>
        /// 促销编号
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 促销名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 促销种类，例如 MoreBuyMoreDiscountPromotionDTO、VIPCustomerPromotion
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// 本行得到的优惠金额
        /// </summary>
        public decimal Discount { get; set; }

        /// <summary>
        /// 促销页面
        /// </summary>
        public string PromotionUrl { get; set; }

        /// <summary>
        /// 享受促销的商品的说明页面
        /// </summary>
        public string PromoteeUrl { get; set; }

        /// <summary>
        /// 促销建议的说明页面
        /// </summary>
        public string SuggestUrl { get; set; }

        /// <summary>
        /// 还没满足条件时的提示，例如 再购50元可获赠品
        /// </summary>
        public string PreferentialMessage { get; set; }
    }
}
