/*
 * Plain data holders for checkout: splitorder carries a house code, price, card and balance
 * payment totals and a text buffer, and OrderFormList carries one order's code, amounts, points
 * and an ArrayList named adetail.
 */
using System;
using System.Web;
using System.Collections;
using System.Text;


namespace Selnotec.www.Rules.Shopping
{
    public class splitorder
    {
        public String housecode;
        public double price;
        /// <summary>
        /// 卡支付金额总价格
        /// </summary>
        public double CardPayMoney;
        /// <summary>
        /// 用户余额支付的金额总价格
        /// </summary>
        public double UserBankPayMoney;
        public StringBuilder stringBuilder;
        public splitorder()
        {
            housecode = string.Empty;
            CardPayMoney = 0;
            UserBankPayMoney = 0;
            // The builder is created here, so a new instance never has a null stringBuilder; price
            // keeps its default 0.
            stringBuilder = new StringBuilder();
        }
    }

    public class OrderFormList
    {

        public string housecode;
        public Int64 FormCode;
        /// <summary>
        /// 订单应支付金额（已经减去现金赠品信用卡立减后的订单）
        /// </summary>
        public double price;
        public double TransferPrice;
        /// <summary>
        /// 实际支付金额(包含了所有立减优惠,用户实际支付的金额)
        /// </summary>
        public double paidprice;
        /// <summary>
        /// 优惠卡支付的总金额
        /// </summary>
        public double CardPayMoney;
        /// <summary>
        /// 用户余额支付的优惠总金额
        /// </summary>
        public double UserBankPayMoney;
        public int Points;
        public double PremiumPartPrice; //订单中的保费部分的费用（例如： 订单中是运费50元，保费20元， PremiumPartPrice = 20 ）
        public ArrayList adetail;
        public OrderFormList()
        {
            housecode = string.Empty;
            adetail = null;
            price = 0;
            paidprice = 0;
            // adetail starts as an empty list; fields not set here, such as TransferPrice, Points
            // and PremiumPartPrice, keep their default 0.
            adetail = new ArrayList();
        }
    }

}
