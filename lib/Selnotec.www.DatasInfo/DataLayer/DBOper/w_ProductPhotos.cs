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

        /// <summary>
        /// select * from w_ProductPhotos where ...
        /// </summary>
        public static DataTable Select(string where)
        {
            return new SqlConn().sqlExecute("select * from w_ProductPhotos where " + where);
        }

        /// <summary>
        /// delete from w_ProductPhotos where ...
        /// </summary>
        public static void Delete(string where)
        {
            new SqlConn().sqlUpdate("delete from w_ProductPhotos where " + where);
        }

        /// <summary>
        /// update w_ProductPhotos set {set} where {where}
        /// </summary>
        /// <param name="set">赋值部分，如 IsMain=1</param>
        /// <param name="where">条件</param>
        /// <param name="isWhere">false 时不带条件，更新全表</param>
        public static void Update_Row(string set, string where, bool isWhere)
        {
            new SqlConn().sqlUpdate("update w_ProductPhotos set " + set + (isWhere ? " where " + where : ""));
        }
    }
}
