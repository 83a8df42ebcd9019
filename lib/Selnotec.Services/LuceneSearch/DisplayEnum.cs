namespace Selnotec.Services.LuceneSearch
{
    /// <summary>
    /// 显示方式
    /// </summary>
    public enum DisplayEnum
    {
        /// <summary>图文</summary>
        PicWord,
        /// <summary>列表</summary>
        List,
        /// <summary>大图</summary>
        Picture
    }
}
