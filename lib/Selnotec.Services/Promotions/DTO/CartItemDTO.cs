using System.Collections.Generic;

namespace Selnotec.Services.Promotions.DTO
{
    /// <summary>
    /// 购物车的一行单品
    /// </summary>
    public class CartItemDTO
    {
        /// <summary>
        /// 商品；处理后 Price 为优惠后的单价
        /// </summary>
        public ProductDTO Product { get; set; }

        /// <summary>
        /// 优惠后的小计
        /// </summary>
        public decimal DiscountedSubtotal { get; set; }

        /// <summary>
        /// 该商品享受的促销，Discount 为本行的优惠金额
        /// </summary>
        public List<PromotionInfoDTO> Promotees { get; set; } = new List<PromotionInfoDTO>();

        /// <summary>
        /// 该商品作为条件商品促成的促销（赠品）
        /// </summary>
        public List<PromotionInfoDTO> Promoters { get; set; } = new List<PromotionInfoDTO>();

        /// <summary>
        /// 该商品还差一点就能享受的促销
        /// </summary>
        public List<SuggestionDTO> Suggestions { get; set; } = new List<SuggestionDTO>();
    }
}
