/*
 * Carries the profile fields a member can edit, a subset of DataClasses.Users without UserName,
 * UserPwd, Answer, LevelID, UserType, source fields or times. It has no logic, and every field
 * starts at its default.
 */
namespace Selnotec.www.DatasInfo.DataLayer.DataClasses.UserDetail_New
{
    /// <summary>
    /// 会员资料页中属于表 Users 的部分：按 UserID 更新的个人资料
    /// </summary>
    public class UserInfo
    {
        public int UserID { get; set; }
        public string TrueName { get; set; }
        public string Email { get; set; }
        public int Sex { get; set; }
        public string Mobile { get; set; }
        public string Phone { get; set; }
        public string Province { get; set; }
        public string City { get; set; }
        public string Area { get; set; }
        public string Address { get; set; }
        public string Postalcode { get; set; }
        public string Vocation { get; set; }
    }
}
