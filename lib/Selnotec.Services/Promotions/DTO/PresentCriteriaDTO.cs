namespace Selnotec.Services.Promotions.DTO
{
    /// <summary>
    /// 赠品的一个选项：从一组商品里选，按 Price 付款
    /// </summary>
    public class PresentCriteriaDTO
    {
        /// <summary>
        /// 可选的商品
        /// </summary>
        public ProductSetDTO CriteriaSet { get; set; } = new ProductSetDTO();

        /// <summary>
        /// 赠品价
        /// </summary>
        public decimal Price { get; set; }
    }
}
