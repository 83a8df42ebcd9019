namespace Selnotec.Services.LuceneSearch
{
    /// <summary>
    /// 全文商品搜索服务
    /// </summary>
    public interface ILuceneSearchService
    {
        /// <summary>
        /// 按关键字、分类、筛选条件搜索商品，排序、分页后返回商品与款式、筛选项（facet）和高亮；出错时为 null
        /// </summary>
        SearchResultDTO SearchResult(SearchParaInfo RequestInfo);
    }
}
