using System;
using System.Collections.Generic;
using System.Data;
using Selnotec.www.Rules.Activities;
using Selnotec.www.Rules.Admins;
using Selnotec.www.Rules.Cooperate;
using Selnotec.www.Rules.Else;
using Selnotec.www.Rules.Shopping;
using Selnotec.www.Rules.SelnotecXml.Member;
using Selnotec.www.Rules.Struct;
using Selnotec.www.Rules.Users;
using System.Web.Security;

namespace Example
{
    /// <summary>
    /// Calls a few jobs of the library through its public classes, against the stand-ins that run.sh starts.
    /// </summary>
    class Program
    {
        static void Main()
        {
            // The cart as the cookie keeps it, read back and written again.
            List<ShoppingRow> rows = ShoppingCartSerializer.DeserializeShoppingRows("15020200101|2$15020200102|1$bad");
            rows.Add(new ShoppingRow { ProductID = "15020200103", OrderAmount = 3 });
            Console.WriteLine("cart: " + ShoppingCartSerializer.SerializeShoppingRows(rows));

            // Order totals for the back office.
            DataTable orders = new DataTable();
            orders.Columns.Add("Price", typeof(double));
            orders.Columns.Add("Status", typeof(int));
            orders.Rows.Add(199.0, 1);
            orders.Rows.Add(58.5, -1);
            Console.WriteLine("orders: total " + Admins_WebSource.Admins_Order_Money(orders) + ", valid " + Admins_WebSource.Admins_Order_Status_Money(orders) + " in " + Admins_WebSource.Admins_Order_Status_Sum(orders) + " order(s)");

            // A partner request's signature and time stamp.
            Console.WriteLine("md5: " + Md5Util.GetMd5("order=1001&total=199", "GB2312"));
            Console.WriteLine("time: " + ChangeTime.ChangeTime_Data(DateTime.Now));
            Console.WriteLine("json: " + Json.ToJson(orders));

            // Points for a review, granted through the member service (stand-in) and read back.
            AssessIntegral.addIntegral(1002, 30, "review written");
            string key = FormsAuthentication.HashPasswordForStoringInConfigFile("1002YOUR_SP_MD5_KEY", "md5");
            // The database, through the SQL Server stand-in: the click campaign and the warehouse for an address.
            Console.WriteLine("phone 13912345678 valid: " + SecondActivity.CheckPhone("13912345678"));
            Console.WriteLine("click on an unknown campaign: " + SecondActivity.insertactiveuser(new SecondActivity.ActiveUser { Userid = 1002, ActivityCode = "none" }));
            Console.WriteLine("warehouse for an address with none of its own: " + AreaStorehouse.Select("浙江", "杭州", "上城区"));

            Console.WriteLine("member 1002 points: " + new MemberService().GetMemberInfo(1002, key).Points);
        }
    }
}
