using System;

namespace Selnotec.www.DatasInfo.DataLayer.DataClasses
{
    /// <summary>
    /// 表 w_CateProValue 的一行：类目属性的一个值
    /// </summary>
    public class w_CateProValue
    {
        /// <summary>属性值编号</summary>
        public int CPVID { get; set; }
        /// <summary>属性 w_CategoryProperty.CPID</summary>
        public int CPID { get; set; }
        /// <summary>值的名称</summary>
        public string CPVname { get; set; }
        /// <summary>添加时间</summary>
        public DateTime CPVDate { get; set; }
    }
}
