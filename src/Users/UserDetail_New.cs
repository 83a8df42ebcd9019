/*
 * Saves a user's account and detail records together and reads them back by user ID through the
 * UserDetail_New data layer.
 */
using System.Data;
using Selnotec.www.DatasInfo.DataLayer.DBOper;
using Selnotec.www.DatasInfo.DataLayer.DataClasses.UserDetail_New;
using Selnotec.PMethod;

/// <summary>
///UserDetail_New 的摘要说明
/// </summary>
namespace Selnotec.www.Rules.Users
{
	public class UserDetail_New
	{
		public UserDetail_New()
		{

		}

		///<summary>
		///修改用户资料或插入用户资料
		///</summary>
		public static bool UpdateOrInsert(UserInfo userInfo, UserDetailInfo userDetailInfo)
		{
			bool flagUserInfoAll = false;
			bool flagUserDetailInfo = false;
			bool flagUserInfo = false;

			string strWhere = "UserID=" + userDetailInfo.UserID;
			
			//首先更新用户表
			flagUserInfo = Selnotec.www.DatasInfo.DataLayer.DBOper.UserDetail_New.UpdateUserInfo(userInfo);
			
			// Exactly one detail row means update; any other count, zero or more than one, takes
			// the insert path.
			if (Selnotec.www.DatasInfo.DataLayer.DBOper.UserDetail.Select(strWhere).Rows.Count == 1)
			{
				//更新用户详细
				flagUserDetailInfo = Selnotec.www.DatasInfo.DataLayer.DBOper.UserDetail_New.UpdateUserDetailInfo(userDetailInfo);
			}
			else
			{
				//新建用户详细
				flagUserDetailInfo = Selnotec.www.DatasInfo.DataLayer.DBOper.UserDetail_New.InsertUserDetailInfo(userDetailInfo);
			}

			// True only when both the user update and the detail write report success; the user
			// update has already run even if the detail write then fails.
			if(flagUserDetailInfo && flagUserInfo)
			{
				flagUserInfoAll = true;
			}

			return flagUserInfoAll;

		}

		///<summary>
		///返回用户资料
		///</summary>
		public static DataTable SelectByUserID(int UserID)
		{
			return Selnotec.www.DatasInfo.DataLayer.DBOper.UserDetail_New.SelectInfoByUserID(UserID);
		} 
	}
}
