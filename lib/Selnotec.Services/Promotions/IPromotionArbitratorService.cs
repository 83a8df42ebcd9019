using System.Collections.Generic;

namespace Selnotec.Services.Promotions
{
    /// <summary>
    /// 促销之间、促销与支付方式之间的冲突
    /// </summary>
    public interface IPromotionArbitratorService
    {
        /// <summary>
        /// 给出的促销中不能与礼品卡同用的那些（List&lt;string&gt;，没有时为空）
        /// </summary>
        IList<string> GetConflictionsWithGiftcard(IList<string> promotionIds);
    }
}
