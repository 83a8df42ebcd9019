using System.Collections.Generic;
using Selnotec.Services.Products.ForSale.DTO;

namespace Selnotec.Services.LuceneSearch
{
    /// <summary>
    /// 搜索结果
    /// </summary>
    public class SearchResultDTO
    {
        /// <summary>本页的商品与款式；没有结果时为 null</summary>
        public List<StyleAndProductDTO> ProductStyle { get; set; }
        /// <summary>筛选项（facet）</summary>
        public List<FilterDTO> FilterResult { get; set; }
        /// <summary>总数与高亮</summary>
        public SolrResultDTO SolrResult { get; set; }
    }
}
