namespace Selnotec.Services.Products.ForSale.DTO
{
    /// <summary>
    /// 商品的一张图片
    /// </summary>
    public class ProductImageDTO
    {
        /// <summary>文件名</summary>
        public string ImageName { get; set; }
        /// <summary>类型 w_ProductPhotos.PhotoType：0 主图，1 列表图，2 更多图</summary>
        public int Type { get; set; }
    }
}
