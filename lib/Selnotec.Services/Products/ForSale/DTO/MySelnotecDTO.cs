using System;

namespace Selnotec.Services.Products.ForSale.DTO
{
    /// <summary>
    /// 买家秀：用户为款式上传的一张照片
    /// </summary>
    public class MySelnotecDTO
    {
        /// <summary>编号 w_UserUpFile.ID</summary>
        public int Id { get; set; }
        /// <summary>上传的用户</summary>
        public int UserId { get; set; }
        /// <summary>用户名（已隐去部分）</summary>
        public string UserName { get; set; }
        /// <summary>标题</summary>
        public string Title { get; set; }
        /// <summary>照片的地址</summary>
        public string ImageUrl { get; set; }
        /// <summary>上传时间</summary>
        public DateTime AddTime { get; set; }
    }
}
