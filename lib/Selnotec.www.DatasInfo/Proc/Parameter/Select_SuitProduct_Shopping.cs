namespace Selnotec.www.DatasInfo.Proc.Parameter
{
    /// <summary>
    /// 固定套装商品查询参数（Select.Select_SuitProduct_Shopping）
    /// </summary>
    public class Select_SuitProduct_Shopping
    {
        /// <summary>
        /// 套装编号（Suit.SuitCode）
        /// </summary>
        public string SuitID { get; set; }

        /// <summary>
        /// 套装内所选货号（SKU）列表，逗号分隔
        /// </summary>
        public string ProductIDs { get; set; }

        /// <summary>
        /// 仓库码，例如 0101；为空时按 0101
        /// </summary>
        public string HouseCode { get; set; }
    }
}
