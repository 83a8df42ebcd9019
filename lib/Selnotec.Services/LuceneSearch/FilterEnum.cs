namespace Selnotec.Services.LuceneSearch
{
    /// <summary>
    /// 筛选项的显示方式
    /// </summary>
    public enum FilterEnum
    {
        /// <summary>文字</summary>
        Default,
        /// <summary>图片（如颜色）</summary>
        Picture,
        /// <summary>下拉</summary>
        DropDown
    }
}
