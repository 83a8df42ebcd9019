using System;

namespace Selnotec.Services.Products.ForSale.DTO
{
    /// <summary>
    /// 款式的一条评论（评分 1～5；穿着感受没有填写时为 -1）
    /// </summary>
    public class StyleAssessDTO
    {
        /// <summary>标题</summary>
        public string Title { get; set; }
        /// <summary>内容</summary>
        public string Content { get; set; }
        /// <summary>用户名（已隐去部分）</summary>
        public string UserName { get; set; }
        /// <summary>综合评分</summary>
        public int Colligation { get; set; }
        /// <summary>外观评分</summary>
        public int Appearance { get; set; }
        /// <summary>舒适评分</summary>
        public int Comfort { get; set; }
        /// <summary>所买商品的名称</summary>
        public string ProductName { get; set; }
        /// <summary>所买尺码</summary>
        public string Size { get; set; }
        /// <summary>是否精华评论</summary>
        public bool IsHot { get; set; }
        /// <summary>尺码是否合适</summary>
        public int Match { get; set; }
        /// <summary>厚薄</summary>
        public int Thickness { get; set; }
        /// <summary>轻重</summary>
        public int Weight { get; set; }
        /// <summary>柔软</summary>
        public int Soft { get; set; }
        /// <summary>透气</summary>
        public int Breathable { get; set; }
        /// <summary>评论时间</summary>
        public DateTime AddTime { get; set; }
    }
}
