using System;

namespace Selnotec.Domain.Model.Promotions
{
    /// <summary>
    /// 商品的特殊销售类型（可组合）。商品的类型以名称的逗号列表记录，例如 "可折价,特价"；
    /// 促销的 AllowedSpecialOfferType 以同样的列表记录允许参加的类型。
    /// 预售、可折价、全额预定、拍下支付 是销售状态，不限制参加促销；其余类型的商品只参加允许该类型的促销。
    /// </summary>
    [Flags]
    public enum SpecialOfferType
    {
        /// <summary>
        /// 无
        /// </summary>
        None = 0,
        /// <summary>
        /// 限时
        /// </summary>
        TimeLimited = 1,
        /// <summary>
        /// 特殊促销
        /// </summary>
        SpecialPromotion = 2,
        /// <summary>
        /// 断码
        /// </summary>
        ShotInSize = 4,
        /// <summary>
        /// 特价
        /// </summary>
        SpecialPrice = 8,
        积分专享 = 16,
        预售 = 32,
        可折价 = 64,
        全额预定 = 128,
        拍下支付 = 256,
        断码清货 = 512,
        特价 = 1024,
        限量 = 2048
    }
}
