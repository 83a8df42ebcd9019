using System;

namespace Selnotec.www.DatasInfo.DataLayer.DataClasses
{
    /// <summary>
    /// 表 w_PublishChannelArea 的一行：栏目页面上的可编辑区域
    /// </summary>
    public class w_PublishChannelArea
    {
        public int AreaID { get; set; }
        /// <summary>
        /// 所属栏目（w_PublishChannels.ChannelID）
        /// </summary>
        public int ChannelID { get; set; }
        public string AreaName { get; set; }
        /// <summary>
        /// 模板中被替换的关键字
        /// </summary>
        public string ReplaceContent { get; set; }
        /// <summary>
        /// 编辑中的代码，发布时复制到 NormalCode
        /// </summary>
        public string EditingCode { get; set; }
        /// <summary>
        /// 已发布的代码
        /// </summary>
        public string NormalCode { get; set; }
        public DateTime AddTime { get; set; }
        public DateTime EditTime { get; set; }
        /// <summary>
        /// 最后发布时间
        /// </summary>
        public DateTime LastUpTime { get; set; }
    }
}
