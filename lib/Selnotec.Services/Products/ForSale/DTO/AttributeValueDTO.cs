namespace Selnotec.Services.Products.ForSale.DTO
{
    /// <summary>
    /// 属性的一个取值
    /// </summary>
    public class AttributeValueDTO
    {
        /// <summary>取值编号 w_CateProValue.CPVID</summary>
        public int Id { get; set; }
        /// <summary>取值名</summary>
        public string Name { get; set; }
    }
}
