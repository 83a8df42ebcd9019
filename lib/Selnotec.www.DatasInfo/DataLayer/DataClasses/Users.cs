/*
 * Maps a member row to typed fields. The empty constructor builds a member in code, and the
 * DataRow constructor reads one from query results. Every column passes through DbValue.Get, so a
 * select of only some columns is allowed: the rest stay null, 0 or DateTime.MinValue. Numeric
 * codes such as Sex, LevelID, UserType and WebSourceID are kept as raw ints with no range check.
 */
using System;
using System.Data;

namespace Selnotec.www.DatasInfo.DataLayer.DataClasses
{
    /// <summary>
    /// 表 Users 的一行：会员
    /// </summary>
    public class Users
    {
        public int UserID { get; set; }
        public string UserName { get; set; }
        public string UserPwd { get; set; }
        public string Email { get; set; }
        public string TrueName { get; set; }
        public int Sex { get; set; }
        public string Mobile { get; set; }
        public string Phone { get; set; }
        public string Province { get; set; }
        public string City { get; set; }
        public string Area { get; set; }
        public string Address { get; set; }
        public string Postalcode { get; set; }
        public string Vocation { get; set; }
        public string Answer { get; set; }
        /// <summary>
        /// 会员等级：0 普通，1 VIP，2 SVIP
        /// </summary>
        public int LevelID { get; set; }
        public int UserType { get; set; }
        /// <summary>
        /// 注册时的推广来源（WebSource 表的编号）
        /// </summary>
        public int WebSourceID { get; set; }
        public string WebSourceUserName { get; set; }
        public string WebSourceSon_UserName { get; set; }
        public DateTime RegTime { get; set; }
        public DateTime LastLogin { get; set; }

        public Users()
        {
        }

        public Users(DataRow row)
        {
            UserID = DbValue.Get<int>(row, "UserID");
            UserName = DbValue.Get<string>(row, "UserName");
            // UserPwd is copied exactly as the column holds it; nothing here transforms it.
            UserPwd = DbValue.Get<string>(row, "UserPwd");
            Email = DbValue.Get<string>(row, "Email");
            TrueName = DbValue.Get<string>(row, "TrueName");
            Sex = DbValue.Get<int>(row, "Sex");
            Mobile = DbValue.Get<string>(row, "Mobile");
            Phone = DbValue.Get<string>(row, "Phone");
            Province = DbValue.Get<string>(row, "Province");
            City = DbValue.Get<string>(row, "City");
            Area = DbValue.Get<string>(row, "Area");
            Address = DbValue.Get<string>(row, "Address");
            Postalcode = DbValue.Get<string>(row, "Postalcode");
            Vocation = DbValue.Get<string>(row, "Vocation");
            Answer = DbValue.Get<string>(row, "Answer");
            // A missing or NULL LevelID gives 0, the same value as an ordinary member.
            LevelID = DbValue.Get<int>(row, "LevelID");
            UserType = DbValue.Get<int>(row, "UserType");
            // WebSourceID 0 stands both for a stored 0 and for an absent or NULL column, and
            // DbValue.Get does not tell them apart.
            WebSourceID = DbValue.Get<int>(row, "WebSourceID");
            WebSourceUserName = DbValue.Get<string>(row, "WebSourceUserName");
            WebSourceSon_UserName = DbValue.Get<string>(row, "WebSourceSon_UserName");
            // A NULL time and an absent column both read as DateTime.MinValue.
            RegTime = DbValue.Get<DateTime>(row, "RegTime");
            LastLogin = DbValue.Get<DateTime>(row, "LastLogin");
        }
    }
}
