<%@ WebService Language="C#" Class="CNCVIPCard" %>
// Stand-in for tests and the example, not the shop's service: CNCVIPCard.asmx, the partner VIP (coupon) card service that
// SelnotecXml.CNCVIPCard.CNCVIPCard calls (Shopping/GiftCards.cs WebCNCVIPCard, UseredCNCVIPCard).
// Seed cards: "CNC0001" and "CNC0002" unused; "CNC0003" used by user 1001; "CNC0004" expired yesterday.
// CheckCNCVIPCard(CardID): 0 the card can be used, 1 no such card, -1 used already or expired.
// UserCNCVIPCard(CardID, UserID) uses the card once for the user: true, or false when CheckCNCVIPCard is not 0.
// Test helpers: AddCNCVIPCard(CardID, Days) -> false if it exists; CardUser(CardID) -> user who used it, 0 unused, -1 unknown.
using System;
using System.Collections.Generic;
using System.Web.Services;

public class VipCardState
{
    public DateTime EndTime;
    public int UsedBy;
    public DateTime UsedTime;
}

[WebService(Namespace = "http://tempuri.org/")]
public class CNCVIPCard : WebService
{
    static readonly Dictionary<string, VipCardState> cards = new Dictionary<string, VipCardState>(StringComparer.OrdinalIgnoreCase);

    static CNCVIPCard()
    {
        Add("CNC0001", 365);
        Add("CNC0002", 365);
        Add("CNC0003", 365);
        cards["CNC0003"].UsedBy = 1001;
        Add("CNC0004", -1);
    }

    static bool Add(string cardID, int days)
    {
        lock (cards)
        {
            if (string.IsNullOrEmpty(cardID) || cards.ContainsKey(cardID)) return false;
            cards[cardID] = new VipCardState { EndTime = DateTime.Today.AddDays(days) };
            return true;
        }
    }

    static int Check(string cardID)
    {
        VipCardState c;
        if (cardID == null || !cards.TryGetValue(cardID.Trim(), out c)) return 1;
        return c.UsedBy != 0 || c.EndTime < DateTime.Today ? -1 : 0;
    }

    [WebMethod]
    public int CheckCNCVIPCard(string CardID)
    {
        lock (cards) return Check(CardID);
    }

    [WebMethod]
    public bool UserCNCVIPCard(string CardID, int UserID)
    {
        lock (cards)
        {
            if (Check(CardID) != 0 || UserID <= 0) return false;
            VipCardState c = cards[CardID.Trim()];
            c.UsedBy = UserID;
            c.UsedTime = DateTime.Now;
            return true;
        }
    }

    [WebMethod]
    public bool AddCNCVIPCard(string CardID, int Days)
    {
        return Add(CardID, Days);
    }

    [WebMethod]
    public int CardUser(string CardID)
    {
        lock (cards)
        {
            VipCardState c;
            return CardID != null && cards.TryGetValue(CardID.Trim(), out c) ? c.UsedBy : -1;
        }
    }
}
