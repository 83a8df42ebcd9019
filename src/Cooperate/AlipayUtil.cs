/*
 * Holds the source tag and discount rate for Alipay-referred users; IsAlipayUser returns false on
 * every call.
 */
using System.Web;
using Selnotec.www.DatasInfo.DataLayer;
namespace Selnotec.www.Rules.Cooperate
{
    /// <summary>
    /// 支付宝合作帮助类
    /// </summary>
    public class AlipayUtil : CooperateUtil
    {
        public const string SOURCE_VALUE = "zfbmsqg";
        public const double DISCOUNT = 0.98;

        /// <summary>
        /// 是否支付宝过来的注册用户
        /// </summary>
        /// <returns></returns>
        public static bool IsAlipayUser()
        {
            return false;
        }

        /// <summary>
        /// 获得折扣后价钱
        /// </summary>
        public static double GetDiscountPrice(double price)
        {
            // A price of 100 becomes 98; the double result is not rounded.
            return price * DISCOUNT;
        }
    }
}
