/*
 * Answers login-time questions about users: whether a user name is free, whether a value is null,
 * and which user row matches a name and password.
 */
using System.Data;
using System.Data.SqlClient;
using Selnotec.www.DatasInfo.DataLayer.DBOper;
using Selnotec.PMethod;

namespace Selnotec.www.Rules.Users
{
	/// <summary>
	/// Login 的摘要说明。
	/// </summary>
	public class Login
	{
		public Login()
		{
		}
		#region 检查用户名是否在Vancl数据库中可用

		public static bool Check_UserName(string UserName)
		{
			bool Tf=false;
			string strWhere="UserName='"+StringOper.SqlSafeString(UserName,true)+"'";
			DataTable dtUser=Selnotec.www.DatasInfo.DataLayer.DBOper.Users.Select(strWhere);
			if(dtUser!=null&&dtUser.Rows.Count>0)
				Tf=false;
			else
				Tf=true;
			//再验证Xml
			if(Tf)
			{
				SelnotecXml.Users.Users _xmlUsers=new SelnotecXml.Users.Users();
				// Runs only when the database lacks the name; the name stays free only if the XML
				// store lacks it too.
				Tf = !_xmlUsers.Check_UserName(UserName);
			}
			return Tf;
		}
		#endregion

		#region 检查用户传入为Null

		public static string CHeck_Null(string value)
		{
			bool tf =false ;
			if(value != null)
				tf = true ;
			else
				tf = false ;
			// Returns the text "True" or "False", not a bool.
			return tf.ToString() ;
		}

		#endregion

		#region 检查用户名和密码，
		/// <summary>
		/// 检查用户名，密码是否合法
		/// 合法后返回用户资料
		/// </summary>
		public static DataTable Select(string UserName, string PassWord)
		{
			string strWhere="UserName='"+StringOper.SqlSafeString(UserName,true)+"'";
			// The password is compared by its MD5 form, with null hashed as the empty string.
			strWhere=strWhere+" And UserPwd='"+Config.MD5StringEncrypt(PassWord ?? "")+"'";
			return Selnotec.www.DatasInfo.DataLayer.DBOper.Users.Select (strWhere);
		}
		#endregion


	}
}
