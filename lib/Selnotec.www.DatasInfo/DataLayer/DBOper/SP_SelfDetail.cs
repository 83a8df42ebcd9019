using System.Data;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 自选套装商品表 SP_SelfDetail
    /// </summary>
    public static class SP_SelfDetail
    {
        /// <summary>
        /// select * from SP_SelfDetail where ...
        /// </summary>
        public static DataTable Select(string where)
        {
            return new SqlConn().sqlExecute("select * from SP_SelfDetail where " + where);
        }
    }
}
