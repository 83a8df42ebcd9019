/*
 * Turns the numeric result of the data-layer gift card exchange into a user-facing Chinese
 * message.
 */
using Selnotec.www.DatasInfo.Proc;
namespace Selnotec.www.Rules.Users
{
    public  class Exchange
    {
        #region 兑换礼品卡
        /// <summary>
        /// 兑换礼品卡
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="CardNoBatch"></param>
        /// <returns></returns>
        public static string ExchangeGiftCard(int userID, string CardNoBatch)
        {
            // Known codes are -1 (batch not exchangeable), 0 (success), 1 (batch used up), 2
            // (insufficient points) and 4 (already exchanged today). Any other code, including 3,
            // gets the generic system error message.
            int i = Selnotec.www.DatasInfo.Proc.Exchange.ExchangeGiftCard(userID, CardNoBatch);
            if (i == -1) return "该礼品卡号批次不支持兑换";
            if (i == 0) return "兑换成功";
            if (i == 1) return "该礼品卡号批次已兑换完";
            if (i == 2) return "积分不足";
            if (i == 4) return "对不起，您今日已经兑换过本种礼品卡。如有需要请明日兑换。";
            return "系统发生错误";
        }
        #endregion
    }
}
