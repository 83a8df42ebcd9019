namespace Selnotec.Services.Promotions.DTO
{
    /// <summary>
    /// 顾客选的赠品
    /// </summary>
    public class SelectedPresentDTO
    {
        /// <summary>
        /// 货号；为空时没有选
        /// </summary>
        public string SKU { get; set; } = "";

        /// <summary>
        /// 所选商品；Price 为赠品价
        /// </summary>
        public ProductDTO SelectedProduct { get; set; } = new ProductDTO();

        /// <summary>
        /// 每件赠送的积分
        /// </summary>
        public decimal GivenPoint { get; set; }

        /// <summary>
        /// 赠送的积分小计
        /// </summary>
        public decimal GivenPointSubtotal { get; set; }
    }
}
