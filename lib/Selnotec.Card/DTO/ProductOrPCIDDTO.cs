/*
 * Carries one cart line into GiftCard's scope checks, which match its code by prefix and its
 * category list exactly, and add up its total.
 */
using System.Collections.Generic;

namespace Selnotec.Card.DTO
{
    /// <summary>
    /// 购物车中一个商品：商品编号、金额小计和它所属的分类编号，用于判断礼品卡能否用于这些商品
    /// </summary>
    public class ProductOrPCIDDTO
    {
        public string ProductCode { get; set; }
        public decimal ProductTotalMoney { get; set; }
        public List<string> PCID { get; set; }
    }
}
