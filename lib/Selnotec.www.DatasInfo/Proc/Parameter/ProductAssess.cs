namespace Selnotec.www.DatasInfo.Proc.Parameter
{
    /// <summary>
    /// 款式评论的分页参数
    /// </summary>
    public class ProductAssess
    {
        /// <summary>页码，从 1 起</summary>
        public int PageIndex { get; set; }
        /// <summary>页容量</summary>
        public int PageSize { get; set; }
        /// <summary>评论总数（查询后写回）</summary>
        public int RecordCount { get; set; }
    }
}
