namespace Selnotec.Services.Products.ForSale.DTO
{
    /// <summary>
    /// 款式的一个颜色（商品）
    /// </summary>
    public class StyleColorDTO
    {
        /// <summary>颜色图片</summary>
        public string ColorPic { get; set; }
        /// <summary>颜色名</summary>
        public string Name { get; set; }
        /// <summary>商品编号</summary>
        public string ProductId { get; set; }
        /// <summary>排序值，大的在前</summary>
        public int SortVal { get; set; }
    }
}
