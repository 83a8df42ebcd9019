using System;

namespace Selnotec.Card.DTO
{
    /// <summary>
    /// 礼品卡的一笔支付或退回（表 GiftCardLog 的一行）。
    /// 调用方给出 UserID、FormCode（ReturnBack 时为原订单号）和 Remark，GiftCard.Use / ReturnBack 填入其余各项并记入日志
    /// </summary>
    public class GiftCardLogInfo
    {
        /// <summary>
        /// 日志编号
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// 卡号
        /// </summary>
        public string CardID { get; set; }

        /// <summary>
        /// 会员编号
        /// </summary>
        public int UserID { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        public long FormCode { get; set; }

        /// <summary>
        /// 0 支付，1 退回卡内
        /// </summary>
        public int LogType { get; set; }

        /// <summary>
        /// 本次支付或退回的金额
        /// </summary>
        public decimal MoneySum { get; set; }

        /// <summary>
        /// 之后的卡内余额
        /// </summary>
        public decimal Balance { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public DateTime AddTime { get; set; }
    }
}
