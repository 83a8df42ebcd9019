namespace Selnotec.www.DatasInfo.DataLayer.DataClasses
{
    /// <summary>
    /// 表 w_PublishType 的一行：静态发布类型
    /// </summary>
    public class w_PublishType
    {
        public int PublID { get; set; }
        public string PubName { get; set; }
        /// <summary>
        /// 英文名（发布目录名）
        /// </summary>
        public string PubEnName { get; set; }
    }
}
