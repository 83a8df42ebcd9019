/*
 * Represents one gift the customer picked for a rule. CheckLargess matches it to the rule's gift
 * rows by ID and sums its quantity.
 */
namespace Selnotec.SalePromotion.StaticClass
{
    /// <summary>
    /// 顾客选中的一个赠品
    /// </summary>
    public class Product_Largess
    {
        /// <summary>
        /// Matched after trimming, and without regard to case, against the rule rows' ProductID.
        /// </summary>
        private string productID = "";
        /// <summary>
        /// Must be at least 1 or the check fails; repeats of the same gift are added together.
        /// </summary>
        private int qty = 0;
        private string price = "";
        /// <summary>
        /// The same-group check uses the matching rule row's GroupInt, not this value.
        /// </summary>
        private string groupInt = "";

        /// <summary>
        /// 赠品货号（SP_Rules_Largess.ProductID）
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
        /// 赠品价
        /// </summary>
        public string Price
        {
            get { return price; }
            set { price = value; }
        }

        /// <summary>
        /// 赠品组
        /// </summary>
        public string GroupInt
        {
            get { return groupInt; }
            set { groupInt = value; }
        }
    }
}
