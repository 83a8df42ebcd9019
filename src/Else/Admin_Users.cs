/*
 * Looks up staff rows by exact user name and password: both pass through StringOper.SqlSafeString,
 * are quoted into one equality filter and handed to the data-layer Admin_Users.Select.
 */
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlTypes;
using Selnotec.www.DatasInfo.DataLayer;
using Selnotec.PMethod;
using DBOper = Selnotec.www.DatasInfo.DataLayer.DBOper;

namespace Selnotec.www.Rules.Else
{
    public class Admin_Users
    {
        #region 员工登陆判断
        /// <summary>
        /// 员工登陆判断
        /// </summary>
        /// <param name="AdminUserName">用户名</param>
        /// <param name="AdminPassWord">密码</param>
        /// <returns>DataTable</returns>
        public static DataTable Select(string AdminUserName, string AdminPassWord)
        {
            // For user name u1 and password p1 the filter reads AdminUserName='u1' And
            // AdminPassWord='p1', each value as returned by SqlSafeString.
            string filter = "AdminUserName='" + StringOper.SqlSafeString(AdminUserName, true) + "'";
            filter += " And AdminPassWord='" + StringOper.SqlSafeString(AdminPassWord, true) + "'";
            return DBOper.Admin_Users.Select(filter);
        }
        #endregion
    }
}
