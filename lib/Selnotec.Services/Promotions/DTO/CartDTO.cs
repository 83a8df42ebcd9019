using System;
using System.Collections.Generic;

namespace Selnotec.Services.Promotions.DTO
{
    /// <summary>
    /// 购物车：输入为买家、商品、DIY 套装和已选赠品；促销服务处理后另有优惠、运费、积分和建议
    /// </summary>
    public class CartDTO
    {
        public DateTime UpdateTime { get; set; }

        /// <summary>
        /// 买家
        /// </summary>
        public CustomerDTO Buyer { get; set; }

        /// <summary>
        /// 单品（含积分换购商品）
        /// </summary>
        public List<CartItemDTO> Items { get; set; } = new List<CartItemDTO>();

        /// <summary>
        /// DIY 套装
        /// </summary>
        public List<CustomSuitDTO> Suits { get; set; } = new List<CustomSuitDTO>();

        /// <summary>
        /// 赠品：输入为顾客的选择，处理后为满足条件的促销的赠品
        /// </summary>
        public List<PresentDTO> Presents { get; set; } = new List<PresentDTO>();

        /// <summary>
        /// 还没满足条件的整单促销（满减、赠品）的建议
        /// </summary>
        public List<SuggestionDTO> Suggestions { get; set; } = new List<SuggestionDTO>();

        /// <summary>
        /// 运费：输入为按配送方式算的运费，满足免运费促销时为 0
        /// </summary>
        public decimal Freight { get; set; }

        /// <summary>
        /// 离免运费还差的金额；已免运费或没有免运费促销时为 0
        /// </summary>
        public decimal FreeFreightBalance { get; set; }

        /// <summary>
        /// 优惠总额：单品促销、套装、会员折扣和满减之和
        /// </summary>
        public decimal Discount { get; set; }

        /// <summary>
        /// 赠送积分总数
        /// </summary>
        public decimal GivenPoint { get; set; }

        /// <summary>
        /// 满减金额（含在 Discount 内）
        /// </summary>
        public decimal ReachDiscount { get; set; }

        /// <summary>
        /// 会员折扣金额（含在 Discount 内）
        /// </summary>
        public decimal VIPDiscount { get; set; }

        /// <summary>
        /// 优惠后的商品总额（单品、套装和已选赠品）
        /// </summary>
        public decimal DiscountedProductTotal { get; set; }

        /// <summary>
        /// 商品总件数（单品、套装内商品和已选赠品）
        /// </summary>
        public decimal ProductCount { get; set; }
    }
}
