<%@ WebService Language="C#" Class="SmsService" %>
// Stand-in for tests and the example, not the shop's service: MobileMsg.asmx, the SMS service that
// SelnotecXml.Sp.Msg.SmsService calls (Cooperate/HP.cs SendActiveMessage).
// Key: Key = MD5(Mobile + "SMS_SERVICE_KEY_PLACEHOLDER") through FormsAuthentication.HashPasswordForStoringInConfigFile.
// State: the sent messages, empty at start. SendMsg refuses (SOAP fault) a wrong key, a mobile number that is not
// 11 digits and an empty text.
// Read back: ListSms() (also GET /MobileMsg.asmx/ListSms) gives every sent message in order.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web.Security;
using System.Web.Services;
using System.Web.Services.Protocols;

public class SmsItem
{
    public string Mobile;
    public string Content;
    public DateTime Time;
}

[WebService(Namespace = "http://tempuri.org/")]
public class SmsService : WebService
{
    static readonly List<SmsItem> sent = new List<SmsItem>();

    [WebMethod]
    public void SendMsg(string Mobile, string Content, string Key)
    {
        if (!string.Equals(Key, FormsAuthentication.HashPasswordForStoringInConfigFile(Mobile + "SMS_SERVICE_KEY_PLACEHOLDER", "md5"), StringComparison.OrdinalIgnoreCase))
            throw new SoapException("Key is wrong", SoapException.ClientFaultCode);
        if (Mobile == null || !Regex.IsMatch(Mobile, @"^\d{11}$")) throw new SoapException("Mobile is not a mobile number", SoapException.ClientFaultCode);
        if (string.IsNullOrEmpty(Content)) throw new SoapException("Content is empty", SoapException.ClientFaultCode);
        lock (sent) sent.Add(new SmsItem { Mobile = Mobile, Content = Content, Time = DateTime.Now });
    }

    [WebMethod]
    public SmsItem[] ListSms()
    {
        lock (sent) return sent.ToArray();
    }
}
