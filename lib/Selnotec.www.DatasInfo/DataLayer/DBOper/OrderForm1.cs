using System.Data;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 订单历史表 OrderForm1：已转出 OrderForm 的旧订单，列同 OrderForm
    /// </summary>
    public static class OrderForm1
    {
        /// <summary>
        /// select * from OrderForm1 where ...
        /// </summary>
        public static DataTable Select(string where)
        {
            return new SqlConn().sqlExecute("select * from OrderForm1 where " + where);
        }
    }
}
