using System;
using System.Collections.Generic;

namespace Selnotec.Services.Products.ForSale.DTO
{
    /// <summary>
    /// 在售商品（款式的一个颜色）
    /// </summary>
    public class ProductDTO
    {
        /// <summary>款式编号</summary>
        public int StyleId { get; set; }
        /// <summary>商品编号</summary>
        public string ProductId { get; set; }
        /// <summary>商品名称</summary>
        public string ProductName { get; set; }
        /// <summary>市场价</summary>
        public decimal MarketPrice { get; set; }
        /// <summary>销售价</summary>
        public decimal SellPrice { get; set; }
        /// <summary>特价，0 为没有</summary>
        public decimal SpecialPrice { get; set; }
        /// <summary>促销类型</summary>
        public int SalesFlag { get; set; }
        /// <summary>是否断码</summary>
        public bool IsDuanMa { get; set; }
        /// <summary>上架时间</summary>
        public DateTime AddTime { get; set; }
        /// <summary>图片</summary>
        public List<ProductImageDTO> Images { get; set; }
        /// <summary>尺码</summary>
        public List<ProductSizeDTO> Sizes { get; set; }
        /// <summary>推荐语</summary>
        public string Commend { get; set; }
        /// <summary>是否特价</summary>
        public bool IsSpecial { get; set; }
        /// <summary>品牌</summary>
        public string Brand { get; set; }
        /// <summary>赠送积分</summary>
        public int Point { get; set; }
        /// <summary>积分兑换价，0 为不能兑换</summary>
        public int PointPrice { get; set; }
        /// <summary>商品类型</summary>
        public int ProductType { get; set; }
        /// <summary>同类商品的链接</summary>
        public string SameCateLink { get; set; }
        /// <summary>是否显示会员价</summary>
        public bool IsDisplayVIP { get; set; }
        /// <summary>是否已下架</summary>
        public bool IsOff { get; set; }
    }
}
