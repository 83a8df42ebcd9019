namespace Selnotec.www.Rules
{
    /// <summary>
    /// 商品通知方式（地址中的数字即其值）
    /// </summary>
    public enum ENoticeWay
    {
        /// <summary>到货提醒</summary>
        Receive = 0,
        /// <summary>卖光通知</summary>
        SaleOut = 1,
        /// <summary>补货通知</summary>
        ReNew = 2
    }
}
