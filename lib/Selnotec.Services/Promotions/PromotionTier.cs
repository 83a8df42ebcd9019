namespace Selnotec.Services.Promotions
{
    /// <summary>
    /// 促销的一档条件（表 PromotionTier）：件数、金额，以及达到后的优惠
    /// </summary>
    internal class PromotionTier
    {
        public int MinAmount { get; set; }

        public decimal MinMoney { get; set; }

        /// <summary>
        /// 多买多折为付款比例（0.9 即九折），满减为减的钱
        /// </summary>
        public decimal Discount { get; set; }

        /// <summary>
        /// amount 件、money 元是否达到这一档
        /// </summary>
        public bool IsReached(int amount, decimal money)
        {
            return amount >= MinAmount && money >= MinMoney;
        }
    }
}
