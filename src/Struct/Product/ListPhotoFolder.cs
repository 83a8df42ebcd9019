/*
 * Sets up a product's photo folders. It defines one 120 by 150 small image saved in Config's list
 * folder, plus the root folder for large images.
 */
using Selnotec.PMethod.IOOper;

namespace Selnotec.www.Rules.Struct.Product
{
    public class ListPhotoFolder
    {
        public SmallImage[] sis;
        public string BigFolder;
        public ListPhotoFolder(string ProductID)
        {
            sis = new SmallImage[1];
            sis[0] = new SmallImage();
            sis[0].Width = 120;
            sis[0].Heigth = 150;
            sis[0].SaveFolder = Config.UpPhotoFolder_List(ProductID);
            BigFolder = Config.UpPhotoFolder_Root(ProductID);
        }
    }
}
