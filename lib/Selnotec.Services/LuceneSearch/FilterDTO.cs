using System.Collections.Generic;

namespace Selnotec.Services.LuceneSearch
{
    /// <summary>
    /// 一个筛选项（facet）及其取值
    /// </summary>
    public class FilterDTO
    {
        /// <summary>分类编号</summary>
        public string CategoryId { get; set; }
        /// <summary>筛选项编号，即 FilterQuery 的键</summary>
        public string FilterId { get; set; }
        /// <summary>筛选项名称</summary>
        public string FilterName { get; set; }
        /// <summary>显示方式</summary>
        public FilterEnum FliterType { get; set; }
        /// <summary>取值；没有时为 null</summary>
        public List<FilterItemDTO> FilterItemInfoList { get; set; }
    }
}
