namespace Selnotec.Services.Products.ForSale.DTO
{
    /// <summary>
    /// 列表中的一项：商品及其款式
    /// </summary>
    public class StyleAndProductDTO
    {
        /// <summary>商品</summary>
        public ProductDTO Product { get; set; }
        /// <summary>款式</summary>
        public StyleDTO Style { get; set; }
    }
}
