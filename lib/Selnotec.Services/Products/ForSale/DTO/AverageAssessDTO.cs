using System.Collections.Generic;

namespace Selnotec.Services.Products.ForSale.DTO
{
    /// <summary>
    /// 款式的评分统计
    /// </summary>
    public class AverageAssessDTO
    {
        /// <summary>综合平均分</summary>
        public double Colligation { get; set; }
        /// <summary>外观平均分</summary>
        public double Appearance { get; set; }
        /// <summary>舒适平均分</summary>
        public double Comfort { get; set; }
        /// <summary>评论数</summary>
        public int AssessCount { get; set; }
        /// <summary>外观各分值的人数</summary>
        public List<int> AppearanceDetail { get; set; }
        /// <summary>外观各分值的文字</summary>
        public string AppearanceDetailString { get; set; }
        /// <summary>人数最多的分值所占的百分比</summary>
        public int BigPersent { get; set; }
    }
}
