namespace Selnotec.www.Rules
{
    /// <summary>
    /// 商品通知列表的展现方式（地址中的数字即其值）
    /// </summary>
    public enum EDisplayWay
    {
        /// <summary>文字，每页 40 条</summary>
        Word = 0,
        /// <summary>图片，每页 5 条</summary>
        Images = 1
    }
}
