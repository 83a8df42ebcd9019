/*
 * Records a signed-in member's ID under one shared key, both in the current request's Items and,
 * when session state is on, in the ASP.NET session, so later code in this request and later
 * requests of the same session can find the member.
 */
namespace Selnotec.SessionState
{
    /// <summary>
    /// 会话状态中与会员登录有关的处理
    /// </summary>
    public static class HttpContext
    {
        /// <summary>
        /// 本次请求（Items）和会话（Session）中存放登录会员编号的键
        /// </summary>
        public const string USERID_KEY = "Selnotec.SessionState.UserID";

        /// <summary>
        /// 会员登录（注册）成功后调用：把会员编号记入本次请求，有 ASP.NET 会话时也记入会话，
        /// 同一会话之后的页面由此得知是哪位会员
        /// </summary>
        /// <param name="userID">会员编号</param>
        public static void OnSignUp(int userID)
        {
            System.Web.HttpContext context = System.Web.HttpContext.Current;
            // Outside an HTTP request there is nothing to record into, so the call does nothing.
            if (context == null)
                return;
            context.Items[USERID_KEY] = userID;
            // Session is null where the handler does not use session state; the Items entry still
            // covers the current request.
            if (context.Session != null)
                context.Session[USERID_KEY] = userID;
        }
    }
}
