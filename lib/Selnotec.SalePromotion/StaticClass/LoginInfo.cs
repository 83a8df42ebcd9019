namespace Selnotec.SalePromotion.StaticClass
{
    /// <summary>
    /// 顾客的登录信息。买赠规则对所有顾客相同，规则引擎只把它传下去，不读它；可为 null
    /// </summary>
    public class LoginInfo
    {
    }
}
