namespace Selnotec.Services.Products.ForSale.DTO
{
    /// <summary>
    /// 对提问的一条回复
    /// </summary>
    public class QuestionReplyDTO
    {
        /// <summary>回复内容</summary>
        public string Content { get; set; }
    }
}
