namespace Selnotec.Domain.Model.Promotions
{
    /// <summary>
    /// 购物车一行商品与一个促销的关系
    /// </summary>
    public class ProductPromotionInfo
    {
        /// <summary>
        /// 货号（SKU）
        /// </summary>
        public string ClothesCode { get; set; }

        /// <summary>
        /// 购物车里的行号
        /// </summary>
        public int IntRow { get; set; }

        /// <summary>
        /// 促销编号
        /// </summary>
        public string PID { get; set; }

        /// <summary>
        /// 促销名称
        /// </summary>
        public string PName { get; set; }

        /// <summary>
        /// 为真时该商品是促销的条件商品（促成促销），否则是享受促销的商品
        /// </summary>
        public bool IsConditionItem { get; set; }
    }
}
