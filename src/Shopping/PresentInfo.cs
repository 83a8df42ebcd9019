/*
 * Plain field holders for shopping promotion data: ShoppingPresentInfo describes one product's
 * entry in a promotion, and PresentInfo holds product codes, category ids, total price and
 * promotion participants, all as public fields with no logic.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Selnotec.www.Rules.Shopping
{
    public class ShoppingPresentInfo
    {
        public string ProductCode;
        public string PresentPromoteeID;
        public string Categories;
        public string ClothesCode;
        /// <summary>
        /// 1：允许销售，0：缺货,2不可销售,3:自动选中
        /// </summary>
        public string SaleFlagString = "";

        /// <summary>
        /// Starts at -1 rather than 0, so an object whose Index was never set is distinguishable
        /// from one set to position zero.
        /// </summary>
        public int Index = -1;
        public string PresentId = "";
        /// <summary>
        /// 货品原价
        /// </summary>
        public decimal OriginalPrice = 0;

        /// <summary>
        /// State defaults to empty, while ProductCode, PresentPromoteeID, Categories and
        /// ClothesCode start null.
        /// </summary>
        public string State = "";
       
    }
    /// <summary>
    /// 促销业务逻辑
    /// </summary>
    public class PresentInfo
    {
        /// <summary>
        /// Held as one string rather than a collection, and empty rather than null by default.
        /// </summary>
        public string ProductCodes = "";
        public string CateIds = "";
        /// <summary>
        /// 总金额
        /// </summary>
        public string Price = "0";
        /// <summary>
        /// 促销参与人1
        /// </summary>
        public string PromoteeId = "";
        /// <summary>
        /// 促销参与人2
        /// </summary>
        public string PromoteeName = "";

        System.Data.DataTable clothesTable = null;
    }
}
