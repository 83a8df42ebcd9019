/*
 * Bundles the result of getRetruns: the check outcome, the rules taken, and the cart with chosen
 * gifts appended.
 */
namespace Selnotec.SalePromotion.StaticClass
{
    /// <summary>
    /// SP_Main.getRetruns 的结果：检测结果、采用的规则，以及加上所选赠品后的商品
    /// </summary>
    public class ReturnObject
    {
        /// <summary>
        /// A new instance starts with no error and empty arrays rather than nulls.
        /// </summary>
        private ErrorInfo error = new ErrorInfo();
        private Rules[] rulesList = new Rules[0];
        /// <summary>
        /// getRetruns fills this even when the check fails, holding only the non-null cart lines in
        /// that case.
        /// </summary>
        private Product[] productList = new Product[0];

        /// <summary>
        /// 检测结果（同 SP_Main.CheckSelected）
        /// </summary>
        public ErrorInfo Error
        {
            get { return error; }
            set { error = value; }
        }

        /// <summary>
        /// 采用的规则；检测出错时为空
        /// </summary>
        public Rules[] RulesList
        {
            get { return rulesList; }
            set { rulesList = value; }
        }

        /// <summary>
        /// 购物车的商品，后接所选赠品（ProductAtt 为 3，Price 为规则里的赠品价）；检测出错时不加赠品
        /// </summary>
        public Product[] ProductList
        {
            get { return productList; }
            set { productList = value; }
        }
    }
}
