namespace Selnotec.www.DatasInfo.Proc.Parameter
{
    /// <summary>
    /// 固定套装查询参数（Select.Select_Suit_Shopping）
    /// </summary>
    public class Select_Suit_Shopping
    {
        /// <summary>
        /// 套装编号（Suit.SuitCode）列表，逗号分隔
        /// </summary>
        public string SuitIDs { get; set; }
    }
}
