using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.Configuration;
using System.Web.Hosting;
using Selnotec.www.Rules.Email;
using Selnotec.www.Rules.Shopping;
using Selnotec.www.Rules.Struct;
using Selnotec.www.Rules.Users;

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

            // A page request: a new member registers and logs in, and puts two products in the cart cookie.
            StartWeb();
            HttpContext.Current = new HttpContext(new PageRequest("user/reg.aspx"));
            string name = "demo" + DateTime.Now.Ticks + "@mail.example";
            var user = new Selnotec.www.DatasInfo.DataLayer.DataClasses.Users { UserName = name, UserPwd = "secret", Email = name };
            Console.WriteLine("registered: " + Users.Reg(user) + " as user " + user.UserID + ", " + name + " taken: " + Users.Check_UserName(name));
            Console.WriteLine("login " + name + ": " + Login.Select(name, "secret").Rows.Count + " row(s), with a wrong password: " + Login.Select(name, "wrong").Rows.Count + " row(s)");
            new Shopping_Car().AddCat("W1001A,W1002B", 2, "");
            Console.WriteLine("cart cookie: " + HttpContext.Current.Response.Cookies["ShoppingCar"].Value);

            // The registration mail, filled from the site's template.
            EmailSend.UserRegEmail(name);
            Console.WriteLine("registration mail for " + name + " written to " + ((System.Net.Configuration.SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp")).SpecifiedPickupDirectory.PickupDirectoryLocation);
        }

        /// <summary>
        /// Lets System.Web run outside a web server, with the current folder as the site, and keeps
        /// App.config as the configuration after System.Web's first look at web.config.
        /// </summary>
        static void StartWeb()
        {
            AppDomain domain = AppDomain.CurrentDomain;
            domain.SetData(".appPath", PageRequest.Site + Path.DirectorySeparatorChar);
            domain.SetData(".appVPath", "/");
            domain.SetData(".hostingVirtualPath", "/");
            domain.SetData(".hostingInstallDir", Path.GetDirectoryName(typeof(object).Assembly.Location));
            FieldInfo field = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
            object clientConfig = field.GetValue(null);
            WebConfigurationManager.GetSection("system.web/httpCookies");
            field.SetValue(null, clientConfig);
        }
    }

    /// <summary>
    /// A page request on the web site's root (www/ in the repository), so that Server.MapPath finds the site's files.
    /// </summary>
    class PageRequest : SimpleWorkerRequest
    {
        public static readonly string Site = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "www"));

        public PageRequest(string page) : base("/", Site + Path.DirectorySeparatorChar, page, "", new StringWriter()) { }

        public override string GetServerName() { return "www.selnotec.com"; }
        public override string MapPath(string virtualPath) { return Path.Combine(Site, virtualPath.TrimStart('/')); }
    }
}
