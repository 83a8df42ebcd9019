namespace Selnotec.Services.Promotions.DTO
{
    /// <summary>
    /// 买家
    /// </summary>
    public class CustomerDTO
    {
        /// <summary>
        /// 会员等级
        /// </summary>
        public string Level { get; set; }

        /// <summary>
        /// 推广来源（WebSource Cookie）
        /// </summary>
        public string MediumId { get; set; }
    }
}
