/*
 * Plain carrier for one out-of-stock registration. It has no constructor logic, so every field
 * starts at its default.
 */
using System;

namespace Selnotec.www.DatasInfo.DataLayer.DataClasses
{
    /// <summary>
    /// 表 ForOrder_Log 的一行：缺货登记
    /// </summary>
    public class ForOrder_Log
    {
        public string HouseCode { get; set; }
        public double Price { get; set; }
        public string ProductCode { get; set; }
        public int UserID { get; set; }
        public int Amount { get; set; }
        public DateTime AddTime { get; set; }
    }
}
