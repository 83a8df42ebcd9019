using System.Data;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 省份表 Province
    /// </summary>
    public static class Province
    {
        /// <summary>
        /// select * from Province where ...
        /// </summary>
        public static DataTable Select(string where)
        {
            return new SqlConn().sqlExecute("select * from Province where " + where);
        }
    }
}
