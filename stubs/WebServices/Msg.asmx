<%@ WebService Language="C#" Class="Msg" %>
using System;
using System.Collections.Generic;
using System.Web.Services;

[WebService(Namespace = "http://www.selnotec.com/")]
public class Msg : WebService
{
    static readonly List<string> queue = new List<string>();

    [WebMethod]
    public void AddMsg(string MsgName, string MsgParams, int MsgSrc)
    {
        lock (queue) queue.Add(MsgName + "|" + MsgSrc + "|" + MsgParams);
    }

    [WebMethod]
    public string[] ListMsg()
    {
        lock (queue) return queue.ToArray();
    }
}
