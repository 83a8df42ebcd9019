using System.Collections.Generic;

namespace Selnotec.Services
{
    /// <summary>
    /// 分页列表：当前页的数据及全部记录数
    /// </summary>
    public interface IPagedList<T> : IList<T>
    {
        /// <summary>全部记录数（所有页）</summary>
        int TotalCount { get; }
        /// <summary>页码</summary>
        int PageIndex { get; }
    }
}
