/*
 * Holds a fixed source string and a 0.98 price factor; GetDiscountPrice multiplies a price by it,
 * and IsKuaiQianUser returns false on every call.
 */
using System.Web;

namespace Selnotec.www.Rules.Cooperate
{
    public class KuaiQianUtil:CooperateUtil
    {
        public const string SOURCE_VALUE = "kqmsqg";
        public const double DISCOUNT = 0.98;

        public static bool IsKuaiQianUser()
        {
            return false;
        }
        public static double GetDiscountPrice(double price)
        {
                return DISCOUNT * price;
        }
    }
}
