/*
 * Turns integer codes stored on product assessments into Chinese display labels for display state,
 * good rating and size fit. The three static methods follow one pattern: any code not listed falls
 * to the default label meaning not set.
 */
#region NameSpace

using Selnotec.PMethod;
using System.Data.SqlClient;
using Selnotec.www.DatasInfo.DataLayer.DataClasses;
using Selnotec.www.DatasInfo.DataLayer.DBOper;
#endregion

namespace Selnotec.www.Rules.Product
{
	/// <summary>
	/// 商品评价
	/// </summary>
	public class w_Assess
	{
		public w_Assess()
		{
		}

		#region Assess approves

		/// <summary>
		/// 商品评价审核样式
		/// </summary>
		public static string w_Assess_IsDisplay(int isDisplay)
		{
			string strDiasplay="";
			switch(isDisplay)
			{
				// 1 shows the assessment and 0 hides it; e.g. 5 or -1 yields the not-set label.
				case 1:
					strDiasplay="显示";
					break;
				case 0:
					strDiasplay="隐藏";
					break;
				default:	
					strDiasplay="未设置";
					break;
			}
			return strDiasplay;
		} 

		/// <summary>
		/// 是否为好评
		/// </summary>
		public static string w_Assess_IsGood(int isGood)
		{
			string strIsGood="";
			switch(isGood)
			{
				case 1:
					strIsGood="是";
					break;
				case 0:
					strIsGood="否";
					break;
				default:	
					strIsGood="未设置";
					break;
			}
			return strIsGood;
		} 

		/// <summary>
		/// 商品评价尺码样式
		/// </summary>
		public static string w_Assess_SizeStr(int aSizeValue)
		{
			string strAssessSize="";
			switch(aSizeValue)
			{
				// Fit scale: 1 runs small, 2 fits, 3 runs large.
				case 1:
					strAssessSize="偏小";
					break;
				case 2:
					strAssessSize="合适";
					break;
				case 3:
					strAssessSize="偏大";
					break;
				default:	
					strAssessSize="未设置";
					break;
			}
			return strAssessSize;
		} 
		#endregion 

	}
}
