using System.Data;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 商品视频表 Product_Video
    /// </summary>
    public static class Product_Video
    {
        /// <summary>
        /// select * from Product_Video where ... order by ...
        /// </summary>
        public static DataTable Select(string where, string orderBy)
        {
            return new SqlConn().sqlExecute("select * from Product_Video where " + where + " order by " + orderBy);
        }
    }
}
