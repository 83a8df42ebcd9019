/*
 * Records a user's campaign participation and looks up a user's campaign result by passing the
 * work to the data layer's ActivitiesComm. Any exception from the data layer is caught and logged
 * at error level. The caller gets a failure value (false or null) instead of an exception.
 */
using System;
using Selnotec.www.DatasInfo.DataLayer.DataClasses;
using Selnotec.www.DatasInfo.DataLayer.DBOper;
using System.Data;
using Common.Logging;

namespace Selnotec.www.Rules.Activities
{
    #region 用户活动信息
    /// <summary>
    /// 用户活动信息
    /// </summary>
    public class ActivitiesComm
    {

        /// <summary>
        /// 保存用户参与活动信息
        /// </summary>
        /// <param name="acc"></param>
        /// <returns></returns>
        public static bool CreateOrderForm(Selnotec.www.DatasInfo.DataLayer.DataClasses.ActivitiesComm acc)
        {
            // The save either completes or is reported as false; callers never see the exception,
            // only the logged error.
            try
            {
                Selnotec.www.DatasInfo.DataLayer.DBOper.ActivitiesComm.CreateOrderFormRelation(acc);
            }
            catch (Exception ex)
            {
                //记录日志
                ILog logger = LogManager.GetLogger(typeof(SecondKill));
                logger.Error("插入用户活动信息出错了，", ex);
                // A false return means the data-layer call threw; nothing here checks whether a
                // row was actually written when no exception occurs.
                return false;
            }
            return true;
        }



        /// <summary>
        /// 用户是否生成交易记录
        /// </summary>
        /// <param name="campaignId">活动集合标识</param>
        /// <param name="userId">用户编号</param>
        /// <returns></returns>
        public static DataTable IsCreateOrderForm(int campaignId, int userId)
        {
            // Starts as null and stays null when the lookup throws, so callers must check for null
            // before reading Rows.
            DataTable dt = null;
            try
            {
               dt= Selnotec.www.DatasInfo.DataLayer.DBOper.ActivitiesComm.GetUsersResultInfo(campaignId, userId);
               
            }
            catch (Exception ex)
            {
                //log
                ILog logger = LogManager.GetLogger(typeof(SecondKill));
                logger.Error("获取用户活动结果信息出错了，", ex);
            }
            return dt;
        }
    } 
    #endregion
}
