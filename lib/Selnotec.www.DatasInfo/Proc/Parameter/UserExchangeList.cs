namespace Selnotec.www.DatasInfo.Proc.Parameter
{
    /// <summary>
    /// 会员积分兑换记录的分页参数（存储过程 w_User_Exchage_List）
    /// </summary>
    public class UserExchangeList
    {
        /// <summary>
        /// 第几页，从 1 起
        /// </summary>
        public object IndexPage { get; set; }
        /// <summary>
        /// 每页条数
        /// </summary>
        public object PageSize { get; set; }
        /// <summary>
        /// 查询后为记录总数
        /// </summary>
        public int RecordCount { get; set; }
        /// <summary>
        /// 会员编号
        /// </summary>
        public object UserID { get; set; }
    }
}
