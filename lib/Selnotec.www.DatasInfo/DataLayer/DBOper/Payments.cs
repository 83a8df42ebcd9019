using System.Data;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 支付方式表 Payments
    /// </summary>
    public static class Payments
    {
        /// <summary>
        /// select * from Payments where ...（按支付方式编号排序）
        /// </summary>
        public static DataTable Select(string where)
        {
            return new SqlConn().sqlExecute("select * from Payments where " + where + " order by PaymentTypeID");
        }
    }
}
