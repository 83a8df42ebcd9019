<%@ WebService Language="C#" Class="Card" %>
// Stand-in for tests and the example, not the shop's service: card.asmx, the gift-card (voucher) service that
// SelnotecXml.Cards.Card calls (Shopping/GiftCards.cs Check_Pay_Card, SelectXmlWebSource, Select_CardIO, Insert_CardIO).
// Seed cards (CardID / password / balance / site it came from / valid until):
//   "C1001" / "111111" / 100 / "union.example" / next year;  "C1002" / "222222" / 20 / "" / next year;
//   "C1003" / "333333" / 50 / "union.example" / expired yesterday.
// Check_Paid_Card(CardID, CardPass, Nab) gives what the card can pay of Nab (its balance at most), 0 for an unknown
//   card, a wrong password or an expired card. Select_Card_WebSource(CardID) gives the card's site ("" if none or unknown).
// Insert_CardIO(CardID, UserID, FormCode, Money, Types, Times) books Money on the card: Types 0 spends it (false past the
//   balance), Types 1 puts it back; false for an unknown card. Select_CardIO(CardID, PassWord) gives the card's IO as
//   DataSet XML (<NewDataSet><CardIO> with CardID, UserID, FormCode, Money, Types, Times), "" for an unknown card or
//   a wrong password. Test helper: AddCard(CardID, PassWord, Balance, Source, Days) -> false if the card exists.
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.Services;

public class GiftCardState
{
    public string PassWord, Source;
    public double Balance;
    public DateTime EndTime;
}

[WebService(Namespace = "http://tempuri.org/")]
public class Card : WebService
{
    static readonly Dictionary<string, GiftCardState> cards = new Dictionary<string, GiftCardState>();
    static readonly DataTable io = new DataTable("CardIO");

    static Card()
    {
        io.Columns.Add("CardID", typeof(string));
        io.Columns.Add("UserID", typeof(int));
        io.Columns.Add("FormCode", typeof(long));
        io.Columns.Add("Money", typeof(double));
        io.Columns.Add("Types", typeof(int));
        io.Columns.Add("Times", typeof(DateTime));
        Add("C1001", "111111", 100, "union.example", 365);
        Add("C1002", "222222", 20, "", 365);
        Add("C1003", "333333", 50, "union.example", -1);
    }

    static bool Add(string cardID, string passWord, double balance, string source, int days)
    {
        lock (cards)
        {
            if (string.IsNullOrEmpty(cardID) || cards.ContainsKey(cardID)) return false;
            cards[cardID] = new GiftCardState { PassWord = passWord, Balance = balance, Source = source ?? "", EndTime = DateTime.Today.AddDays(days) };
            return true;
        }
    }

    static GiftCardState Find(string cardID, string passWord)
    {
        GiftCardState c;
        if (cardID == null || !cards.TryGetValue(cardID, out c)) return null;
        return passWord == null || c.PassWord == passWord ? c : null;
    }

    [WebMethod]
    public double Check_Paid_Card(string CardID, string CardPass, double Nab)
    {
        lock (cards)
        {
            GiftCardState c = Find(CardID, CardPass ?? "");
            if (c == null || c.EndTime < DateTime.Today || Nab <= 0) return 0;
            return Math.Min(c.Balance, Nab);
        }
    }

    [WebMethod]
    public string Select_Card_WebSource(string CardID)
    {
        lock (cards)
        {
            GiftCardState c = Find(CardID, null);
            return c == null ? "" : c.Source;
        }
    }

    [WebMethod]
    public string Select_CardIO(string CardID, string PassWord)
    {
        lock (cards)
        {
            if (Find(CardID, PassWord ?? "") == null) return "";
            DataSet ds = new DataSet();
            ds.Tables.Add(io.Clone());
            foreach (DataRow r in io.Select("CardID='" + CardID.Replace("'", "''") + "'", "Times")) ds.Tables[0].ImportRow(r);
            return ds.GetXml();
        }
    }

    [WebMethod]
    public bool Insert_CardIO(string CardID, int UserID, long FormCode, double Money, int Types, DateTime Times)
    {
        lock (cards)
        {
            GiftCardState c = Find(CardID, null);
            if (c == null || Money <= 0 || (Types != 0 && Types != 1)) return false;
            if (Types == 0 && Money > c.Balance) return false;
            c.Balance += Types == 0 ? -Money : Money;
            io.Rows.Add(CardID, UserID, FormCode, Money, Types, Times);
            return true;
        }
    }

    [WebMethod]
    public bool AddCard(string CardID, string PassWord, double Balance, string Source, int Days)
    {
        return Add(CardID, PassWord, Balance, Source, Days);
    }
}
