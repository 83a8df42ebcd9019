namespace Selnotec.www.DatasInfo.Proc.Parameter
{
    /// <summary>
    /// 分页列表参数（模特报名管理列表 w_ModelManageList）
    /// </summary>
    public class w_UserUpFile_List
    {
        /// <summary>
        /// 页码，从 1 起
        /// </summary>
        public object IndexPage { get; set; }

        /// <summary>
        /// 每页条数
        /// </summary>
        public object PageSize { get; set; }

        /// <summary>
        /// 查询后为符合条件的总记录数
        /// </summary>
        public int RecordCount { get; set; }

        /// <summary>
        /// 查询条件（不含 where），空为全部
        /// </summary>
        public object SqlWhere { get; set; }
    }
}
