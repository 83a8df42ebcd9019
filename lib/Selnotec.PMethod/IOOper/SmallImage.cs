/*
 * Plain holder of a thumbnail's width, height and target folder, with no behaviour.
 */
namespace Selnotec.PMethod.IOOper
{
    /// <summary>
    /// 缩略图的尺寸与存放目录
    /// </summary>
    public class SmallImage
    {
        public int Width { get; set; }
        public int Heigth { get; set; }
        public string SaveFolder { get; set; }
    }
}
