namespace Selnotec.www.DatasInfo.Proc.Parameter
{
    /// <summary>
    /// 积分换购商品查询参数（Select.Select_PointProduct_Shopping）
    /// </summary>
    public class Select_PointProduct_Shopping
    {
        /// <summary>
        /// 货号（SKU，Clothes.ClothesCode）列表，逗号分隔
        /// </summary>
        public string ProductIDs { get; set; }

        /// <summary>
        /// 仓库码，例如 0101；为空时按 0101
        /// </summary>
        public string HouseCode { get; set; }

        /// <summary>
        /// 商品编号（Product.ProductCode）列表，逗号分隔；ProductIDs 为空时按它查询，每个商品一行
        /// </summary>
        public string ProductCodes { get; set; }
    }
}
