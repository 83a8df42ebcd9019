namespace Selnotec.www.DatasInfo.TableAndRule.Products
{
    /// <summary>
    /// 商品上传文件的类型（即上传目录的类型：1 图片，2 视频）
    /// </summary>
    public class VideoType
    {
        /// <summary>
        /// 商品的其他视频，放在视频上传目录
        /// </summary>
        public static int _Other
        {
            get { return 2; }
        }
    }
}
