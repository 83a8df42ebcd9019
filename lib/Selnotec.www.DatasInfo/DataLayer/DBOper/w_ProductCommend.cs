using System.Data;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 编辑推荐表 w_ProductCommend：为一个商品推荐的其他商品
    /// </summary>
    public static class w_ProductCommend
    {
        /// <summary>
        /// select * from w_ProductCommend where ...，按排序值（小的在前）
        /// </summary>
        public static DataTable Select(string where)
        {
            return new SqlConn().sqlExecute("select * from w_ProductCommend where " + where + " order by SortVal,ID");
        }
    }
}
