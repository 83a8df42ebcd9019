/*
 * Describes the three image sizes and target folders used when saving a product photo. Index 0 is
 * 68x68, index 1 is 257x351 and index 2 is 800x800, and each is paired with the folder Config
 * returns for that size and product. BigFolder holds the product's root photo folder.
 */
using Selnotec.PMethod.IOOper;
namespace Selnotec.www.Rules.Struct.Product
{
    public class PhotoFolders
    {
        /// <summary>
        /// 小图数组  SmallImg为：商品展示的小图片，MiddleImg为：商品大图片中间显示图片，BigImg为：导出商品大图片的地址
        /// </summary>
        public SmallImage[] sis;
        /// <summary>
        /// 导出商品大图片的地址
        /// </summary>
        public string BigFolder;

        /// <summary>
        /// 获取小图文件夹
        /// </summary>
        /// <param name="ProductID"></param>
        /// <returns></returns>
        public PhotoFolders(string ProductID)
        {
            // The array always gets exactly three entries, and each is filled before the
            // constructor returns.
            sis = new SmallImage[3];

            //商品展示的小图片
            sis[0] = new SmallImage();
            sis[0].Width = 68;
            sis[0].Heigth = 68;
            sis[0].SaveFolder=Config.UpPhotoFolder_Small(ProductID);

            //商品大图片中间显示图片
            sis[1] = new SmallImage();
            sis[1].Width = 257;
            sis[1].Heigth = 351;
            sis[1].SaveFolder = Config.UpPhotoFolder_Middle(ProductID);

            //导出商品大图片的地址
            sis[2] = new SmallImage();
            sis[2].Width = 800;
            sis[2].Heigth = 800;
            sis[2].SaveFolder = Config.UpPhotoFolder_Big(ProductID);

            //BigFolder
            BigFolder = Config.UpPhotoFolder_Root(ProductID);
        }
    }
}
