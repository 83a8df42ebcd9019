/*
 * Pairs a payment type code with its display name. The DataRow constructor reads both columns via
 * DbValue.Get and leaves null for a column that is absent or NULL.
 */
using System.Data;

namespace Selnotec.www.DatasInfo.DataLayer.DataClasses
{
    /// <summary>
    /// 表 Payments 的一行：支付方式
    /// </summary>
    public class Payments
    {
        /// <summary>
        /// 支付方式编号，如 "04" 邮局汇款
        /// </summary>
        public string PaymentTypeID { get; set; }
        public string PaymentName { get; set; }

        public Payments()
        {
        }

        public Payments(DataRow row)
        {
            PaymentTypeID = DbValue.Get<string>(row, "PaymentTypeID");
            PaymentName = DbValue.Get<string>(row, "PaymentName");
        }
    }
}
