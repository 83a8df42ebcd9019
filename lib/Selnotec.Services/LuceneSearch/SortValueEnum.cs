namespace Selnotec.Services.LuceneSearch
{
    /// <summary>
    /// 搜索结果的排序方式
    /// </summary>
    public enum SortValueEnum
    {
        /// <summary>新品在前</summary>
        TimeDesc,
        /// <summary>销量高的在前</summary>
        HotDesc,
        /// <summary>价格高的在前</summary>
        PriceDesc,
        /// <summary>销量低的在前</summary>
        HotAsc,
        /// <summary>评分高的在前</summary>
        ComentDesc
    }
}
