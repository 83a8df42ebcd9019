using System.Data;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 商品图片表 w_ProductPhotos
    /// </summary>
    public static class w_ProductPhotos
    {
        /// <summary>
        /// select * from w_ProductPhotos where ... order by ...
        /// </summary>
        public static DataTable Select(string where, string orderBy)
        {
            return new SqlConn().sqlExecute("select * from w_ProductPhotos where " + where + " order by " + orderBy);
        }
    }
}
