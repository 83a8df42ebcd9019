using System;

namespace Selnotec.www.DatasInfo.DataLayer.DataClasses
{
    /// <summary>
    /// 表 w_AdvertiseList 的一行：一个广告位及其内容
    /// </summary>
    public class w_AdvertiseList
    {
        /// <summary>
        /// 广告位编号（页面按它取广告）
        /// </summary>
        public string adsID { get; set; }
        public string adsName { get; set; }
        /// <summary>
        /// 广告内容（HTML：图片与链接）
        /// </summary>
        public string adsContent { get; set; }
        public DateTime UpdateTime { get; set; }
    }
}
