/*
 * Holds one gift row of a rule as strings, built from an SP_Rules_Largess DataRow with NULL
 * columns turned into empty strings. getSelect_Largess builds these rows. The checks compare gifts
 * by ProductID and GroupInt and copy Price onto the gift products they create.
 */
using System;
using System.Data;
using System.Globalization;

namespace Selnotec.SalePromotion.StaticClass
{
    /// <summary>
    /// 规则的一个赠品（SP_Rules_Largess 的一行）
    /// </summary>
    public class Product_Largess_Row
    {
        private string productID = "";
        private string price = "";
        private string groupInt = "";

        /// <summary>
        /// 空的赠品行
        /// </summary>
        public Product_Largess_Row()
        {
        }

        /// <summary>
        /// 由 SP_Rules_Largess 的一行生成
        /// </summary>
        public Product_Largess_Row(DataRow row)
        {
            // Trimmed so that matches against chosen gift IDs do not depend on padding in the
            // column.
            productID = row["ProductID"] == DBNull.Value ? "" : row["ProductID"].ToString().Trim();
            // Stored with exactly two decimals, so 12.5 becomes "12.50" and 0 becomes "0.00". The
            // invariant culture keeps the dot as the separator.
            price = row["Price"] == DBNull.Value ? "" : Convert.ToDecimal(row["Price"], CultureInfo.InvariantCulture).ToString("0.00", CultureInfo.InvariantCulture);
            // A NULL group becomes an empty string, and all such rows then count as one group.
            groupInt = row["GroupInt"] == DBNull.Value ? "" : row["GroupInt"].ToString().Trim();
        }

        /// <summary>
        /// 赠品货号（Clothes.ClothesCode）
        /// </summary>
        public string ProductID
        {
            get { return productID; }
            set { productID = value; }
        }

        /// <summary>
        /// 赠品价，两位小数
        /// </summary>
        public string Price
        {
            get { return price; }
            set { price = value; }
        }

        /// <summary>
        /// 赠品组：一个规则的赠品只能在同一组里选
        /// </summary>
        public string GroupInt
        {
            get { return groupInt; }
            set { groupInt = value; }
        }
    }
}
