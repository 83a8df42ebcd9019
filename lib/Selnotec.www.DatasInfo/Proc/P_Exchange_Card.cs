/*
 * Gathers everything needed to mail an exchanged card from one joined query over the exchange
 * record, the card, the exchange item and the member. It fills in the mail template and chooses
 * the recipient.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.Proc
{
    /// <summary>
    /// 积分兑换来的卡（表 P_Exchange_Card）
    /// </summary>
    public static class P_Exchange_Card
    {
        /// <summary>
        /// 备好一次兑换（P_Exchange_Detail.PEDID）要寄给会员的卡的邮件：兑换项目的邮件模板（P_Exchange_Infomation.MailContent，
        /// 其中 {CardNO}、{Password}、{EndTime}、{Name} 换成卡号、密码、有效期、兑换项目名）、标题和邮件来源，收件人为会员的 Email（没有时为登录名）
        /// </summary>
        /// <param name="pedid">兑换记录编号</param>
        /// <param name="cardInfo">卡号|密码</param>
        /// <param name="content">邮件正文</param>
        /// <param name="subject">邮件标题</param>
        /// <param name="aimAddr">收件人</param>
        /// <param name="mailSource">邮件来源（邮件服务的校验键）</param>
        /// <returns>有此兑换记录且有收件地址和邮件来源时为 true</returns>
        public static bool SendCardMail(int pedid, out string cardInfo, out string content, out string subject, out string aimAddr, out string mailSource)
        {
            // Every out value starts as an empty string, so even the false returns leave none of
            // them null.
            cardInfo = content = subject = aimAddr = mailSource = "";
            // The inner joins return no row if the card, item or member behind the exchange is
            // missing; only the first row is used.
            SqlCommand cmd = new SqlCommand("select c.CardNO,c.Password,c.EndTime,i.Name,i.MailSubject,i.MailContent,i.MailSource,u.Email,u.UserName"
                + " from P_Exchange_Detail as d inner join P_Exchange_Card as c on c.PECID=d.PECID"
                + " inner join P_Exchange_Infomation as i on i.PEIID=d.PEIID inner join Users as u on u.UserID=d.UserID where d.PEDID=@PEDID");
            cmd.Parameters.Add("@PEDID", SqlDbType.Int).Value = pedid;
            DataTable dt = new SqlConn().sqlExecute(cmd);
            if (dt.Rows.Count == 0)
                return false;
            DataRow row = dt.Rows[0];
            string cardNO = Convert.ToString(row["CardNO"]), password = Convert.ToString(row["Password"]);
            // A NULL EndTime becomes an empty string, so {EndTime} is replaced with nothing.
            string endTime = row.IsNull("EndTime") ? "" : Convert.ToDateTime(row["EndTime"]).ToString("yyyy-MM-dd");
            cardInfo = cardNO + "|" + password;
            subject = Convert.ToString(row["MailSubject"]);
            // Replace changes every occurrence and matches case exactly; Convert.ToString turns a
            // NULL template into an empty string.
            content = Convert.ToString(row["MailContent"]).Replace("{CardNO}", cardNO).Replace("{Password}", password)
                .Replace("{EndTime}", endTime).Replace("{Name}", Convert.ToString(row["Name"]));
            mailSource = Convert.ToString(row["MailSource"]);
            aimAddr = Convert.ToString(row["Email"]);
            // A blank Email falls back to the login name. The method still returns false when that
            // is also blank or MailSource is blank, with the other out values already filled.
            if (aimAddr.Trim() == "")
                aimAddr = Convert.ToString(row["UserName"]);
            return aimAddr.Trim() != "" && mailSource.Trim() != "";
        }
    }
}
