/*
 * Has the same four fields as DataClasses.UserDetail and no logic. The two are separate types, so
 * one cannot be passed where the other is expected.
 */
using System;

namespace Selnotec.www.DatasInfo.DataLayer.DataClasses.UserDetail_New
{
    /// <summary>
    /// 会员资料页中属于表 UserDetail 的部分：生日、爱好和个人简介
    /// </summary>
    public class UserDetailInfo
    {
        public int UserID { get; set; }
        public DateTime Birthday { get; set; }
        public string Interest { get; set; }
        public string SelfIntro { get; set; }
    }
}
