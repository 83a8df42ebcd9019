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
            ProductCode = Convert.ToString(Value(row, "ProductCode"));
            ProductName = Convert.ToString(Value(row, "ProductName"));
            RootCode = Convert.ToInt32(Value(row, "RootCode") ?? 0);
            DirCode = Convert.ToInt32(Value(row, "DirCode") ?? 0);
            object brandID = Value(row, "BrandID");
            BrandID = brandID == null ? (int?)null : Convert.ToInt32(brandID);
            Intro = Convert.ToString(Value(row, "Intro"));
            Unit = Convert.ToString(Value(row, "Unit"));
            VPrice = Convert.ToDouble(Value(row, "VPrice") ?? 0);
            Price = Convert.ToDouble(Value(row, "Price") ?? 0);
            SPrice = Convert.ToDouble(Value(row, "SPrice") ?? 0);
            Storage = Convert.ToInt32(Value(row, "Storage") ?? 0);
            AlarmNum = Convert.ToInt32(Value(row, "AlarmNum") ?? 0);
            IsOff = Convert.ToBoolean(Value(row, "IsOff") ?? false);
            IsDuanMa = Convert.ToBoolean(Value(row, "IsDuanMa") ?? false);
            IsClear = Convert.ToBoolean(Value(row, "IsClear") ?? false);
            IsPoint = Convert.ToBoolean(Value(row, "IsPoint") ?? false);
            SalesFlag = Convert.ToInt32(Value(row, "SalesFlag") ?? 0);
            object latest = Value(row, "LatestIsOnTime");
            LatestIsOnTime = latest == null ? (DateTime?)null : Convert.ToDateTime(latest);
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

        private static object Value(DataRow row, string column)
        {
            if (!row.Table.Columns.Contains(column) || row[column] == DBNull.Value)
                return null;
            return row[column];
        }
    }
}
