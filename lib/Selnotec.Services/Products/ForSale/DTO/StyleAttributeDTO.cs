using System.Collections.Generic;

namespace Selnotec.Services.Products.ForSale.DTO
{
    /// <summary>
    /// 款式的一个属性及其取值
    /// </summary>
    public class StyleAttributeDTO
    {
        /// <summary>属性编号 w_CategoryProperty.CPID</summary>
        public int Id { get; set; }
        /// <summary>属性名</summary>
        public string Name { get; set; }
        /// <summary>取值</summary>
        public List<AttributeValueDTO> AttributeValues { get; set; }
    }
}
