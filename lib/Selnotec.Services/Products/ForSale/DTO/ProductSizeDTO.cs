namespace Selnotec.Services.Products.ForSale.DTO
{
    /// <summary>
    /// 商品的一个尺码（SKU）
    /// </summary>
    public class ProductSizeDTO
    {
        /// <summary>尺码名</summary>
        public string Name { get; set; }
        /// <summary>可选（可售）数量</summary>
        public int OptionalAmount { get; set; }
        /// <summary>SKU 编号（Clothes.ClothesCode）</summary>
        public string SKU { get; set; }
        /// <summary>排序值，小的在前</summary>
        public int SortValue { get; set; }
    }
}
