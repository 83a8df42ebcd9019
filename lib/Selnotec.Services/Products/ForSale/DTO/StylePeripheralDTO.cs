namespace Selnotec.Services.Products.ForSale.DTO
{
    /// <summary>
    /// 款式外围：提问、评论、买家秀
    /// </summary>
    public class StylePeripheralDTO
    {
        /// <summary>提问</summary>
        public IPagedList<StyleQuestionDTO> StyleQuestions { get; set; }
        /// <summary>评论</summary>
        public IPagedList<StyleAssessDTO> StyleAssesses { get; set; }
        /// <summary>买家秀</summary>
        public IPagedList<MySelnotecDTO> MySelnotecList { get; set; }
    }
}
