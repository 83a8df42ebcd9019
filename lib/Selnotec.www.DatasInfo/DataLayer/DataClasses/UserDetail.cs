/*
 * Plain carrier for a member's birthday, interests and self-introduction. An unset Birthday stays
 * DateTime.MinValue.
 */
using System;

namespace Selnotec.www.DatasInfo.DataLayer.DataClasses
{
    /// <summary>
    /// 表 UserDetail 的一行：会员的生日、爱好和个人简介
    /// </summary>
    public class UserDetail
    {
        public int UserID { get; set; }
        public DateTime Birthday { get; set; }
        public string Interest { get; set; }
        public string SelfIntro { get; set; }
    }
}
