namespace Selnotec.Domain.Model.Promotions
{
    /// <summary>
    /// 会员等级折扣：该等级的会员买允许的商品时按 Rate 付款（例如 0.95 即九五折）。
    /// 购物车里享受它的商品，其促销信息的 Type 为本类的名称。
    /// </summary>
    public class VIPCustomerPromotion
    {
        /// <summary>
        /// 促销编号
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 会员等级
        /// </summary>
        public string Level { get; set; }

        /// <summary>
        /// 付款比例，0 到 1 之间
        /// </summary>
        public decimal Rate { get; set; }

        /// <summary>
        /// 一行商品（小计 subtotal）的折扣金额，保留两位小数
        /// </summary>
        public decimal GetDiscount(decimal subtotal)
        {
            return System.Math.Round(subtotal * (1 - Rate), 2);
        }
    }
}
