<%@ WebService Language="C#" Class="MsgWeb" %>
// Stand-in for tests and the example, not the shop's service: MsgWeb.asmx, the web message queue that
// SelnotecXml.AsyncMsgWeb.MsgWeb calls (Email/EmailSend.cs EmailSend_SubmitOrder: AddMsg with a mail template name and the order code).
// State: the queued messages, empty at start. A message needs a name (else a SOAP fault).
// Read back: ListMsg() (also GET /MsgWeb.asmx/ListMsg) gives every queued message in order.
using System;
using System.Collections.Generic;
using System.Web.Services;
using System.Web.Services.Protocols;

public class MsgWebItem
{
    public string MsgName;
    public string MsgParams;
    public int MsgSrc;
    public DateTime Time;
}

[WebService(Namespace = "http://www.selnotec.com/MsgWeb/")]
public class MsgWeb : WebService
{
    static readonly List<MsgWebItem> queue = new List<MsgWebItem>();

    [WebMethod]
    public void AddMsg(string MsgName, string MsgParams, int MsgSrc)
    {
        if (string.IsNullOrEmpty(MsgName)) throw new SoapException("MsgName is empty", SoapException.ClientFaultCode);
        lock (queue) queue.Add(new MsgWebItem { MsgName = MsgName, MsgParams = MsgParams, MsgSrc = MsgSrc, Time = DateTime.Now });
    }

    [WebMethod]
    public MsgWebItem[] ListMsg()
    {
        lock (queue) return queue.ToArray();
    }
}
