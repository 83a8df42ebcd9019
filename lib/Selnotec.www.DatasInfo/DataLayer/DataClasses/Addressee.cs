/*
 * Holds one recipient address of a member. The parameterless constructor leaves every field at its
 * default so it can be filled in code. The DataRow constructor copies each column through
 * DbValue.Get, so a missing or NULL column gives null for strings and 0 for the ids.
 */
using System.Data;

namespace Selnotec.www.DatasInfo.DataLayer.DataClasses
{
    /// <summary>
    /// 表 Addressee 的一行：会员的收件人地址
    /// </summary>
    public class Addressee
    {
        public int AddresseeID { get; set; }
        public int UserID { get; set; }
        /// <summary>
        /// 收件人姓名（列 Addressee）
        /// </summary>
        public string Addressee_ { get; set; }
        public string Province { get; set; }
        public string City { get; set; }
        public string Area { get; set; }
        public string Address { get; set; }
        public string Postalcode { get; set; }
        public string Phone { get; set; }
        public string MobilePhone { get; set; }

        public Addressee()
        {
        }

        public Addressee(DataRow row)
        {
            AddresseeID = DbValue.Get<int>(row, "AddresseeID");
            UserID = DbValue.Get<int>(row, "UserID");
            // The column Addressee maps to Addressee_ because C# does not allow a member to have
            // the same name as its enclosing class.
            Addressee_ = DbValue.Get<string>(row, "Addressee");
            Province = DbValue.Get<string>(row, "Province");
            City = DbValue.Get<string>(row, "City");
            Area = DbValue.Get<string>(row, "Area");
            Address = DbValue.Get<string>(row, "Address");
            Postalcode = DbValue.Get<string>(row, "Postalcode");
            Phone = DbValue.Get<string>(row, "Phone");
            MobilePhone = DbValue.Get<string>(row, "MobilePhone");
        }
    }
}
