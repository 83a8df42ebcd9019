namespace Selnotec.Services.LuceneSearch
{
    /// <summary>
    /// 一个商品的高亮名称
    /// </summary>
    public class HighLightDTO
    {
        /// <summary>商品编号</summary>
        public string ProductCode { get; set; }
        /// <summary>名称，关键字以 &lt;em&gt; 标出</summary>
        public string ProductName { get; set; }
    }
}
