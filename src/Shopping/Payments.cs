/*
 * Reads rows of the Payments table through DBOper and decides one per-user flag from the Users
 * table and a first-purchase check. The two Select overloads return either every payment type
 * except one fixed ID as a DataTable, or a single Payments object built from the first matching
 * row.
 */
using DBOper = Selnotec.www.DatasInfo.DataLayer.DBOper; using Selnotec.www.DatasInfo.DataLayer;
using Selnotec.www.DatasInfo.DataLayer.DataClasses;
using System.Data;
using System.Collections;
using Selnotec.PMethod;
using Selnotec.PMethod.Apportion;
using Selnotec.www.DatasInfo;
using Selnotec.www.Rules.Struct;
using Selnotec.Card;
using System.Linq;
using Selnotec.Card.DTO;

namespace Selnotec.www.Rules.Shopping
{
    /// <summary>
    /// Payments ¸¶¿îÏà¹Ø£¨±Ê¼Ç¡¢¶©µ¥£©
    /// </summary>
    public class Payments
    {
        #region Public Method For Payments
        /// <summary>
        ///ÓÅ»ÝÈ¯ ;//£ºÌØÊâ³É±¾:²úÆ·¼Û£»ÕÛÈÆ:·Ö²ã+Ö§¸¶·½Ê½ÕÛÈÆ
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="NewMoney"></param>
        /// <returns></returns>
        public static bool SytenoPrice(int UserID, double NewMoney)
        {
            bool mu = false;
            // All conditions must hold for true: a positive UserID, NewMoney of at least 300,
            // Users.Check_User_first returning true, and a SourceID of "104" on the user's row.
            // Example: 299.99 returns false without any database read.
            if (UserID > 0 && NewMoney >= 300d)
            {
                bool isNewBy = Users.Users.Check_User_first(UserID);
                if (isNewBy)
                {
                    // Stays "0" when no user row is found, which makes the result false.
                    string sourceid = "0";
                    DataTable mdt = DBOper.Users.Select("UserID=" + UserID.ToString());
                    if (mdt != null && mdt.Rows.Count > 0)
                        sourceid = mdt.Rows[0]["SourceID"].ToString();
                    if (sourceid == "104")
                        mu = true;
                }
            }
            return mu;
        }
        /// <summary>
        /// ¶©µ¥²úÆ·ÐÐ£¬×îºóÕÛÈÆ·ÖÅäÓÅ»ÝÈ¯£ºÌØÊâ³É±¾:²úÆ·¼Û£»
        /// </summary>
        /// <param name="oform"></param>
        /// <param name="adetail"></param>
        public static void OrderDetail_Discount(Selnotec.www.DatasInfo.DataLayer.DataClasses.OrderForm oform, ref ArrayList adetail, double SuitRowNoPrice, double LargessMoney)
        {
        }
        #endregion

        public static DataTable Select()
        {
            string sWhere = "PaymentTypeID!='07'";
            return DBOper.Payments.Select(sWhere);
        }
        public static Selnotec.www.DatasInfo.DataLayer.DataClasses.Payments Select(string PaymentTypeID)
        {
            Selnotec.www.DatasInfo.DataLayer.DataClasses.Payments pay = null;
            string sWhere = "PaymentTypeID='" + StringOper.SqlSafeString(PaymentTypeID, true) + "'";
            DataTable dt = DBOper.Payments.Select(sWhere);
            if (dt != null && dt.Rows.Count > 0)
            {
                pay = new Selnotec.www.DatasInfo.DataLayer.DataClasses.Payments(dt.Rows[0]);
            }
            // null when no row matches, so callers must check before use.
            return pay;
        }
       
    }
}
