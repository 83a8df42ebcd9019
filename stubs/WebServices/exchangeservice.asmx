<%@ WebService Language="C#" Class="ExchangeService" %>
// Stand-in for tests and the example, not the partner's service: exchangeservice.asmx, the partner's points-exchange
// service that WebReference.ExchangeService and com.sdo.jf.ExchangeService call. Only the score query, add, consume and
// the cancel of a consume are here.
// Seed: merchant "M1001" with secret "EXCHANGE_MERCHANT_KEY"; accounts "acc1001" with 1000 points, "acc1002" with 0;
//   products "G100" at 100 points and "G500" at 500 points each.
// encryptCode = MD5 (FormsAuthentication.HashPasswordForStoringInConfigFile, case ignored) of the arguments that come
//   before it, written one after the other, then the merchant's secret; e.g. querySNDAScore:
//   MD5(userID + merchantID + queryTime + "EXCHANGE_MERCHANT_KEY").
// RetCode (addSNDAScore gives it as a string): 0 done; -1 unknown merchant or wrong encryptCode; -2 unknown account;
//   -3 not enough points; -4 orderID booked already; -5 unknown product or productNum below 1; -6 unknown or cancelled
//   consume order; -7 addScores below 1. querySNDAScore puts the points in RetDesc; consumeSNDAScore gives ConsumeOrderId,
//   which CancelSNDAScoreTrade takes to give the points back.
// Test helper: AddAccount(userID, score) -> false if the account exists.
using System;
using System.Collections.Generic;
using System.Web.Security;
using System.Web.Services;

public class ReturnInfo
{
    public int RetCode;
    public string RetDesc;
    public string ConsumeOrderId;
}

public class ConsumeOrder
{
    public string UserID;
    public int Score;
    public bool Cancelled;
}

[WebService(Namespace = "Score.Web.ExchangeScore")]
public class ExchangeService : WebService
{
    static readonly Dictionary<string, string> merchants = new Dictionary<string, string> { { "M1001", "EXCHANGE_MERCHANT_KEY" } };
    static readonly Dictionary<string, int> products = new Dictionary<string, int> { { "G100", 100 }, { "G500", 500 } };
    static readonly Dictionary<string, int> accounts = new Dictionary<string, int> { { "acc1001", 1000 }, { "acc1002", 0 } };
    static readonly HashSet<string> addOrders = new HashSet<string>();
    static readonly Dictionary<string, ConsumeOrder> consumes = new Dictionary<string, ConsumeOrder>();

    static bool CodeOk(string merchantID, string encryptCode, params object[] args)
    {
        string secret;
        if (merchantID == null || !merchants.TryGetValue(merchantID, out secret)) return false;
        return string.Equals(encryptCode, FormsAuthentication.HashPasswordForStoringInConfigFile(string.Concat(args) + secret, "md5"), StringComparison.OrdinalIgnoreCase);
    }

    static ReturnInfo Ret(int code, string desc)
    {
        return new ReturnInfo { RetCode = code, RetDesc = desc };
    }

    [WebMethod]
    public ReturnInfo querySNDAScore(string userID, string merchantID, string queryTime, string encryptCode)
    {
        if (!CodeOk(merchantID, encryptCode, userID, merchantID, queryTime)) return Ret(-1, "merchant or encryptCode is wrong");
        lock (accounts)
        {
            int score;
            if (userID == null || !accounts.TryGetValue(userID, out score)) return Ret(-2, "no such account");
            return Ret(0, score.ToString());
        }
    }

    [WebMethod]
    public string addSNDAScore(string userID, string merchantID, string orderID, int addScores, string insertTime, string encryptCode, string remark0, string remark1)
    {
        if (!CodeOk(merchantID, encryptCode, userID, merchantID, orderID, addScores, insertTime)) return "-1";
        lock (accounts)
        {
            if (userID == null || !accounts.ContainsKey(userID)) return "-2";
            if (addScores < 1) return "-7";
            if (!addOrders.Add(merchantID + "|" + orderID)) return "-4";
            accounts[userID] += addScores;
            return "0";
        }
    }

    [WebMethod]
    public ReturnInfo consumeSNDAScore(string userID, int userType, string merchantID, string proudctId, int productNum, string insertTime, string userIp, string encryptCode, string remark)
    {
        if (!CodeOk(merchantID, encryptCode, userID, userType, merchantID, proudctId, productNum, insertTime, userIp)) return Ret(-1, "merchant or encryptCode is wrong");
        lock (accounts)
        {
            int price;
            if (userID == null || !accounts.ContainsKey(userID)) return Ret(-2, "no such account");
            if (proudctId == null || !products.TryGetValue(proudctId, out price) || productNum < 1) return Ret(-5, "no such product or number");
            int score = price * productNum;
            if (accounts[userID] < score) return Ret(-3, "not enough points");
            accounts[userID] -= score;
            string id = "CO" + (consumes.Count + 1).ToString("D6");
            consumes[id] = new ConsumeOrder { UserID = userID, Score = score };
            ReturnInfo r = Ret(0, score.ToString());
            r.ConsumeOrderId = id;
            return r;
        }
    }

    [WebMethod]
    public ReturnInfo CancelSNDAScoreTrade(string merchantID, string sndaConsumeOrderId, string cancelTime, string encryptCode)
    {
        if (!CodeOk(merchantID, encryptCode, merchantID, sndaConsumeOrderId, cancelTime)) return Ret(-1, "merchant or encryptCode is wrong");
        lock (accounts)
        {
            ConsumeOrder o;
            if (sndaConsumeOrderId == null || !consumes.TryGetValue(sndaConsumeOrderId, out o) || o.Cancelled) return Ret(-6, "no such consume order");
            o.Cancelled = true;
            accounts[o.UserID] += o.Score;
            ReturnInfo r = Ret(0, o.Score.ToString());
            r.ConsumeOrderId = sndaConsumeOrderId;
            return r;
        }
    }

    [WebMethod]
    public bool AddAccount(string userID, int score)
    {
        lock (accounts)
        {
            if (string.IsNullOrEmpty(userID) || accounts.ContainsKey(userID)) return false;
            accounts[userID] = score;
            return true;
        }
    }
}
