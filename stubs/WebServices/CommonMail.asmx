<%@ WebService Language="C#" Class="CommonMail" %>
// Stand-in for tests and the example, not the shop's service: CommonMail.asmx, the mail queue that
// SelnotecXml.CommonMail.CommonMail calls (Cooperate/tigerjifen.cs: AddMail with the mail and its mail source as ValidateKey).
// State: the queued mails, empty at start. AddMail refuses (SOAP fault) a missing mail, an empty ValidateKey and an
// AimAddr that is not a mail address; a queued mail gets SendDate = now and Status 0.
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
        if (MailObj == null) throw new SoapException("MailObj is missing", SoapException.ClientFaultCode);
        if (string.IsNullOrEmpty(ValidateKey)) throw new SoapException("ValidateKey is empty", SoapException.ClientFaultCode);
        string to = MailObj.AimAddr ?? "";
        int at = to.IndexOf('@');
        if (at < 1 || at == to.Length - 1) throw new SoapException("AimAddr is not a mail address: " + to, SoapException.ClientFaultCode);
        MailObj.SendDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        MailObj.Status = 0;
        lock (queue) queue.Add(new QueuedMail { ValidateKey = ValidateKey, Mail = MailObj });
    }

    [WebMethod]
    public QueuedMail[] ListMail()
    {
        lock (queue) return queue.ToArray();
    }
}
