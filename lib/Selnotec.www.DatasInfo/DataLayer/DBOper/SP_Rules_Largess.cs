using System.Data;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 买赠规则的赠品表 SP_Rules_Largess
    /// </summary>
    public static class SP_Rules_Largess
    {
        /// <summary>
        /// select * from SP_Rules_Largess where ...
        /// </summary>
        public static DataTable Select(string where)
        {
            return new SqlConn().sqlExecute("select * from SP_Rules_Largess where " + where);
        }
    }
}
