<%@ WebService Language="C#" Class="GiveGift" %>
// Stand-in for tests and the example, not the shop's service: GiveGift.asmx, the gift-card hand-out service that
// SelnotecXml.GiveGift.GiveGift calls (Shopping/GiftCards.cs GetGiftCard, Users/Users.cs Update_UserInfo_GiftXml).
// Seed card pools (pool number: card / password): pool 1: "GC1001"/"p1001", "GC1002"/"p1002";
//   pool 3 (activity 3, Config.activeID): "GC3001"/"p3001", "GC3002"/"p3002". Each card is handed out once.
// Keys (MD5 through FormsAuthentication.HashPasswordForStoringInConfigFile, case ignored):
//   GetCardAndPwd: Key = MD5("YOUR_GIFT_SERVICE_KEY");  SendMessage: Key = MD5("SP_MD5_KEY_PLACEHOLDER" + ActiveID + Mobile).
// GetCardAndPwd(MarkNum, Key) hands out the next card of pool MarkNum; null when the pool is empty or unknown; a SOAP
//   fault for a wrong key.
// SendMessage(ActiveID, Mobile, UserID, MsgContent, MsgType, Key, IsResend) hands the next card of pool ActiveID to the
//   mobile and sends it MsgContent with {0} = card and {1} = password: 1 sent; 2 that mobile has had its card for the
//   activity already (IsResend != 0 sends the same card again: 1); 0 no card left; -1 wrong key.
// Read back: ListSent() (also GET /GiveGift.asmx/ListSent) gives the messages sent; CardsLeft(Pool) the cards still there.
// Test helper: AddGiftCard(Pool, CardNo, CardPwd).
using System;
using System.Collections.Generic;
using System.Web.Security;
using System.Web.Services;
using System.Web.Services.Protocols;

public class GCardPwd
{
    public string CardNo;
    public string CardPwd;
}

public class GiftSms
{
    public int ActiveID;
    public string Mobile;
    public int UserID;
    public string CardNo;
    public string Content;
    public DateTime Time;
}

[WebService(Namespace = "http://tempuri.org/")]
public class GiveGift : WebService
{
    static readonly Dictionary<int, Queue<GCardPwd>> pools = new Dictionary<int, Queue<GCardPwd>>();
    static readonly Dictionary<string, GCardPwd> given = new Dictionary<string, GCardPwd>();
    static readonly List<GiftSms> sent = new List<GiftSms>();

    static GiveGift()
    {
        Add(1, "GC1001", "p1001");
        Add(1, "GC1002", "p1002");
        Add(3, "GC3001", "p3001");
        Add(3, "GC3002", "p3002");
    }

    static void Add(int pool, string cardNo, string cardPwd)
    {
        lock (pools)
        {
            if (!pools.ContainsKey(pool)) pools[pool] = new Queue<GCardPwd>();
            pools[pool].Enqueue(new GCardPwd { CardNo = cardNo, CardPwd = cardPwd });
        }
    }

    static GCardPwd Take(int pool)
    {
        Queue<GCardPwd> q;
        return pools.TryGetValue(pool, out q) && q.Count > 0 ? q.Dequeue() : null;
    }

    static bool KeyOk(string key, string plain)
    {
        return string.Equals(key, FormsAuthentication.HashPasswordForStoringInConfigFile(plain, "md5"), StringComparison.OrdinalIgnoreCase);
    }

    [WebMethod]
    public int SendMessage(int ActiveID, string Mobile, int UserID, string MsgContent, int MsgType, string Key, int IsResend)
    {
        if (!KeyOk(Key, "SP_MD5_KEY_PLACEHOLDER" + ActiveID + Mobile)) return -1;
        lock (pools)
        {
            string who = ActiveID + "|" + Mobile;
            GCardPwd card;
            if (given.TryGetValue(who, out card))
            {
                if (IsResend == 0) return 2;
            }
            else
            {
                card = Take(ActiveID);
                if (card == null) return 0;
                given[who] = card;
            }
            string text = (MsgContent ?? "").Replace("{0}", card.CardNo).Replace("{1}", card.CardPwd);
            sent.Add(new GiftSms { ActiveID = ActiveID, Mobile = Mobile, UserID = UserID, CardNo = card.CardNo, Content = text, Time = DateTime.Now });
            return 1;
        }
    }

    [WebMethod]
    public GCardPwd GetCardAndPwd(int MarkNum, string Key)
    {
        if (!KeyOk(Key, "YOUR_GIFT_SERVICE_KEY")) throw new SoapException("Key is wrong", SoapException.ClientFaultCode);
        lock (pools) return Take(MarkNum);
    }

    [WebMethod]
    public GiftSms[] ListSent()
    {
        lock (pools) return sent.ToArray();
    }

    [WebMethod]
    public int CardsLeft(int Pool)
    {
        lock (pools)
        {
            Queue<GCardPwd> q;
            return pools.TryGetValue(Pool, out q) ? q.Count : 0;
        }
    }

    [WebMethod]
    public void AddGiftCard(int Pool, string CardNo, string CardPwd)
    {
        if (string.IsNullOrEmpty(CardNo)) throw new SoapException("CardNo is empty", SoapException.ClientFaultCode);
        Add(Pool, CardNo, CardPwd);
    }
}
