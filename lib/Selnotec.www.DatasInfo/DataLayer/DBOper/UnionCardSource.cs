using System.Data;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 礼品卡来自哪个合作站点的表 UnionCardSource
    /// </summary>
    public static class UnionCardSource
    {
        /// <summary>
        /// select * from UnionCardSource where ...
        /// </summary>
        public static DataTable Select(string where)
        {
            return new SqlConn().sqlExecute("select * from UnionCardSource where " + where);
        }
    }
}
