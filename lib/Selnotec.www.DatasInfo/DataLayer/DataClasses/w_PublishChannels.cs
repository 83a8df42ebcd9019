/*
 * Plain carrier for a publishing channel. The DBOper.w_PublishChannels insert writes every field
 * except ChannelID, and stores an AddTime or LastUpdateTime left at DateTime.MinValue as NULL.
 */
using System;

namespace Selnotec.www.DatasInfo.DataLayer.DataClasses
{
    /// <summary>
    /// 表 w_PublishChannels 的一行：发布栏目（一个静态页面及其模板）
    /// </summary>
    public class w_PublishChannels
    {
        public int ChannelID { get; set; }
        /// <summary>
        /// 发布类型（w_PublishType.PublID）
        /// </summary>
        public int PublID { get; set; }
        public string ChannelName { get; set; }
        public string ChannelPath { get; set; }
        public string ChannelTemplatePath { get; set; }
        /// <summary>
        /// 1 使用中
        /// </summary>
        public int IsUsing { get; set; }
        public DateTime AddTime { get; set; }
        public DateTime LastUpdateTime { get; set; }
    }
}
