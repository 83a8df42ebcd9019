using System.Collections.Generic;

namespace Selnotec.Services.Products.ForSale.DTO
{
    /// <summary>
    /// 款式
    /// </summary>
    public class StyleDTO
    {
        /// <summary>款式编号</summary>
        public int Id { get; set; }
        /// <summary>款式名称</summary>
        public string Name { get; set; }
        /// <summary>属性及取值</summary>
        public List<StyleAttributeDTO> StyleAttributes { get; set; }
        /// <summary>各颜色</summary>
        public List<StyleColorDTO> StyleColors { get; set; }
        /// <summary>评分统计</summary>
        public AverageAssessDTO AssessStatistics { get; set; }
        /// <summary>页面上显示的属性</summary>
        public List<StyleAttributeDTO> AttributeDisplayList { get; set; }
        /// <summary>描述</summary>
        public string Description { get; set; }
        /// <summary>详情 HTML</summary>
        public string HtmlInfo { get; set; }
        /// <summary>图片方向：0 竖，1 横</summary>
        public int ImageDirection { get; set; }
        /// <summary>所属的主分类 PCID</summary>
        public List<int> MainCategorys { get; set; }
        /// <summary>推荐的搭配</summary>
        public List<StyleAndProductDTO> Recommended { get; set; }
        /// <summary>相关款式</summary>
        public List<StyleAndProductDTO> Related { get; set; }
        /// <summary>尺码说明</summary>
        public string SizeDescription { get; set; }
        /// <summary>尺码说明的链接</summary>
        public string SizeDescriptionUrl { get; set; }
        /// <summary>适穿温度</summary>
        public string Temperature { get; set; }
        /// <summary>厚薄</summary>
        public string Thickness { get; set; }
        /// <summary>洗涤说明</summary>
        public List<string> Washings { get; set; }
    }
}
