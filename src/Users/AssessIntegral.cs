/*
 * Awards points to a user through the member service, signing each call.
 */
using System;
#region NameSpace

using Selnotec.PMethod;
using System.Data.SqlClient;
using System.Web.Security;
using Selnotec.www.Rules;
using Selnotec.www.DatasInfo.DataLayer.DataClasses;
using Selnotec.www.DatasInfo.DataLayer.DBOper;
#endregion

namespace Selnotec.www.Rules.Users
{
	public class AssessIntegral
	{
		public AssessIntegral()
		{
		}

		public static void addIntegral(int UserID, int GetPoint, string Text)
		{
			SelnotecXml.Member.MemberService obj =new SelnotecXml.Member.MemberService();
			// Upper-case MD5 hex of UserID, points and a fixed key joined with no separator, e.g.
			// 12 and 5 give "125" then the key.
			string VerifyCode=FormsAuthentication.HashPasswordForStoringInConfigFile((UserID.ToString()+GetPoint.ToString()+"YOUR_POINTS_VERIFY_KEY"),"md5").ToUpper();
			obj.GivePointsSimple(UserID, GetPoint, Text, VerifyCode);
		}
	}
}
