using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 订单表 OrderForm
    /// </summary>
    public static class OrderForm
    {
        /// <summary>
        /// update OrderForm set 值 where 条件
        /// </summary>
        public static int Update(string value, string where)
        {
            return new SqlConn().sqlUpdate("update OrderForm set " + value + " where " + where);
        }
    }
}
