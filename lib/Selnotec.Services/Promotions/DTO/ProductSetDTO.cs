using System.Collections.Generic;

namespace Selnotec.Services.Promotions.DTO
{
    /// <summary>
    /// 一组商品：列出的商品编号，加上列出的类别里的商品
    /// </summary>
    public class ProductSetDTO
    {
        /// <summary>
        /// 商品编号
        /// </summary>
        public IList<string> ProductIds { get; set; } = new List<string>();

        /// <summary>
        /// 类别编号
        /// </summary>
        public IList<string> CategoryIds { get; set; } = new List<string>();
    }
}
