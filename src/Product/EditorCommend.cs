/*
 * Returns the DataTable of w_ProductCommend rows whose ProductCode equals the given ID, after the
 * ID has been passed through StringOper.SqlSafeString for the filter.
 */
using DBOper = Selnotec.www.DatasInfo.DataLayer.DBOper;using Selnotec.www.Rules.Struct;
using Selnotec.www.DatasInfo.DataLayer;
using System.Data;
using Selnotec.PMethod;

namespace Selnotec.www.Rules.Product
{
    public class EditorCommend
    {
        public static DataTable getCommend(string Proid)
        {
            DataTable dt = new DataTable();
            dt = DBOper.w_ProductCommend.Select("ProductCode='" + StringOper.SqlSafeString(Proid,true) + "'");
            return dt;
        }
    }
}
