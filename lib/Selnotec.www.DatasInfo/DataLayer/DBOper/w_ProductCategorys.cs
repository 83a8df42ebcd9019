using System.Data;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 网站类目表 w_ProductCategorys（树：ParentID 为上级，0 为顶级）
    /// </summary>
    public static class w_ProductCategorys
    {
        /// <summary>
        /// 全部类目，按 PCID
        /// </summary>
        public static DataTable Select()
        {
            return new SqlConn().sqlExecute("select * from w_ProductCategorys order by PCID");
        }
    }
}
