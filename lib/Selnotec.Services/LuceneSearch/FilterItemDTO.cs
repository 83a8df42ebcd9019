namespace Selnotec.Services.LuceneSearch
{
    /// <summary>
    /// 筛选项的一个取值
    /// </summary>
    public class FilterItemDTO
    {
        /// <summary>
        /// 取值
        /// </summary>
        /// <param name="name">显示名</param>
        /// <param name="value">值，即 FilterQuery 的值</param>
        /// <param name="count">符合条件的商品数</param>
        public FilterItemDTO(string name, string value, int count)
        {
            FilterItemName = name;
            FilterItemValue = value;
            Count = count;
        }

        /// <summary>显示名</summary>
        public string FilterItemName { get; private set; }
        /// <summary>值，即 FilterQuery 的值</summary>
        public string FilterItemValue { get; private set; }
        /// <summary>符合条件的商品数</summary>
        public int Count { get; private set; }
    }
}
