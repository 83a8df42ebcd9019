<%@ WebService Language="C#" Class="MemberService" %>
// Stand-in for tests and the example, not the shop's service: MemberService.asmx, the member club service that
// SelnotecXml.Member.MemberService calls (Users/AssessIntegral.cs, Users/Users.cs GetPointRate, Shopping/Prize.cs).
// Seed members: 1001 VIP with 1000 points, 1002 Normal with 0 points, 1003 SVIP with 5000 points.
// Points: each member's balance is its row of table UserPoint in the shop database (web.config DBCONNSTR, the SQL Server
//   stand-in), where the gift-card and partner exchanges and the points auction spend them; adding a member sets that row.
//   The rest (members, levels, rates, discounts, the points history) is kept here in memory.
// Levels: Normal discount 1.00 point rate 1.0, VIP 0.95 / 1.5, SVIP 0.90 / 2.0.
// Keys (MD5 through FormsAuthentication.HashPasswordForStoringInConfigFile, case ignored), with each caller's secret:
//   GetMemberInfo, GetPointIO: MD5(userID + S), S = "YOUR_SP_MD5_KEY" (Prize.cs) or "SP_MD5_KEY_PLACEHOLDER" (Users.cs)
//   GivePointsSimple: MD5(userID + points + S), S = "YOUR_SP_MD5_KEY" (Prize.cs) or "YOUR_POINTS_VERIFY_KEY" (AssessIntegral.cs)
//   AwardFollowOrder: MD5(productCode + formCode + "YOUR_SP_MD5_KEY") (Prize.cs)
// Answers: GetMemberInfo gives null for an unknown member and a SOAP fault for a wrong key;
//   GivePointsSimple gives 1 done, 0 unknown member, -1 wrong key, -2 points would go below 0;
//   AwardFollowOrder puts the first exchanged award of that product that is on no order yet on formCode
//   (Succ; NoAward if there is none; KeyError).
// Read back: GetPointIO (the service's own method, newest first); test helper AddMember(userID, points, level).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web.Configuration;
using System.Web.Security;
using System.Web.Services;
using System.Web.Services.Protocols;

public enum LevelsEnum { Normal, VIP, SVIP }
public enum FollowOrderEnum { Succ, KeyError, NoAward, Failed }

public class MemberInfo
{
    public int UserID;
    public int Points;
    public DateTime PointsExpireTime;
    public LevelsEnum Level;
    public string LevelName;
    public decimal Discount;
    public decimal PointRate;
}

public class PointsIOInfo
{
    public int AutoID;
    public int UserID;
    public int Points;
    public string Remark;
    public DateTime InputTime;
}

[WebService(Namespace = "http://www.selnotec.com/")]
public class MemberService : WebService
{
    static readonly Dictionary<int, MemberInfo> members = new Dictionary<int, MemberInfo>();
    static readonly List<PointsIOInfo> io = new List<PointsIOInfo>();
    static readonly decimal[] discounts = { 1.00m, 0.95m, 0.90m }, rates = { 1.0m, 1.5m, 2.0m };

    static MemberService()
    {
        Add(1001, 1000, 1);
        Add(1002, 0, 0);
        Add(1003, 5000, 2);
    }

    static void Add(int userID, int points, int level)
    {
        lock (members)
        {
            LevelsEnum l = (LevelsEnum)level;
            members[userID] = new MemberInfo { UserID = userID, PointsExpireTime = DateTime.Today.AddYears(1),
                Level = l, LevelName = l.ToString(), Discount = discounts[level], PointRate = rates[level] };
            if (Points("update UserPoint set Points=@Points where UserID=@UserID", userID, points, false) == 0)
                Points("insert into UserPoint (UserID, Points) values (@UserID, @Points)", userID, points, false);
        }
    }

    // Runs sql on table UserPoint with @UserID and @Points: the rows it changed, or (scalar) the number it reads, 0 for none.
    static int Points(string sql, int userID, int points, bool scalar)
    {
        using (SqlConnection conn = new SqlConnection(WebConfigurationManager.AppSettings["DBCONNSTR"]))
        {
            SqlCommand cmd = new SqlCommand(sql, conn);
            cmd.Parameters.Add("@UserID", SqlDbType.Int).Value = userID;
            cmd.Parameters.Add("@Points", SqlDbType.Int).Value = points;
            conn.Open();
            if (!scalar) return cmd.ExecuteNonQuery();
            object value = cmd.ExecuteScalar();
            return value == null || value == DBNull.Value ? 0 : Convert.ToInt32(value);
        }
    }

    static bool KeyOk(string key, string plain, params string[] secrets)
    {
        foreach (string s in secrets)
            if (string.Equals(key, FormsAuthentication.HashPasswordForStoringInConfigFile(plain + s, "md5"), StringComparison.OrdinalIgnoreCase))
                return true;
        return false;
    }

    [WebMethod]
    public MemberInfo GetMemberInfo(int userID, string key)
    {
        if (!KeyOk(key, userID.ToString(), "YOUR_SP_MD5_KEY", "SP_MD5_KEY_PLACEHOLDER"))
            throw new SoapException("key is wrong", SoapException.ClientFaultCode);
        lock (members)
        {
            MemberInfo m;
            if (!members.TryGetValue(userID, out m)) return null;
            m.Points = Points("select Points from UserPoint where UserID=@UserID", userID, 0, true);
            return m;
        }
    }

    [WebMethod]
    public int GivePointsSimple(int userID, int points, string remark, string key)
    {
        if (!KeyOk(key, userID.ToString() + points, "YOUR_SP_MD5_KEY", "YOUR_POINTS_VERIFY_KEY"))
            return -1;
        lock (members)
        {
            MemberInfo m;
            if (!members.TryGetValue(userID, out m)) return 0;
            if (Points("update UserPoint set Points=Points+@Points where UserID=@UserID and Points+@Points>=0", userID, points, false) == 0) return -2;
            io.Add(new PointsIOInfo { AutoID = io.Count + 1, UserID = userID, Points = points, Remark = remark, InputTime = DateTime.Now });
            return 1;
        }
    }

    [WebMethod]
    public PointsIOInfo[] GetPointIO(int userID, int pageSize, int pageNo, string key, out int records, out int pages)
    {
        if (!KeyOk(key, userID.ToString(), "YOUR_SP_MD5_KEY", "SP_MD5_KEY_PLACEHOLDER"))
            throw new SoapException("key is wrong", SoapException.ClientFaultCode);
        lock (members)
        {
            List<PointsIOInfo> mine = io.FindAll(p => p.UserID == userID);
            mine.Reverse();
            if (pageSize < 1) pageSize = 10;
            if (pageNo < 1) pageNo = 1;
            records = mine.Count;
            pages = (records + pageSize - 1) / pageSize;
            int from = Math.Min((pageNo - 1) * pageSize, records);
            return mine.GetRange(from, Math.Min(pageSize, records - from)).ToArray();
        }
    }

    [WebMethod]
    public FollowOrderEnum AwardFollowOrder(string productCode, long formCode, string key)
    {
        if (!KeyOk(key, productCode + formCode, "YOUR_SP_MD5_KEY"))
            return FollowOrderEnum.KeyError;
        lock (ChangedAwards.All)
        {
            ChangedAward a = ChangedAwards.All.Find(x => x.ProductCode == productCode && x.FormCode == 0);
            if (a == null) return FollowOrderEnum.NoAward;
            a.FormCode = formCode;
            return FollowOrderEnum.Succ;
        }
    }

    [WebMethod]
    public void AddMember(int userID, int points, int level)
    {
        if (level < 0 || level > 2) throw new SoapException("level is 0, 1 or 2", SoapException.ClientFaultCode);
        Add(userID, points, level);
    }
}
