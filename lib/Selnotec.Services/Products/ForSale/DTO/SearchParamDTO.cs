using System.Collections.Generic;

namespace Selnotec.Services.Products.ForSale.DTO
{
    /// <summary>
    /// 商品列表的查询条件
    /// </summary>
    public class SearchParamDTO
    {
        /// <summary>分类 PCID</summary>
        public int CategoryId { get; set; }
        /// <summary>页码，从 1 起</summary>
        public int PageIndex { get; set; }
        /// <summary>页容量</summary>
        public int PageSize { get; set; }
        /// <summary>符合条件的商品总数（查询后写回）</summary>
        public int RecordCount { get; set; }
        /// <summary>排序：0 新品，1 价格升，2 价格降，3 销量</summary>
        public int SortType { get; set; }
        /// <summary>关键字</summary>
        public string KeyWord { get; set; }
        /// <summary>属性值 CPVID</summary>
        public List<string> Attributes { get; set; }
        /// <summary>最低价，0 不限</summary>
        public double MinPrice { get; set; }
        /// <summary>最高价，0 不限</summary>
        public double MaxPrice { get; set; }
        /// <summary>1：只要断码</summary>
        public int DuanMa { get; set; }
        /// <summary>1：只要甩卖尾货</summary>
        public int Clear { get; set; }
        /// <summary>1：只要积分商品</summary>
        public int Point { get; set; }
        /// <summary>列表方式：0 带属性</summary>
        public int ListType { get; set; }
    }
}
