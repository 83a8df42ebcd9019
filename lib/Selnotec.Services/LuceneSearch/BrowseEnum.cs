namespace Selnotec.Services.LuceneSearch
{
    /// <summary>
    /// 浏览方式
    /// </summary>
    public enum BrowseEnum
    {
        /// <summary>按颜色：每个商品一项</summary>
        Color,
        /// <summary>按款式：每个款式一项</summary>
        Style
    }
}
