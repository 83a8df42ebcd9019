namespace Selnotec.login.Rules.Struct
{
    /// <summary>
    /// 从登录 Cookie 读回的登录信息
    /// </summary>
    public class LoginInfo
    {
        /// <summary>
        /// 已登录会员的编号；未登录（或 Cookie 对不上登录记录）时为 0
        /// </summary>
        public int UserID { get; set; }
    }
}
