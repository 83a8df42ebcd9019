using System.Collections.Generic;

namespace Selnotec.Services.Promotions.DTO
{
    /// <summary>
    /// DIY 套装促销：按准则选满 Amount 件，整套按 Price 付款
    /// </summary>
    public class CustomSuitPromotionDTO : IPromotionDTO
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string AllowedSpecialOfferType { get; set; }

        /// <summary>
        /// 套装价
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// 一套的件数；0 为不限
        /// </summary>
        public int Amount { get; set; }

        /// <summary>
        /// 选购准则
        /// </summary>
        public IList<CustomSuitPromotionCriteriaDTO> Criterias { get; set; } = new List<CustomSuitPromotionCriteriaDTO>();
    }
}
