/*
 * Static wrappers over the DBOper.w_AdvertiseList data layer. Callers pass either row objects or
 * raw SQL fragments and get back a table or a flag. For updates, true means at least one row was
 * affected.
 */
using System.Web;
using Selnotec.www.DatasInfo.DataLayer.DataClasses;
using System.Data;
using Selnotec.PMethod;

namespace Selnotec.www.Rules.Ads
{
    public class AdsManage
    {
        public static DataTable GetAllAdsList(string strwhere)
        {
            return Selnotec.www.DatasInfo.DataLayer.DBOper.w_AdvertiseList.Select(strwhere);
        }

        public static bool AddAds(w_AdvertiseList ads)
        {
            return Selnotec.www.DatasInfo.DataLayer.DBOper.w_AdvertiseList.Insert(ads);
        }

        public static bool UpdateAds(w_AdvertiseList ads) 
        {
            return Selnotec.www.DatasInfo.DataLayer.DBOper.w_AdvertiseList.Update(ads) > 0;
        }
        /// <summary>
        /// Both set and where go to the data layer as SQL text exactly as the caller built them.
        /// </summary>
        public static bool UpdateAds(string set,string where)
        {
            return Selnotec.www.DatasInfo.DataLayer.DBOper.w_AdvertiseList.Update(set, where) > 0;
        }

        public static bool ExistAdsID(string p)
        {
            // The id goes through StringOper.SqlSafeString before it is quoted into the adsID
            // filter. True means one or more matching rows exist.
            return Selnotec.www.DatasInfo.DataLayer.DBOper.w_AdvertiseList.Select("adsID='" + StringOper.SqlSafeString(p, true) + "'").Rows.Count > 0;
        }
    }
}
