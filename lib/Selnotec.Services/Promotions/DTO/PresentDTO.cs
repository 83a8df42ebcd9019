using System.Collections.Generic;

namespace Selnotec.Services.Promotions.DTO
{
    /// <summary>
    /// 赠品促销的一个赠品
    /// </summary>
    public class PresentDTO
    {
        /// <summary>
        /// 赠品编号
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 赠品在购物车里的序号，Cookie 里的选择按它对应
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// 为真时顾客可以不要（可选赠品），否则满足条件就送
        /// </summary>
        public bool IsOptional { get; set; }

        /// <summary>
        /// 顾客是否把它放在购物车里（未选中或移除时为假）
        /// </summary>
        public bool IsInCart { get; set; } = true;

        /// <summary>
        /// 赠品的促销
        /// </summary>
        public PromotionInfoDTO Promotee { get; set; } = new PromotionInfoDTO();

        /// <summary>
        /// 可选的商品
        /// </summary>
        public IList<PresentCriteriaDTO> SelectionOptions { get; set; } = new List<PresentCriteriaDTO>();

        /// <summary>
        /// 顾客选的商品；SKU 为空时没有选
        /// </summary>
        public SelectedPresentDTO Selected { get; set; } = new SelectedPresentDTO();
    }
}
