namespace Selnotec.www.DatasInfo.Proc.Parameter
{
    /// <summary>
    /// VIP 订单标记参数（w_Vip_Order.Insert）
    /// </summary>
    public class w_Vip_Order
    {
        /// <summary>
        /// 订单号 OrderForm.FormCode
        /// </summary>
        public long OrderCode { get; set; }
        /// <summary>
        /// 用积分下的单为 true
        /// </summary>
        public bool IsPoint { get; set; }
        public int Userid { get; set; }
    }
}
