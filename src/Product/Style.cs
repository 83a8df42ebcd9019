/*
 * Turns product list tables into StyleAndProductDTO items. GetProductAttribute fetches the
 * properties of every listed product in one call. ConvertToStyleAndProducts then builds one
 * product and one style per row, attaching the product's attributes and its style's colors by
 * scanning those tables. Value reads columns leniently, so a missing or NULL column falls back to
 * a default instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Selnotec.Services.Products.ForSale.DTO;

namespace Selnotec.www.Rules.Product
{
    /// <summary>
    /// 款式：商品列表转为款式和商品
    /// </summary>
    public class Style
    {
        /// <summary>
        /// 列表中各商品的属性
        /// </summary>
        /// <param name="productTable">商品列表（有 ProductCode 列）</param>
        /// <returns>ProductCode,CPID,CPNameCN,CPVID,CPVname；列表为空时为空表</returns>
        public DataTable GetProductAttribute(DataTable productTable)
        {
            // Each code is wrapped in single quotes with inner quotes doubled, e.g. O'K becomes
            // 'O''K'. This is needed because the joined list is passed as text to
            // GetProductsProperty.
            List<string> codes = new List<string>();
            if (productTable != null)
            {
                foreach (DataRow row in productTable.Rows)
                {
                    codes.Add("'" + row["ProductCode"].ToString().Replace("'", "''") + "'");
                }
            }
            // With no codes, the property call is skipped and an empty table with no columns is
            // returned.
            if (codes.Count == 0)
                return new DataTable();
            DataSet ds = DatasInfo.Proc.w_Product.GetProductsProperty(string.Join(",", codes.ToArray()));
            return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
        }

        /// <summary>
        /// 把商品列表转为款式和商品
        /// </summary>
        /// <param name="productTable">商品列表（ProductCode,ProductName,VPrice,Price,SPrice,SalesFlag,IsDuanMa,LatestIsOnTime,PhotoPath 列表图,MainPath 主图,StyleID,StyleName）</param>
        /// <param name="colorTable">款式的各颜色（StyleID,ProductCode,Color,SortVal,PhotoPath，即 w_SearchColorByStyleID.Search 的结果）；null 时不带颜色</param>
        /// <param name="attributeTable">商品的属性（GetProductAttribute 的结果）；null 时不带属性</param>
        /// <returns>每个商品一项，按列表的顺序</returns>
        public List<StyleAndProductDTO> ConvertToStyleAndProducts(DataTable productTable, DataTable colorTable, DataTable attributeTable)
        {
            List<StyleAndProductDTO> list = new List<StyleAndProductDTO>();
            if (productTable == null)
                return list;
            foreach (DataRow row in productTable.Rows)
            {
                string code = Convert.ToString(Value(row, "ProductCode"));
                ProductDTO product = new ProductDTO();
                product.ProductId = code;
                product.ProductName = Convert.ToString(Value(row, "ProductName"));
                // Value gives null for a missing or NULL column, and ?? then supplies the default;
                // e.g. a NULL SPrice becomes 0.
                product.MarketPrice = Convert.ToDecimal(Value(row, "VPrice") ?? 0);
                product.SellPrice = Convert.ToDecimal(Value(row, "Price") ?? 0);
                product.SpecialPrice = Convert.ToDecimal(Value(row, "SPrice") ?? 0);
                product.SalesFlag = Convert.ToInt32(Value(row, "SalesFlag") ?? 0);
                product.IsDuanMa = Convert.ToBoolean(Value(row, "IsDuanMa") ?? false);
                product.StyleId = Convert.ToInt32(Value(row, "StyleID") ?? 0);
                // A missing or NULL LatestIsOnTime becomes DateTime.MinValue.
                product.AddTime = Convert.ToDateTime(Value(row, "LatestIsOnTime") ?? DateTime.MinValue);
                product.Images = new List<ProductImageDTO>();
                // The main image (Type 0) is added before the list image (Type 1), each only when
                // its column has a value.
                if (Value(row, "MainPath") != null)
                    product.Images.Add(new ProductImageDTO { ImageName = Value(row, "MainPath").ToString(), Type = 0 });
                if (Value(row, "PhotoPath") != null)
                    product.Images.Add(new ProductImageDTO { ImageName = Value(row, "PhotoPath").ToString(), Type = 1 });

                StyleDTO style = new StyleDTO();
                style.Id = product.StyleId;
                // A missing or NULL StyleName falls back to the product name. A missing StyleID
                // leaves Id at 0, so GetColors then collects the color rows whose StyleID is 0 or
                // missing.
                style.Name = Convert.ToString(Value(row, "StyleName") ?? product.ProductName);
                // The attribute and color tables are scanned in full for each product row, so the
                // work grows with the product count times the table sizes.
                if (attributeTable != null)
                    style.StyleAttributes = GetAttributes(attributeTable, code);
                if (colorTable != null)
                    style.StyleColors = GetColors(colorTable, style.Id);

                list.Add(new StyleAndProductDTO { Product = product, Style = style });
            }
            return list;
        }

        /// <summary>
        /// 一个商品的属性，按属性归并其取值（表中的顺序）
        /// </summary>
        private static List<StyleAttributeDTO> GetAttributes(DataTable attributeTable, string productCode)
        {
            List<StyleAttributeDTO> attributes = new List<StyleAttributeDTO>();
            foreach (DataRow row in attributeTable.Rows)
            {
                // Product codes match ignoring case, and rows of other products are skipped.
                if (!string.Equals(Convert.ToString(Value(row, "ProductCode")), productCode, StringComparison.OrdinalIgnoreCase))
                    continue;
                // CPID, CPNameCN, CPVID and CPVname are read directly rather than through Value. A
                // missing column or a NULL CPID or CPVID therefore throws here.
                int cpid = Convert.ToInt32(row["CPID"]);
                // Rows with the same CPID merge into one attribute named from the first such row.
                // For example, (5, Color, Red) and (5, Color, Blue) give attribute 5 with two
                // values.
                StyleAttributeDTO attribute = attributes.Find(a => a.Id == cpid);
                if (attribute == null)
                {
                    attribute = new StyleAttributeDTO { Id = cpid, Name = row["CPNameCN"].ToString(), AttributeValues = new List<AttributeValueDTO>() };
                    attributes.Add(attribute);
                }
                attribute.AttributeValues.Add(new AttributeValueDTO { Id = Convert.ToInt32(row["CPVID"]), Name = row["CPVname"].ToString() });
            }
            return attributes;
        }

        /// <summary>
        /// 一个款式的各颜色（表中的顺序）
        /// </summary>
        private static List<StyleColorDTO> GetColors(DataTable colorTable, int styleId)
        {
            List<StyleColorDTO> colors = new List<StyleColorDTO>();
            foreach (DataRow row in colorTable.Rows)
            {
                // A missing or NULL StyleID counts as 0.
                if (Convert.ToInt32(Value(row, "StyleID") ?? 0) != styleId)
                    continue;
                colors.Add(new StyleColorDTO
                {
                    ProductId = Convert.ToString(Value(row, "ProductCode")),
                    Name = Convert.ToString(Value(row, "Color")),
                    ColorPic = Convert.ToString(Value(row, "PhotoPath")),
                    SortVal = Convert.ToInt32(Value(row, "SortVal") ?? 0)
                });
            }
            return colors;
        }

        /// <summary>
        /// 行中一列的值；没有这一列或为 NULL 时为 null
        /// </summary>
        private static object Value(DataRow row, string column)
        {
            // The column check comes first because row.IsNull throws for a column the table lacks.
            // Tables with fewer columns are still readable this way.
            if (!row.Table.Columns.Contains(column) || row.IsNull(column))
                return null;
            return row[column];
        }
    }
}
