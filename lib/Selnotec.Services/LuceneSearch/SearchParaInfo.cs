using System.Collections.Generic;

namespace Selnotec.Services.LuceneSearch
{
    /// <summary>
    /// 搜索参数
    /// </summary>
    public class SearchParaInfo
    {
        /// <summary>分类编号（PCID），为空时不限分类</summary>
        public string CategoryId { get; set; }
        /// <summary>关键字，为空时不限</summary>
        public string KeyWord { get; set; }
        /// <summary>筛选条件：筛选项编号 → 取值</summary>
        public Dictionary<string, string> FilterQuery { get; set; }
        /// <summary>排序方式</summary>
        public SortValueEnum SortValue { get; set; }
        /// <summary>按颜色（每个商品一项）还是按款式（每个款式一项）列出</summary>
        public BrowseEnum BrowseType { get; set; }
        /// <summary>显示方式</summary>
        public DisplayEnum DisplayType { get; set; }
        /// <summary>是否返回筛选项（facet）</summary>
        public bool FacetOpen { get; set; }
        /// <summary>要高亮的字段，如 productname</summary>
        public List<string> HighlightFieldList { get; set; }
        /// <summary>每页条数</summary>
        public int RowsCount { get; set; }
        /// <summary>页码，从 1 起</summary>
        public int Page { get; set; }
    }
}
