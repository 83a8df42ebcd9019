/*
 * Carries one product line of an order and has no logic of its own. FormCode has the same long
 * type as OrderForm.FormCode.
 */
namespace Selnotec.www.DatasInfo.DataLayer.DataClasses
{
    /// <summary>
    /// 表 OrderDetail 的一行：订单的一条商品明细
    /// </summary>
    public class OrderDetail
    {
        public long FormCode { get; set; }
        public string ProductCode { get; set; }
        public string ProductName { get; set; }
        public string Size { get; set; }
        public string Unit { get; set; }
        public int OrderAmount { get; set; }
        public double SellPrice { get; set; }
        /// <summary>
        /// 折扣
        /// </summary>
        public double Discount { get; set; }
        public int PremiumID { get; set; }
        /// <summary>
        /// 所属套装编号，不是套装为 "0"
        /// </summary>
        public string SuitCode { get; set; }
        /// <summary>
        /// 套装在购物车中的行号；积分奖品为 -2019
        /// </summary>
        public int SuitRowNo { get; set; }
    }
}
