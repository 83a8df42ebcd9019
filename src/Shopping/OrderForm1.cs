/*
 * Looks up one order by its numeric code. It reads the OrderForm table first and falls back to the
 * order history query when that finds nothing. Callers get a single OrderForm or null.
 */
using System.Data;

using Selnotec.PMethod.Sql;
using Selnotec.www.DatasInfo.DataLayer;
using Selnotec.www.DatasInfo.DataLayer.DataClasses;
using Selnotec.www.DatasInfo.DataLayer.DBOper;

namespace Selnotec.www.Rules.Shopping
{
    /// <summary>
    /// 定单数据管理
    /// </summary>
    public class OrderForm1
    {
        /// <summary>
        /// 根据订单ID查找相应订单
        /// </summary>
        /// <param name="OrderID">需要查找的订单ID</param>
        /// <returns>OrderForm 类型，订单存在，null代表不存在</returns>
        public static Selnotec.www.DatasInfo.DataLayer.DataClasses.OrderForm Select(long OrderID)
        {
            Selnotec.www.DatasInfo.DataLayer.DataClasses.OrderForm form = null;
            // The nolock hint reads without waiting on locks. The long code is written straight
            // into the SQL text and matched against FormCode.
            string Where = "SELECT * FROM OrderForm(nolock) where FormCode=" + OrderID;
            DataTable dt = new SqlConn().sqlExecute(Where);
            if (dt != null && dt.Rows.Count > 0)
            {
                form = new Selnotec.www.DatasInfo.DataLayer.DataClasses.OrderForm(dt.Rows[0]);
            }
            else
            {
                //去订单历史表里查
                Where = "FormCode=" + OrderID;
                // The fallback hands only a where fragment to the data-layer query, not a full
                // statement. A null or empty history result leaves form as null.
                dt = Selnotec.www.DatasInfo.DataLayer.DBOper.OrderForm1.Select(Where);
                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        form = new Selnotec.www.DatasInfo.DataLayer.DataClasses.OrderForm(dt.Rows[0]);
                    }
                }
            }
            return form;
        }
    }
}
