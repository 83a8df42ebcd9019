namespace Selnotec.www.DatasInfo.DataLayer.DataClasses
{
    /// <summary>
    /// 商品通知（到货提醒、卖光、补货）的查询条件
    /// </summary>
    public class ProductSaleOut
    {
        /// <summary>一级分类 PCID，空为不限</summary>
        public string FirstCategory { get; set; }
        /// <summary>二级分类 PCID，空为不限；给出时优先于一级分类</summary>
        public string SecondCategory { get; set; }
        /// <summary>通知方式 ProductSaleOut.NoticeType：0 到货提醒，1 卖光通知，2 补货通知</summary>
        public int NoticeWay { get; set; }
        /// <summary>1：只要 VT 商品</summary>
        public int IsVt { get; set; }
        /// <summary>页码，从 1 起</summary>
        public int PageIndex { get; set; }
        /// <summary>页容量</summary>
        public int PageSize { get; set; }
        /// <summary>符合条件的通知总数（查询后写回）</summary>
        public int RecordCount { get; set; }
    }
}
