/*
 * Represents a cart line fed to the rule checks. IsMetBy counts it toward a rule when its ID
 * matches the rule's codes, its quantity is at least 1 and it is not a gift.
 */
namespace Selnotec.SalePromotion.StaticClass
{
    /// <summary>
    /// 购物车里的一个商品
    /// </summary>
    public class Product
    {
        private string productID = "";
        private int qty = 0;
        /// <summary>
        /// Kept as a string and parsed with the invariant culture during rule checks; text that
        /// fails to parse adds nothing to a rule's amount.
        /// </summary>
        private string price = "";
        /// <summary>
        /// The value 3 marks a gift, and getRetruns sets it on the gift lines it appends.
        /// </summary>
        private int productAtt = 0;

        /// <summary>
        /// 货号（Clothes.ClothesCode）或商品编号
        /// </summary>
        public string ProductID
        {
            get { return productID; }
            set { productID = value; }
        }

        /// <summary>
        /// 数量
        /// </summary>
        public int Qty
        {
            get { return qty; }
            set { qty = value; }
        }

        /// <summary>
        /// 单价
        /// </summary>
        public string Price
        {
            get { return price; }
            set { price = value; }
        }

        /// <summary>
        /// 商品属性：3 为赠品，赠品不计入规则的条件
        /// </summary>
        public int ProductAtt
        {
            get { return productAtt; }
            set { productAtt = value; }
        }
    }
}
