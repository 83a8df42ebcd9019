/*
 * Queries the Clothes table: free-form selection by a where clause, and mapping a ClothesCode to
 * its ProductCode.
 */
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 货品（SKU）表 Clothes
    /// </summary>
    public static class Clothes
    {
        /// <summary>
        /// select * from Clothes where ...
        /// </summary>
        public static DataTable Select(string where)
        {
            return new SqlConn().sqlExecute("select * from Clothes where " + where);
        }

        /// <summary>
        /// 由货号查所属商品编号
        /// </summary>
        /// <param name="clothesCode">货号 Clothes.ClothesCode</param>
        /// <returns>商品编号；货号不存在时为空串</returns>
        public static string GetProductCodeByClothesCode(string clothesCode)
        {
            SqlCommand cmd = new SqlCommand("select ProductCode from Clothes where ClothesCode=@ClothesCode");
            // Null becomes an empty string, which matches no row, so the result is an empty
            // string.
            cmd.Parameters.Add("@ClothesCode", SqlDbType.NVarChar, 20).Value = clothesCode ?? "";
            DataTable dt = new SqlConn().sqlExecute(cmd);
            // Only the first row is used if a code matches several; a NULL ProductCode also reads
            // as an empty string.
            return dt.Rows.Count > 0 ? dt.Rows[0]["ProductCode"].ToString() : "";
        }
    }
}
