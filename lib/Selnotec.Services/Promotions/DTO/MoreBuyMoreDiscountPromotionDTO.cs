/*
 * Carries only the identity and allowed special-offer types of a more-buy-more-discount promotion.
 */
namespace Selnotec.Services.Promotions.DTO
{
    /// <summary>
    /// 多买多折促销：条件商品买满一定件数按档次打折
    /// </summary>
    public class MoreBuyMoreDiscountPromotionDTO : IPromotionDTO
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string AllowedSpecialOfferType { get; set; }
    }
}
