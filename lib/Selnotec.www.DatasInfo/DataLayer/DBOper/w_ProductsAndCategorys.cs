using System.Data;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 商品所在类目表 w_ProductsAndCategorys
    /// </summary>
    public static class w_ProductsAndCategorys
    {
        /// <summary>
        /// select * from w_ProductsAndCategorys where ... order by ...
        /// </summary>
        public static DataTable Select(string where, string orderBy)
        {
            return new SqlConn().sqlExecute("select * from w_ProductsAndCategorys where " + where + " order by " + orderBy);
        }
    }
}
