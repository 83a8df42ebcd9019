namespace Selnotec.Services.Promotions.DTO
{
    /// <summary>
    /// DIY 套装的一条选购准则：从一组商品里选几件
    /// </summary>
    public class CustomSuitPromotionCriteriaDTO
    {
        /// <summary>
        /// 准则名称，例如 上衣
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 至少几件；0 为不限
        /// </summary>
        public int Min { get; set; }

        /// <summary>
        /// 至多几件；0 为不限
        /// </summary>
        public int Max { get; set; }

        /// <summary>
        /// 可选的商品
        /// </summary>
        public ProductSetDTO CriteriaSet { get; set; } = new ProductSetDTO();
    }
}
