<%@ WebService Language="C#" Class="Msg" %>
// Stand-in for tests and the example, not the shop's service: Msg.asmx, the message queue that
// SelnotecXml.AsyncMsg.Msg calls (Email/EmailSend.cs: AddMsg with a mail template name and its parameters).
// State: the queued messages, empty at start. A message needs a name (else a SOAP fault).
// Read back: ListMsg() (also GET /Msg.asmx/ListMsg) gives every queued message in order.
using System;
using System.Collections.Generic;
using System.Web.Services;
using System.Web.Services.Protocols;

public class MsgItem
{
    public string MsgName;
    public string MsgParams;
    public int MsgSrc;
    public DateTime Time;
}

[WebService(Namespace = "http://www.selnotec.com/")]
public class Msg : WebService
{
    static readonly List<MsgItem> queue = new List<MsgItem>();

    [WebMethod]
    public void AddMsg(string MsgName, string MsgParams, int MsgSrc)
    {
        if (string.IsNullOrEmpty(MsgName)) throw new SoapException("MsgName is empty", SoapException.ClientFaultCode);
        lock (queue) queue.Add(new MsgItem { MsgName = MsgName, MsgParams = MsgParams, MsgSrc = MsgSrc, Time = DateTime.Now });
    }

    [WebMethod]
    public MsgItem[] ListMsg()
    {
        lock (queue) return queue.ToArray();
    }
}
