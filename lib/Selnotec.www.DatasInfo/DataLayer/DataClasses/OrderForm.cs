/*
 * Maps an order row to typed fields. The empty constructor is for building an order in code, and
 * the DataRow constructor is for reading one from a query result. Each column goes through
 * DbValue.Get, so a column absent from the select list or holding NULL leaves 0, null or
 * DateTime.MinValue rather than throwing. A partial select therefore fills only the fields it
 * names.
 */
using System;
using System.Data;

namespace Selnotec.www.DatasInfo.DataLayer.DataClasses
{
    /// <summary>
    /// 表 OrderForm（及历史表 OrderForm1）的一行：订单
    /// </summary>
    public class OrderForm
    {
        public long FormCode { get; set; }
        public int UserID { get; set; }
        public string UserName { get; set; }
        public string UserTrueName { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// 商品金额
        /// </summary>
        public double Price { get; set; }
        /// <summary>
        /// 运费
        /// </summary>
        public double TransferPrice { get; set; }
        /// <summary>
        /// 附加费用
        /// </summary>
        public double AdditionalPrice { get; set; }
        /// <summary>
        /// 已付金额
        /// </summary>
        public double PaidPrice { get; set; }
        public string PaymentTypeID { get; set; }
        /// <summary>
        /// 发货仓库
        /// </summary>
        public string HouseCode { get; set; }
        /// <summary>
        /// 订单状态，-1、-5 为无效订单
        /// </summary>
        public int Status { get; set; }
        public DateTime PostTime { get; set; }
        public string WebSourceUserName { get; set; }
        public string WebSourceSon_UserName { get; set; }

        public OrderForm()
        {
        }

        public OrderForm(DataRow row)
        {
            // DbValue.Get converts with Convert.ChangeType, so an int or decimal cell also becomes
            // a long here.
            FormCode = DbValue.Get<long>(row, "FormCode");
            UserID = DbValue.Get<int>(row, "UserID");
            UserName = DbValue.Get<string>(row, "UserName");
            UserTrueName = DbValue.Get<string>(row, "UserTrueName");
            Email = DbValue.Get<string>(row, "Email");
            // Money columns are read as double, and a NULL amount reads as 0, the same as a real
            // zero.
            Price = DbValue.Get<double>(row, "Price");
            TransferPrice = DbValue.Get<double>(row, "TransferPrice");
            AdditionalPrice = DbValue.Get<double>(row, "AdditionalPrice");
            PaidPrice = DbValue.Get<double>(row, "PaidPrice");
            PaymentTypeID = DbValue.Get<string>(row, "PaymentTypeID");
            HouseCode = DbValue.Get<string>(row, "HouseCode");
            Status = DbValue.Get<int>(row, "Status");
            // A NULL PostTime becomes DateTime.MinValue, which DbValue.Of turns back into NULL if
            // the value is written out as a parameter.
            PostTime = DbValue.Get<DateTime>(row, "PostTime");
            WebSourceUserName = DbValue.Get<string>(row, "WebSourceUserName");
            WebSourceSon_UserName = DbValue.Get<string>(row, "WebSourceSon_UserName");
        }
    }
}
