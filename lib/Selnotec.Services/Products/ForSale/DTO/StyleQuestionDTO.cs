using System;
using System.Collections.Generic;

namespace Selnotec.Services.Products.ForSale.DTO
{
    /// <summary>
    /// 款式的一条提问
    /// </summary>
    public class StyleQuestionDTO
    {
        /// <summary>问题编号 N_Question.QID</summary>
        public int Id { get; set; }
        /// <summary>标题</summary>
        public string Title { get; set; }
        /// <summary>内容</summary>
        public string Content { get; set; }
        /// <summary>提问的用户</summary>
        public int UserId { get; set; }
        /// <summary>回复数</summary>
        public int ReplyCount { get; set; }
        /// <summary>用户名（已隐去部分）</summary>
        public string UserName { get; set; }
        /// <summary>回复</summary>
        public List<QuestionReplyDTO> QuestionReplys { get; set; }
        /// <summary>提问时间</summary>
        public DateTime AddTime { get; set; }
    }
}
