using System.Collections.Generic;

namespace Selnotec.Services.Promotions.DTO
{
    /// <summary>
    /// 促销计算用的商品
    /// </summary>
    public class ProductDTO
    {
        /// <summary>
        /// 商品编号
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 货号
        /// </summary>
        public string SKU { get; set; }

        /// <summary>
        /// 所在类别（含上级类别）
        /// </summary>
        public List<string> Categories { get; set; } = new List<string>();

        /// <summary>
        /// 单价；促销处理后为优惠后的单价
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// 原价
        /// </summary>
        public decimal OriginalPrice { get; set; }

        /// <summary>
        /// 件数
        /// </summary>
        public int Amount { get; set; }

        /// <summary>
        /// 特殊销售类型（SpecialOfferType 名称的逗号列表）
        /// </summary>
        public string SpecialOfferType { get; set; }

        /// <summary>
        /// 每件赠送的积分
        /// </summary>
        public decimal GivenPoint { get; set; }

        /// <summary>
        /// 本行赠送的积分
        /// </summary>
        public decimal GivenPointSubtotal { get; set; }
    }
}
