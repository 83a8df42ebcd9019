/*
 * Sends one message built from the properties, which must be set before Sending is called. The
 * sender name, subject and body are encoded as UTF-8. Delivery follows the smtp section of the
 * configuration: when it names a pickup directory, the message is written there and MailSmtpServer
 * and the credentials are not used; otherwise it goes to MailSmtpServer with the given user name
 * and password.
 */
using System.Configuration;
using System.Net;
using System.Net.Configuration;
using System.Net.Mail;
using System.Text;

namespace Selnotec.PMethod.Email
{
    /// <summary>
    /// 发送一封邮件（System.Net.Mail）。投递方式以配置 system.net/mailSettings 为准。
    /// </summary>
    public class Send_Email
    {
        public string Body { get; set; }
        public string From { get; set; }
        public string FromName { get; set; }
        public bool HTML { get; set; }
        public string MailSmtpServer { get; set; }
        public string MailValiUsername { get; set; }
        public string MailValiPassword { get; set; }
        public string ReplyTo { get; set; }
        public string Subject { get; set; }
        public string To { get; set; }

        public void Sending()
        {
            using (MailMessage message = new MailMessage())
            {
                message.From = new MailAddress(From, FromName, Encoding.UTF8);
                // Recipients may be separated by commas or semicolons; empty entries are dropped
                // and each address is trimmed, so doubled separators add no recipient.
                foreach (string to in To.Split(new char[] { ',', ';' }, System.StringSplitOptions.RemoveEmptyEntries))
                    message.To.Add(to.Trim());
                if (!string.IsNullOrEmpty(ReplyTo))
                    message.ReplyToList.Add(ReplyTo);
                message.Subject = Subject;
                message.SubjectEncoding = Encoding.UTF8;
                message.Body = Body;
                message.BodyEncoding = Encoding.UTF8;
                message.IsBodyHtml = HTML;
                SmtpClient client = new SmtpClient();
                // Mono 的 SmtpClient 不读配置里的投递方式，这里按配置设好
                SmtpSection smtp = ConfigurationManager.GetSection("system.net/mailSettings/smtp") as SmtpSection;
                if (smtp != null && smtp.DeliveryMethod == SmtpDeliveryMethod.SpecifiedPickupDirectory)
                {
                    client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                    client.PickupDirectoryLocation = smtp.SpecifiedPickupDirectory.PickupDirectoryLocation;
                }
                else
                {
                    client.Host = MailSmtpServer;
                    client.Credentials = new NetworkCredential(MailValiUsername, MailValiPassword);
                }
                // Sent inside the using block, so the message is disposed only after delivery.
                client.Send(message);
            }
        }
    }
}
