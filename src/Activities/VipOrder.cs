/*
 * Static helpers for VIP orders: recording whether an order used points and checking whether a
 * product is a VIP product, both delegated to the w_Vip_Order data-layer class.
 */
using System;
namespace Selnotec.www.Rules.Activities
{
    public class VipOrder
    {
        /// <summary>
        /// Vip 专区URL
        /// </summary>
        public static string VipAreaUrl = "http://www.shop.example/zhuanti/vip_20100422.htm";

        /// <summary>
        /// 订单是否使用积分
        /// </summary>
        /// <param name="OrderCode"></param>
        /// <param name="IsPoint">bool 用积分下的单是 true</param>
        /// <param name="Userid"></param>
        /// <returns></returns>
        public static bool SetVipOrder(long OrderCode, bool IsPoint, int Userid)
        {
            return Selnotec.www.DatasInfo.Proc.w_Vip_Order.Insert(new Selnotec.www.DatasInfo.Proc.Parameter.w_Vip_Order() { OrderCode = OrderCode, IsPoint = IsPoint, Userid = Userid });
        }

        /// <summary>
        ///  商品是否是Vip商品
        /// </summary>
        /// <param name="ProductCode"></param>
        /// <returns></returns>
        public static bool IsVipProduct(string ProductCode)
        {
            // Any exception from the lookup becomes false, so false means either not a VIP product
            // or that the check itself failed.
            try
            {
                return Selnotec.www.DatasInfo.Proc.w_Vip_Order.IsVipProduct(ProductCode);

            }
            catch (Exception)
            {
                return false;
            }
        }

    }
}
