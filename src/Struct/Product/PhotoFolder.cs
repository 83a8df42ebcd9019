namespace Selnotec.www.Rules.Struct.Product
{
    /// <summary>
    /// 图片目录（自选套装图片所在的目录由 Config.GetSelfSiutPhotoFolder 给出）
    /// </summary>
    public class PhotoFolder
    {
    }
}
