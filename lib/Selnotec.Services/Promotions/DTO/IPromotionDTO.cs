namespace Selnotec.Services.Promotions.DTO
{
    /// <summary>
    /// 促销
    /// </summary>
    public interface IPromotionDTO
    {
        /// <summary>
        /// 促销编号
        /// </summary>
        string Id { get; }

        /// <summary>
        /// 促销名称
        /// </summary>
        string Name { get; }

        /// <summary>
        /// 允许参加的特殊销售类型（SpecialOfferType 名称的逗号列表），None 为都不允许
        /// </summary>
        string AllowedSpecialOfferType { get; }
    }
}
