<%@ WebService Language="C#" Class="AwardsService" %>
// Stand-in for tests and the example, not the shop's service: AwardsService.asmx, the awards service that
// SelnotecXml.Awards.AwardsService calls (Shopping/Prize.cs GetNoForm).
// State: the exchanged awards in App_Code/ChangedAwards.cs. Seed: member 1001 holds award A100 (1 x "Prize T-shirt",
// size L, Status 1) and A200 (2 x "Prize cap", Status 1), both on no order yet.
// Key: EncryptStr = MD5("YOUR_SP_MD5_KEY1") as FormsAuthentication.HashPasswordForStoringInConfigFile gives it.
// Test helpers: AddChangedAward(...) -> AutoID; ListChangedAwards(UserID) -> all of the member's awards with their FormCode.
using System;
using System.Collections.Generic;
using System.Web.Security;
using System.Web.Services;
using System.Web.Services.Protocols;

[WebService(Namespace = "http://www.selnotec.com/")]
public class AwardsService : WebService
{
    static List<ChangedAward> Of(int userID, bool onlyWithoutOrder)
    {
        lock (ChangedAwards.All)
            return ChangedAwards.All.FindAll(a => a.UserID == userID && (!onlyWithoutOrder || a.FormCode == 0));
    }

    [WebMethod]
    public ChangedAward[] GetNoForm(int onOff, int UserID, string EncryptStr)
    {
        if (!string.Equals(EncryptStr, FormsAuthentication.HashPasswordForStoringInConfigFile("YOUR_SP_MD5_KEY1", "md5"), StringComparison.OrdinalIgnoreCase))
            throw new SoapException("EncryptStr is wrong", SoapException.ClientFaultCode);
        return Of(UserID, true).ToArray();
    }

    [WebMethod]
    public int AddChangedAward(int UserID, string ProductCode, string ProductName, string Sizes, string Unit, int Amount, int Points, int Status)
    {
        return ChangedAwards.Add(UserID, ProductCode, ProductName, Sizes, Unit, Amount, Points, Status).AutoID;
    }

    [WebMethod]
    public ChangedAward[] ListChangedAwards(int UserID)
    {
        return Of(UserID, false).ToArray();
    }
}
