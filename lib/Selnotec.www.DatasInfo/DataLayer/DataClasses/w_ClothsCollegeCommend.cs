using System;

namespace Selnotec.www.DatasInfo.DataLayer.DataClasses
{
    /// <summary>
    /// 表 w_ClothsCollegeCommend 的一行：搭配学院推荐列表中的一篇文章
    /// </summary>
    public class w_ClothsCollegeCommend
    {
        public int ID { get; set; }
        /// <summary>
        /// 推荐的文章（w_ClothesTopicList.CTLID）
        /// </summary>
        public int CTLID { get; set; }
        public DateTime AddTime { get; set; }
    }
}
