using System.Collections.Generic;
using Selnotec.Services.Promotions.DTO;

namespace Selnotec.Services.Promotions
{
    /// <summary>
    /// 促销服务：按数据库里进行中的促销计算购物车
    /// </summary>
    public interface IPromotionService
    {
        /// <summary>
        /// 计算购物车的促销：优惠、会员折扣、满减、赠品、积分、运费和建议。返回新的购物车，输入不变。
        /// </summary>
        CartDTO ProcessCart(CartDTO cart);

        /// <summary>
        /// 进行中的促销；没有该促销或它不是 T 时为 null，但 T 为 IPromotionDTO 时是一个没有编号（Id 为 null）的促销
        /// </summary>
        /// <typeparam name="T">CustomSuitPromotionDTO、MoreBuyMoreDiscountPromotionDTO 或 IPromotionDTO</typeparam>
        /// <param name="promotionId">促销编号（DIY 套装为套装编号）</param>
        T GetPromotion<T>(string promotionId) where T : class;

        /// <summary>
        /// DIY 套装已选了 chosen 之后，还可以再选的准则；套装已选满或没有该套装时为空
        /// </summary>
        IList<CustomSuitPromotionCriteriaDTO> NextCustomSuitItemChoices(string customSuitId, IList<ProductDTO> chosen);
    }
}
