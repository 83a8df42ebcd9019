/*
 * Builds a product from one row of a Product select. Text columns are coalesced to empty strings,
 * so ProductCode, ProductName, Intro and Unit are never null after construction, while numbers and
 * flags fall back to 0 or false. BrandID and LatestIsOnTime are nullable, so for them a NULL
 * column stays distinguishable from a real value.
 */
using System;
using System.Data;

namespace Selnotec.www.DatasInfo.DataLayer.DataClasses
{
    /// <summary>
    /// 表 Product 的一行：商品
    /// </summary>
    public class Product
    {
        /// <summary>
        /// 由 Product 表（select *）的一行构造；行中没有的列取默认值
        /// </summary>
        public Product(DataRow row)
        {
            // ?? "" turns a missing or NULL column into an empty string, so callers can compare or
            // concatenate without null checks.
            ProductCode = DbValue.Get<string>(row, "ProductCode") ?? "";
            ProductName = DbValue.Get<string>(row, "ProductName") ?? "";
            RootCode = DbValue.Get<int>(row, "RootCode");
            DirCode = DbValue.Get<int>(row, "DirCode");
            // For int?, DbValue.Get converts to the underlying int and returns null when the
            // column is missing or NULL.
            BrandID = DbValue.Get<int?>(row, "BrandID");
            Intro = DbValue.Get<string>(row, "Intro") ?? "";
            Unit = DbValue.Get<string>(row, "Unit") ?? "";
            VPrice = DbValue.Get<double>(row, "VPrice");
            Price = DbValue.Get<double>(row, "Price");
            // SPrice reads 0 both for a stored 0 and for NULL, and either one counts as no special
            // price.
            SPrice = DbValue.Get<double>(row, "SPrice");
            Storage = DbValue.Get<int>(row, "Storage");
            AlarmNum = DbValue.Get<int>(row, "AlarmNum");
            // Flags go through Convert.ChangeType to bool, so both a bit cell and a numeric 0 or 1
            // convert.
            IsOff = DbValue.Get<bool>(row, "IsOff");
            IsDuanMa = DbValue.Get<bool>(row, "IsDuanMa");
            IsClear = DbValue.Get<bool>(row, "IsClear");
            IsPoint = DbValue.Get<bool>(row, "IsPoint");
            SalesFlag = DbValue.Get<int>(row, "SalesFlag");
            LatestIsOnTime = DbValue.Get<DateTime?>(row, "LatestIsOnTime");
        }

        /// <summary>商品编号</summary>
        public string ProductCode { get; set; }
        /// <summary>商品名称</summary>
        public string ProductName { get; set; }
        /// <summary>产品线 DictProduct.RootCode</summary>
        public int RootCode { get; set; }
        /// <summary>类别 DictCategory.CategoryCode</summary>
        public int DirCode { get; set; }
        /// <summary>品牌 Brand.BrandID</summary>
        public int? BrandID { get; set; }
        /// <summary>商品介绍</summary>
        public string Intro { get; set; }
        /// <summary>单位</summary>
        public string Unit { get; set; }
        /// <summary>市场价</summary>
        public double VPrice { get; set; }
        /// <summary>销售价</summary>
        public double Price { get; set; }
        /// <summary>特价，无特价为 0</summary>
        public double SPrice { get; set; }
        /// <summary>库存</summary>
        public int Storage { get; set; }
        /// <summary>库存报警数</summary>
        public int AlarmNum { get; set; }
        /// <summary>是否下架</summary>
        public bool IsOff { get; set; }
        /// <summary>是否断码</summary>
        public bool IsDuanMa { get; set; }
        /// <summary>是否甩卖尾货</summary>
        public bool IsClear { get; set; }
        /// <summary>是否积分商品</summary>
        public bool IsPoint { get; set; }
        /// <summary>促销标志，2 为限购</summary>
        public int SalesFlag { get; set; }
        /// <summary>最近上架时间</summary>
        public DateTime? LatestIsOnTime { get; set; }
    }
}
