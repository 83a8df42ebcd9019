/*
 * Passes member addresses to and from the data layer: Insert hands the record on and returns its
 * new number, and Select looks one up by number.
 */
using System.Data;

namespace Selnotec.www.Rules.Users
{
    /// <summary>
    /// 会员的收件人地址
    /// </summary>
    public class Addressee
    {
        /// <summary>
        /// 新增收件人地址
        /// </summary>
        /// <param name="addressee">地址（UserID 为会员）</param>
        /// <returns>新地址的编号</returns>
        public static int Insert(Selnotec.www.DatasInfo.DataLayer.DataClasses.Addressee addressee)
        {
            return Selnotec.www.DatasInfo.DataLayer.DBOper.Addressee.Insert(addressee);
        }

        /// <summary>
        /// 按编号查找收件人地址
        /// </summary>
        /// <param name="addresseeID">地址编号</param>
        /// <returns>没有时为 null</returns>
        public static Selnotec.www.DatasInfo.DataLayer.DataClasses.Addressee Select(int addresseeID)
        {
            // The filter is built from an int, so only digits and a minus sign can reach it. A
            // null or empty table gives null, and only the first row is used.
            DataTable dt = Selnotec.www.DatasInfo.DataLayer.DBOper.Addressee.Select("AddresseeID=" + addresseeID);
            if (dt == null || dt.Rows.Count == 0)
                return null;
            return new Selnotec.www.DatasInfo.DataLayer.DataClasses.Addressee(dt.Rows[0]);
        }
    }
}
