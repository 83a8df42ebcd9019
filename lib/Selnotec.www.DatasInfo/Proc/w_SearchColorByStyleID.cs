/*
 * Lists the on-sale products of a set of styles, with one color and one photo each.
 * w_Product.AddIntParameters turns the comma-separated style IDs into parameters on cmd, and the
 * returned name list is spliced into the IN clause. The photo type goes in separately as
 * @DataType.
 */
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.Proc
{
    /// <summary>
    /// 按款式查各颜色（商品）及其图片
    /// </summary>
    public static class w_SearchColorByStyleID
    {
        /// <summary>
        /// 款式下的在售商品（每个颜色一个商品）及其图片
        /// </summary>
        /// <param name="styleIDs">逗号分隔的款式 ID</param>
        /// <param name="dataType">图片类型 w_ProductPhotos.PhotoType：0 主图，1 列表图，2 更多图</param>
        /// <returns>StyleID,ProductCode,ProductName,SortVal,VPrice,Price,SPrice,SalesFlag,IsDuanMa,Color,PhotoPath；按款式、SortVal 大到小</returns>
        public static DataTable Search(string styleIDs, int dataType)
        {
            SqlCommand cmd = new SqlCommand();
            // When names is null the clause becomes "in (null)". No row compares equal to NULL, so
            // the query returns an empty table rather than failing on an empty IN list.
            string names = w_Product.AddIntParameters(cmd, styleIDs, "@st");
            // Color comes from the Clothes row with the smallest ClothesCode. Ordering by StyleID,
            // then SortVal descending, then ProductCode fixes the order of ties.
            cmd.CommandText = "select s.StyleID,p.ProductCode,p.ProductName,s.SortVal,p.VPrice,p.Price,isnull(p.SPrice,0) as SPrice,p.SalesFlag,p.IsDuanMa,"
                + "(select top 1 Color from Clothes where ProductCode=p.ProductCode order by ClothesCode) as Color,"
                + "(select top 1 PhotoPath from w_ProductPhotos where ProductCode=p.ProductCode and PhotoType=@DataType order by IsMain desc,PhotoSort,PhotoID) as PhotoPath"
                + " from N_Style_Product s inner join Product p on p.ProductCode=s.ProductCode"
                + " where p.IsOff=0 and s.StyleID in (" + (names ?? "null") + ")"
                + " order by s.StyleID,s.SortVal desc,p.ProductCode";
            cmd.Parameters.Add("@DataType", SqlDbType.Int).Value = dataType;
            return new SqlConn().sqlExecute(cmd);
        }
    }
}
