namespace Selnotec.www.DatasInfo.Proc.Parameter
{
    /// <summary>
    /// 评论、提问的分页查询参数
    /// </summary>
    public class ProductComments_List
    {
        /// <summary>商品编号（未给款式时按商品查询）</summary>
        public string ProductID { get; set; }
        /// <summary>款式编号，给出时按款式查询</summary>
        public string StyleID { get; set; }
        /// <summary>页码，从 1 起</summary>
        public int PageIndex { get; set; }
        /// <summary>页容量</summary>
        public int PageSize { get; set; }
        /// <summary>符合条件的总记录数（查询后写回）</summary>
        public int RecordCount { get; set; }
    }
}
