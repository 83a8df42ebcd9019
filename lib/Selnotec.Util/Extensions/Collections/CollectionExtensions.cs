using System.Collections.Generic;

namespace Selnotec.Util.Extensions.Collections
{
    /// <summary>
    /// 集合的扩展方法
    /// </summary>
    public static class CollectionExtensions
    {
        /// <summary>
        /// 把序列复制成一个新的 List；source 为 null 时得到空 List
        /// </summary>
        public static List<T> ToList<T>(this IEnumerable<T> source)
        {
            return source == null ? new List<T>() : new List<T>(source);
        }
    }
}
