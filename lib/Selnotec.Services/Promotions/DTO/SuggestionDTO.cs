using System.Collections.Generic;

namespace Selnotec.Services.Promotions.DTO
{
    /// <summary>
    /// 促销建议：还差多少就能享受哪些促销
    /// </summary>
    public class SuggestionDTO
    {
        /// <summary>
        /// 还差的金额和件数
        /// </summary>
        public IList<DiscrepancyDTO> Discrepancies { get; set; } = new List<DiscrepancyDTO>();

        /// <summary>
        /// 相关的促销
        /// </summary>
        public IList<PromotionInfoDTO> Promotions { get; set; } = new List<PromotionInfoDTO>();

        /// <summary>
        /// 满足后可得的优惠
        /// </summary>
        public List<PreferentialDTO> Preferentials { get; set; } = new List<PreferentialDTO>();

        /// <summary>
        /// 提示语，例如 再买1件可享9折
        /// </summary>
        public string SuggestMessage { get; set; }
    }
}
