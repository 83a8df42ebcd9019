/*
 * Passes reduced-price product queries straight to the data-layer ProductSaleOut class, adding no
 * logic of its own.
 */
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Selnotec.www.DatasInfo.DataLayer.DataClasses;
using Selnotec.www.DatasInfo.Proc;

namespace Selnotec.www.Rules.Product
{
    /// <summary>
    /// 降价处理商品
    /// </summary>
    public class ProductSaleOut
    {
        /// <summary>
        /// Full type names are needed because this class, its parameter type and the data-layer
        /// class all share the name ProductSaleOut.
        /// </summary>
        public static DataSet GetProductSaleOut(Selnotec.www.DatasInfo.DataLayer.DataClasses.ProductSaleOut pso)
        {
            return Selnotec.www.DatasInfo.Proc.ProductSaleOut.GetProductSaleOut(pso);
        }
        public static DataTable GetLookAll(Selnotec.www.DatasInfo.DataLayer.DataClasses.ProductSaleOut pso)
        {
            
            return Selnotec.www.DatasInfo.Proc.ProductSaleOut.GetLookAll(pso);
        }
    }
}
