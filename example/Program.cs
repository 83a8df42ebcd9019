using System;
using System.Collections.Generic;
using System.Data;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.Configuration;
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

            // A page request: the affiliate source and the cart live in its cookies.
            StartWeb();
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://www.selnotec.com/user/reg.aspx", ""), new HttpResponse(new StringWriter()));
            HttpContext.Current.Request.Cookies.Add(new HttpCookie("WebSourceId", "3"));
            string name = "demo" + DateTime.Now.Ticks + "@mail.example";
            Console.WriteLine(name + " taken: " + Users.Check_UserName(name));
            var user = new Selnotec.www.DatasInfo.DataLayer.DataClasses.Users { UserName = name, UserPwd = "secret", Email = name };
            Console.WriteLine("registered: " + Users.Reg(user) + " as user " + user.UserID + ", " + name + " taken: " + Users.Check_UserName(name));
            new Shopping_Car().AddCat("W1001A,W1002B", 2, "");
            Console.WriteLine("cart cookie: " + HttpContext.Current.Response.Cookies["ShoppingCar"].Value);
        }

        /// <summary>
        /// Lets System.Web run outside a web server, with the current folder as the site, and keeps
        /// App.config as the configuration after System.Web's first look at web.config.
        /// </summary>
        static void StartWeb()
        {
            AppDomain domain = AppDomain.CurrentDomain;
            domain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            domain.SetData(".appVPath", "/");
            domain.SetData(".hostingVirtualPath", "/");
            domain.SetData(".hostingInstallDir", Path.GetDirectoryName(typeof(object).Assembly.Location));
            FieldInfo field = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
            object clientConfig = field.GetValue(null);
            WebConfigurationManager.GetSection("system.web/httpCookies");
            field.SetValue(null, clientConfig);
        }
    }
}
