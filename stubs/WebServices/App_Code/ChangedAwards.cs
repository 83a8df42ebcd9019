// Stand-in for tests and the example, not the shop's service: the awards that members have exchanged
// their points for, shared by AwardsService.asmx (GetNoForm lists those not yet on an order) and
// MemberService.asmx (AwardFollowOrder puts one on an order). Seed: see AwardsService.asmx.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlType(Namespace = "http://www.selnotec.com/")]
public class ChangedAward
{
    public int AutoID;
    public int UserID;
    public string ProductCode;
    public string ProductName;
    public string Sizes;
    public string UNit;
    public int Amount;
    public int Points;
    public int Status;
    public long FormCode;
    public DateTime ChangeTime;
}

public static class ChangedAwards
{
    public static readonly List<ChangedAward> All = new List<ChangedAward>();

    static ChangedAwards()
    {
        Add(1001, "A100", "Prize T-shirt", "L", "pcs", 1, 500, 1);
        Add(1001, "A200", "Prize cap", "F", "pcs", 2, 300, 1);
    }

    public static ChangedAward Add(int userID, string productCode, string productName, string sizes, string unit, int amount, int points, int status)
    {
        lock (All)
        {
            ChangedAward a = new ChangedAward { AutoID = All.Count + 1, UserID = userID, ProductCode = productCode, ProductName = productName,
                Sizes = sizes, UNit = unit, Amount = amount, Points = points, Status = status, ChangeTime = DateTime.Now };
            All.Add(a);
            return a;
        }
    }
}
