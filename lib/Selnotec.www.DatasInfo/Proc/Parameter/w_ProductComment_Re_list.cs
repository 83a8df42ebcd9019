namespace Selnotec.www.DatasInfo.Proc.Parameter
{
    /// <summary>
    /// 一个问题的回复的分页查询参数
    /// </summary>
    public class w_ProductComment_Re_list
    {
        /// <summary>问题编号 N_Question.QID</summary>
        public string QID { get; set; }
        /// <summary>页码，从 1 起</summary>
        public int PageIndex { get; set; }
        /// <summary>页容量</summary>
        public int PageSize { get; set; }
        /// <summary>回复总数（查询后写回）</summary>
        public int RecordCount { get; set; }
    }
}
