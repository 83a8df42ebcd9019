namespace Selnotec.www.DatasInfo.Proc.Parameter
{
    /// <summary>
    /// DIY 套装准则的商品查询参数（SelfSuit_Product_List.SelfSuit_ProductCategoryList）。
    /// 四个标志为 0 时不要该类特殊商品，为所注的值时也要。
    /// </summary>
    public class SelfSuit_Product_List
    {
        /// <summary>
        /// 商品编号列表，带单引号、逗号分隔，如 'P1','P2'
        /// </summary>
        public string ProductID { get; set; }

        /// <summary>
        /// 类别编号列表，带单引号、逗号分隔，如 '12','34'
        /// </summary>
        public string CatecoryID { get; set; }

        /// <summary>
        /// 1：也要特价商品（Product.SPrice 大于 0）
        /// </summary>
        public int IsSpe { get; set; }

        /// <summary>
        /// 1：也要特殊促销商品（Product.SalesFlag 为 2）
        /// </summary>
        public int SalesFlag { get; set; }

        /// <summary>
        /// 1：也要断码商品（Product.IsDuanMa）
        /// </summary>
        public int IsDuanMa { get; set; }

        /// <summary>
        /// 2：也要限时商品（Product.SalesFlag 为 1）
        /// </summary>
        public int SalesFlag1 { get; set; }
    }
}
