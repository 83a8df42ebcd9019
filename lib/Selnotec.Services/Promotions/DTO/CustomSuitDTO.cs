using System.Collections.Generic;

namespace Selnotec.Services.Promotions.DTO
{
    /// <summary>
    /// 购物车里的一个 DIY 套装
    /// </summary>
    public class CustomSuitDTO
    {
        /// <summary>
        /// 套装编号，即 DIY 套装促销的编号
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 在购物车里的序号
        /// </summary>
        public int IdInCart { get; set; }

        /// <summary>
        /// 套装里的商品
        /// </summary>
        public List<ProductDTO> SuitItems { get; set; } = new List<ProductDTO>();

        /// <summary>
        /// 套装里的商品件数
        /// </summary>
        public int DefinedAmount { get; set; }

        /// <summary>
        /// 套装商品按原价的合计
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// 促销规定的套装价
        /// </summary>
        public decimal DefinedPrice { get; set; }

        /// <summary>
        /// 套装的实付金额（未计满减）：符合规则时为套装价，否则为原价合计
        /// </summary>
        public decimal DiscountedSubtotalWithoutReachDiscount { get; set; }

        /// <summary>
        /// 套装促销；套装不符合规则时 Id 为空
        /// </summary>
        public PromotionInfoDTO Promotee { get; set; } = new PromotionInfoDTO();
    }
}
