/*
 * Wraps one page of items as a list, substituting an empty list when items is null, and keeps the
 * all-pages record count and the page index as given.
 */
using System.Collections.Generic;

namespace Selnotec.Services
{
    /// <summary>
    /// 分页列表：当前页的数据及全部记录数
    /// </summary>
    public class PagedList<T> : List<T>, IPagedList<T>
    {
        /// <summary>
        /// 由当前页的数据构造
        /// </summary>
        /// <param name="items">当前页的数据</param>
        /// <param name="totalCount">全部记录数（所有页）</param>
        /// <param name="pageIndex">页码</param>
        public PagedList(List<T> items, int totalCount, int pageIndex)
            : base(items ?? new List<T>())
        {
            // Neither value is checked against the item count, so callers must pass consistent
            // numbers.
            TotalCount = totalCount;
            PageIndex = pageIndex;
        }

        /// <summary>全部记录数（所有页）</summary>
        public int TotalCount { get; private set; }
        /// <summary>页码</summary>
        public int PageIndex { get; private set; }
    }
}
