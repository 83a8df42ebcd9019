using System;

namespace Selnotec.www.DatasInfo.DataLayer.DataClasses
{
    /// <summary>
    /// 表 N_Question 的一行：对款式的提问
    /// </summary>
    public class N_Question
    {
        /// <summary>问题编号（插入后写回）</summary>
        public int QID { get; set; }
        /// <summary>标题</summary>
        public string Title { get; set; }
        /// <summary>内容</summary>
        public string Content { get; set; }
        /// <summary>提问的用户</summary>
        public int UserID { get; set; }
        /// <summary>是否显示</summary>
        public bool IsShow { get; set; }
        /// <summary>提问时间，未设置时为当前时间</summary>
        public DateTime AddTime { get; set; }
    }
}
