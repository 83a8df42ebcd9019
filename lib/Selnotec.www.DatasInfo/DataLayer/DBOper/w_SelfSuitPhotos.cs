using System.Data;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 自选套装图片表 w_SelfSuitPhotos
    /// </summary>
    public static class w_SelfSuitPhotos
    {
        /// <summary>
        /// select * from w_SelfSuitPhotos where ... order by ...
        /// </summary>
        public static DataTable Select(string where, string orderBy)
        {
            return new SqlConn().sqlExecute("select * from w_SelfSuitPhotos where " + where + " order by " + orderBy);
        }
    }
}
