/*
 * Holds one rule whose gifts are picked at order time: its ID, its IsOptional flag, its gift rows
 * and how many gifts may be chosen.
 */
namespace Selnotec.SalePromotion.StaticClass
{
    /// <summary>
    /// 下单时要选赠品的规则：规则编号、它的赠品和可选件数
    /// </summary>
    public class NoLagessstruct
    {
        private string rulseID = "";
        private bool isOptional = false;
        /// <summary>
        /// Starts as an empty array rather than null, so callers can loop over it without a null
        /// check.
        /// </summary>
        private Product_Largess_Row[] lagess = new Product_Largess_Row[0];
        /// <summary>
        /// Defaults to 1, the same minimum CheckLargess applies when a rule's SelectedCount is
        /// below 1.
        /// </summary>
        private int count = 1;

        /// <summary>
        /// 规则编号
        /// </summary>
        public string RulseID
        {
            get { return rulseID; }
            set { rulseID = value; }
        }

        /// <summary>
        /// 规则的 IsOptional
        /// </summary>
        public bool IsOptional
        {
            get { return isOptional; }
            set { isOptional = value; }
        }

        /// <summary>
        /// 规则的赠品
        /// </summary>
        public Product_Largess_Row[] Lagess
        {
            get { return lagess; }
            set { lagess = value; }
        }

        /// <summary>
        /// 可选的赠品件数
        /// </summary>
        public int Count
        {
            get { return count; }
            set { count = value; }
        }
    }
}
