/*
 * Finds which of the given promotion ids may not be used together with a giftcard, by passing the
 * list straight to the repository query.
 */
using System.Collections.Generic;

namespace Selnotec.Services.Promotions
{
    /// <summary>
    /// 促销冲突：按表 Promotion 的 ConflictsWithGiftcard
    /// </summary>
    public class PromotionArbitratorService : IPromotionArbitratorService
    {
        public IList<string> GetConflictionsWithGiftcard(IList<string> promotionIds)
        {
            return PromotionRepository.GetConflictionsWithGiftcard(promotionIds);
        }
    }
}
