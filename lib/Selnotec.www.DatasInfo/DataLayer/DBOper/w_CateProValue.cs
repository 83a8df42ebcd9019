/*
 * Inserts one property value row into w_CateProValue from parameterized CPID, name and date
 * values, and reports success only when sqlUpdate's result is exactly 1.
 */
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 类目属性值表 w_CateProValue
    /// </summary>
    public static class w_CateProValue
    {
        /// <summary>
        /// 新增属性值，成功返回 true
        /// </summary>
        public static bool Insert(DataClasses.w_CateProValue value)
        {
            SqlCommand cmd = new SqlCommand("insert into w_CateProValue (CPID,CPVname,CPVDate) values (@CPID,@CPVname,@CPVDate)");
            // CPID is bound directly, while the name and date go through DbValue.Of.
            cmd.Parameters.AddWithValue("@CPID", value.CPID);
            cmd.Parameters.AddWithValue("@CPVname", DbValue.Of(value.CPVname));
            cmd.Parameters.AddWithValue("@CPVDate", DbValue.Of(value.CPVDate));
            return new SqlConn().sqlUpdate(cmd) == 1;
        }
    }
}
