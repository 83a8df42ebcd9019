using System.Collections.Generic;

namespace Selnotec.Services.LuceneSearch
{
    /// <summary>
    /// 搜索的总数与高亮
    /// </summary>
    public class SolrResultDTO
    {
        /// <summary>符合条件的总数（所有页）</summary>
        public int TotalCount { get; set; }
        /// <summary>本页商品的高亮名称</summary>
        public List<HighLightDTO> HighLightList { get; set; }
    }
}
