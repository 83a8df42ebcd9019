<%@ WebService Language="C#" Class="Users" %>
// Stand-in for tests and the example, not the shop's service: users.asmx, the user-name register that
// SelnotecXml.Users.Users calls (Users/Login.cs Check_UserName: a name is free only if this service does not hold it).
// Seed user names: "xmluser1", "xmluser2" (names compare without case).
// Check_UserName(UserName) is true when the name is taken. Test helper: AddUser(UserName) -> false if it was there already.
using System;
using System.Collections.Generic;
using System.Web.Services;

[WebService(Namespace = "http://tempuri.org/")]
public class Users : WebService
{
    static readonly HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "xmluser1", "xmluser2" };

    [WebMethod]
    public bool Check_UserName(string UserName)
    {
        lock (names) return UserName != null && names.Contains(UserName.Trim());
    }

    [WebMethod]
    public bool AddUser(string UserName)
    {
        lock (names) return !string.IsNullOrEmpty(UserName) && names.Add(UserName.Trim());
    }
}
