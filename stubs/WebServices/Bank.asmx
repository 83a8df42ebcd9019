<%@ WebService Language="C#" Class="Bank" %>
// Stand-in for tests and the example, not the shop's service: Bank.asmx, the members' account ("bank") service that
// SelnotecXml.Banks.Bank calls (Shopping/GiftCards.cs Select_Bank, Select_BankIO).
// Seed: user 1001 paid in 200 and spent 50 (balance 150); user 1002 paid in 30 (balance 30).
// select_Bank(UserID) gives the balance (0 for an unknown user). Select_BankIO(UserID) gives the user's IO as DataSet XML
// (<NewDataSet><BankIO> with UserID, Money, IO (true: paid in, false: spent, as Config.getBankIO reads it), Balance,
// Remark, Times), "" for an unknown user.
// Test helper: AddBankIO(UserID, Money, Remark) books Money (below 0: spent; refused past the balance) -> the new balance or -1.
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.Services;

[WebService(Namespace = "http://tempuri.org/")]
public class Bank : WebService
{
    static readonly DataTable io = new DataTable("BankIO");

    static Bank()
    {
        io.Columns.Add("UserID", typeof(int));
        io.Columns.Add("Money", typeof(double));
        io.Columns.Add("IO", typeof(bool));
        io.Columns.Add("Balance", typeof(double));
        io.Columns.Add("Remark", typeof(string));
        io.Columns.Add("Times", typeof(DateTime));
        Book(1001, 200, "paid in");
        Book(1001, -50, "order 9002");
        Book(1002, 30, "paid in");
    }

    static double Balance(int userID)
    {
        double sum = 0;
        foreach (DataRow r in io.Select("UserID=" + userID)) sum += (bool)r["IO"] ? (double)r["Money"] : -(double)r["Money"];
        return sum;
    }

    static double Book(int userID, double money, string remark)
    {
        lock (io)
        {
            double balance = Balance(userID) + money;
            if (money == 0 || balance < 0) return -1;
            io.Rows.Add(userID, Math.Abs(money), money > 0, balance, remark, DateTime.Now);
            return balance;
        }
    }

    [WebMethod]
    public double select_Bank(int UserID)
    {
        lock (io) return Balance(UserID);
    }

    [WebMethod]
    public string Select_BankIO(int UserID)
    {
        lock (io)
        {
            DataRow[] rows = io.Select("UserID=" + UserID, "Times");
            if (rows.Length == 0) return "";
            DataSet ds = new DataSet();
            ds.Tables.Add(io.Clone());
            foreach (DataRow r in rows) ds.Tables[0].ImportRow(r);
            return ds.GetXml();
        }
    }

    [WebMethod]
    public double AddBankIO(int UserID, double Money, string Remark)
    {
        return Book(UserID, Money, Remark);
    }
}
