/*
 * Loads one product row by code, with the brand and style names joined in. Three correlated
 * subqueries add the first category link by PACID, the summed ForOrder of its Clothes rows with
 * IsOff 0, and one PhotoType 0 photo. The photo is chosen by IsMain first, then PhotoSort and
 * PhotoID.
 */
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.Proc
{
    /// <summary>
    /// 商品信息（含款式、品牌、分类、可订数）
    /// </summary>
    public static class w_ProductInfo
    {
        /// <summary>
        /// 取得商品信息
        /// </summary>
        /// <param name="productCode">商品编号</param>
        /// <returns>
        /// ProductCode,ProductName,Intro,Unit,VPrice,Price,SPrice,SalesFlag,IsDuanMa,IsClear,IsPoint,IsOff,LatestIsOnTime,
        /// BrandID,Brand,StyleID,StyleName,PCID（所在分类）,ForOrder（在售货品可订数合计）,PhotoPath（主图）
        /// </returns>
        public static DataTable Search(string productCode)
        {
            // The left joins keep the product even without a brand or style. If a product has
            // several N_Style_Product rows, the result holds one row per style. The ForOrder sum
            // is wrapped in isnull, so a product with no on-sale Clothes rows gives 0 rather than
            // NULL.
            SqlCommand cmd = new SqlCommand(
                "select p.ProductCode,p.ProductName,p.Intro,p.Unit,p.VPrice,p.Price,isnull(p.SPrice,0) as SPrice,p.SalesFlag,"
                + "p.IsDuanMa,p.IsClear,p.IsPoint,p.IsOff,p.LatestIsOnTime,p.BrandID,b.Brand,s.StyleID,si.Name as StyleName,"
                + "(select top 1 PCID from w_ProductsAndCategorys where ProductCode=p.ProductCode order by PACID) as PCID,"
                + "(select isnull(sum(ForOrder),0) from Clothes where ProductCode=p.ProductCode and IsOff=0) as ForOrder,"
                + "(select top 1 PhotoPath from w_ProductPhotos where ProductCode=p.ProductCode and PhotoType=0 order by IsMain desc,PhotoSort,PhotoID) as PhotoPath"
                + " from Product p left join Brand b on b.BrandID=p.BrandID"
                + " left join N_Style_Product s on s.ProductCode=p.ProductCode"
                + " left join N_Style_Infomation si on si.StyleID=s.StyleID"
                + " where p.ProductCode=@ProductCode");
            // A null code is sent as an empty string rather than DBNull, in a parameter declared
            // NVarChar(15).
            cmd.Parameters.Add("@ProductCode", SqlDbType.NVarChar, 15).Value = productCode ?? "";
            return new SqlConn().sqlExecute(cmd);
        }
    }
}
