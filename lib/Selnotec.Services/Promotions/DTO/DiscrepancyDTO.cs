namespace Selnotec.Services.Promotions.DTO
{
    /// <summary>
    /// 离满足促销条件还差多少
    /// </summary>
    public class DiscrepancyDTO
    {
        /// <summary>
        /// 还差的金额
        /// </summary>
        public decimal Money { get; set; }

        /// <summary>
        /// 还差的件数
        /// </summary>
        public int Amount { get; set; }
    }
}
