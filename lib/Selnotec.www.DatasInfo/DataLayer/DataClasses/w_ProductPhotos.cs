/*
 * Builds one product photo record from a select row. It has only the DataRow constructor, so every
 * instance comes from query data. Each column is read with DbValue.Get, which leaves null for
 * absent text and 0 or false for absent numbers and flags.
 */
using System.Data;

namespace Selnotec.www.DatasInfo.DataLayer.DataClasses
{
    /// <summary>
    /// 表 w_ProductPhotos 的一行：商品图片
    /// </summary>
    public class w_ProductPhotos
    {
        /// <summary>
        /// 由 w_ProductPhotos 表（select *）的一行构造；行中没有的列取默认值
        /// </summary>
        public w_ProductPhotos(DataRow row)
        {
            PhotoID = DbValue.Get<int>(row, "PhotoID");
            ProductCode = DbValue.Get<string>(row, "ProductCode");
            PhotoPath = DbValue.Get<string>(row, "PhotoPath");
            // A missing or NULL PhotoType reads as 0, the main-picture type.
            PhotoType = DbValue.Get<int>(row, "PhotoType");
            IsMain = DbValue.Get<bool>(row, "IsMain");
            PhotoSort = DbValue.Get<int>(row, "PhotoSort");
            PhotoNote = DbValue.Get<string>(row, "PhotoNote");
        }

        /// <summary>图片编号</summary>
        public int PhotoID { get; set; }
        /// <summary>商品编号</summary>
        public string ProductCode { get; set; }
        /// <summary>文件名</summary>
        public string PhotoPath { get; set; }
        /// <summary>类型：0 主图，1 列表图，2 更多图</summary>
        public int PhotoType { get; set; }
        /// <summary>是否该类型的主图</summary>
        public bool IsMain { get; set; }
        /// <summary>排序号</summary>
        public int PhotoSort { get; set; }
        /// <summary>图片注释</summary>
        public string PhotoNote { get; set; }
    }
}
