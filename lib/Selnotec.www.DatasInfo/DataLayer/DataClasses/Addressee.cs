namespace Selnotec.www.DatasInfo.DataLayer.DataClasses
{
    /// <summary>
    /// 表 Addressee 的一行：会员的收件人地址
    /// </summary>
    public class Addressee
    {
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
    }
}
