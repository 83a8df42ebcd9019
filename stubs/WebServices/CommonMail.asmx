<%@ WebService Language="C#" Class="CommonMail" %>
// Stand-in for tests and the example, not the shop's service: CommonMail.asmx, the mail queue that
// SelnotecXml.CommonMail.CommonMail calls (Cooperate/tigerjifen.cs: AddMail with the mail and its mail source as ValidateKey).
// State: the queued mails, empty at start. AddMail refuses (SOAP fault) a missing mail, an empty ValidateKey and an
// AimAddr that is not a mail address; a queued mail gets SendDate = now and Status 0.
// AddMailList queues the mail once for each address in AimAddr (split on ";" or ","), with AddMail's checks on each;
// when one address is refused, none is queued.
// Read back: ListMail() (also GET /CommonMail.asmx/ListMail) gives every queued mail in order with its ValidateKey.
using System;
using System.Collections.Generic;
using System.Web.Services;
using System.Web.Services.Protocols;

public class MailModel
{
    public string Subject;
    public string Content;
    public string ReplyAddr;
    public string ShowAddr;
    public string AimAddr;
    public bool IsHtml;
    public string SendDate;
    public int Status;
}

public class QueuedMail
{
    public string ValidateKey;
    public MailModel Mail;
}

[WebService(Namespace = "http://www.shop.example/")]
public class CommonMail : WebService
{
    static readonly List<QueuedMail> queue = new List<QueuedMail>();

    [WebMethod]
    public void AddMail(MailModel MailObj, string ValidateKey)
    {
        Check(MailObj, ValidateKey, MailObj == null ? null : MailObj.AimAddr);
        lock (queue) queue.Add(Queued(MailObj, ValidateKey, MailObj.AimAddr));
    }

    [WebMethod]
    public void AddMailList(MailModel MailObj, string ValidateKey)
    {
        string[] addresses = Array.ConvertAll((MailObj == null ? "" : MailObj.AimAddr ?? "").Split(new char[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries), a => a.Trim());
        if (addresses.Length == 0) addresses = new string[] { "" };   // no address: refused as AddMail refuses it
        foreach (string to in addresses) Check(MailObj, ValidateKey, to);
        lock (queue) foreach (string to in addresses) queue.Add(Queued(MailObj, ValidateKey, to));
    }

    static void Check(MailModel mail, string validateKey, string to)
    {
        if (mail == null) throw new SoapException("MailObj is missing", SoapException.ClientFaultCode);
        if (string.IsNullOrEmpty(validateKey)) throw new SoapException("ValidateKey is empty", SoapException.ClientFaultCode);
        to = to ?? "";
        int at = to.IndexOf('@');
        if (at < 1 || at == to.Length - 1) throw new SoapException("AimAddr is not a mail address: " + to, SoapException.ClientFaultCode);
    }

    static QueuedMail Queued(MailModel mail, string validateKey, string to)
    {
        MailModel copy = new MailModel { Subject = mail.Subject, Content = mail.Content, ReplyAddr = mail.ReplyAddr, ShowAddr = mail.ShowAddr, AimAddr = to, IsHtml = mail.IsHtml };
        copy.SendDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        copy.Status = 0;
        return new QueuedMail { ValidateKey = validateKey, Mail = copy };
    }

    [WebMethod]
    public QueuedMail[] ListMail()
    {
        lock (queue) return queue.ToArray();
    }
}
