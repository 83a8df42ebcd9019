using System;
using System.Collections.Generic;
using System.Data;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.Configuration;
using System.Web.Hosting;
using Selnotec.www.Rules.Activities;
using Selnotec.www.Rules.Admins;
using Selnotec.www.Rules.Cooperate;
using Selnotec.www.Rules.Else;
using Selnotec.www.Rules.Email;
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
            HttpContext.Current = new HttpContext(new PageRequest("user/reg.aspx"));
            HttpContext.Current.Request.Cookies.Add(new HttpCookie("WebSourceId", "3"));
            string name = "demo" + DateTime.Now.Ticks + "@mail.example";
            Console.WriteLine(name + " taken: " + Users.Check_UserName(name));
            var user = new Selnotec.www.DatasInfo.DataLayer.DataClasses.Users { UserName = name, UserPwd = "secret", Email = name };
            Console.WriteLine("registered: " + Users.Reg(user) + " as user " + user.UserID + ", " + name + " taken: " + Users.Check_UserName(name));
            new Shopping_Car().AddCat("W1001A,W1002B", 2, "");
            Console.WriteLine("cart cookie: " + HttpContext.Current.Response.Cookies["ShoppingCar"].Value);
            // A partner's user arrives with an e-mail: registered with a random password, bound to the partner and logged in.
            string partnerEmail = "partner" + DateTime.Now.Ticks + "@mail.example";
            Console.WriteLine("partner user " + partnerEmail + " logged in: " + HP.RegOrLogin(partnerEmail, "example-partner", "")
                + " as user " + HttpContext.Current.Response.Cookies["UserLogin"]["UserID"] + ", bound: " + HP.GetCooperateVSUser(partnerEmail, "example-partner").Rows.Count);
            // The full-text search (stand-in service): shirts among the women's clothes, dearest first, two a page, with the facets.
            var found = new Selnotec.www.Rules.LuceneSearch.LuceneSearchService().SearchResult(new Selnotec.Services.LuceneSearch.SearchParaInfo { KeyWord = "衬衫", CategoryId = "1", SortValue = Selnotec.Services.LuceneSearch.SortValueEnum.PriceDesc, FacetOpen = true, RowsCount = 2, Page = 1 });
            Console.WriteLine("search 衬衫: " + found.SolrResult.TotalCount + " found, page 1: " + string.Join(", ", found.ProductStyle.ConvertAll(p => p.Product.ProductId + " " + p.Product.ProductName))
                + "; colours: " + string.Join(", ", found.FilterResult[0].FilterItemInfoList.ConvertAll(i => i.FilterItemName + " " + i.Count)));

            // Products: a category with a style in two colours and a review; the category's listing and the review read back.
            int cate = 700000 + (int)(DateTime.Now.Ticks % 100000L);
            string shirt = "E" + cate + "W", shirtBlue = "E" + cate + "B";
            var productSql = new System.Data.SqlClient.SqlCommand("insert into w_ProductCategorys (PCID, CategoryName, ParentID) values (@cate, N'衬衫', 0); insert into w_CateSelect (PCID, w_P_PCID) values (@cate, @cate);"
                + " insert into Product (ProductCode, ProductName, VPrice, Price, LatestIsOnTime) values (@p1, N'条纹衬衫 白', 199, 128, getdate()), (@p2, N'条纹衬衫 蓝', 199, 118, getdate());"
                + " insert into w_ProductsAndCategorys (ProductCode, PCID) values (@p1, @cate), (@p2, @cate);"
                + " insert into N_Style_Infomation (StyleID, Name) values (@cate, N'条纹衬衫'); insert into N_Style_Product (StyleID, ProductCode, SortVal) values (@cate, @p1, 2), (@cate, @p2, 1);"
                + " insert into N_Style_Assess (ProductCode, UserID, UserName, Title, Content, Colligation, Size) values (@p1, -9, 'guest', N'合身', N'面料舒服', 5, 'M')");
            productSql.Parameters.AddWithValue("@cate", cate);
            productSql.Parameters.AddWithValue("@p1", shirt);
            productSql.Parameters.AddWithValue("@p2", shirtBlue);
            new Selnotec.PMethod.Sql.SqlConn().sqlUpdate(productSql);
            var listing = new Selnotec.Services.Products.ForSale.DTO.SearchParamDTO { CategoryId = cate, PageIndex = 1, PageSize = 20, SortType = 1 };
            foreach (var item in new Selnotec.www.Rules.Product.ProductList().Search(listing))
                Console.WriteLine("category " + cate + ": " + item.Product.ProductId + " " + item.Product.ProductName + " at " + item.Product.SellPrice + " (style " + item.Style.Name + ")");
            int reviews = 0;
            foreach (DataRow review in Selnotec.www.Rules.Product.w_ProductComments.SelectCommentsByPage(shirt, 1, 10, ref reviews).Rows)
                Console.WriteLine("review of " + shirt + ": " + review["Title"] + ", " + review["Content"] + " (" + review["Colligation"] + "/5, " + reviews + " in all)");
            // A flash sale with one piece on sale now: the new user signs up (twice), reads the campaign and takes the piece.
            var flashSql = new System.Data.SqlClient.SqlCommand("insert into w_SecondKill_Campaign (CampaignName, StartTime, EndTime) values (N'秒杀', @from, @to); select scope_identity()");
            flashSql.Parameters.AddWithValue("@from", DateTime.Now.AddMinutes(-5));
            flashSql.Parameters.AddWithValue("@to", DateTime.Now.AddHours(1));
            int campaign = Convert.ToInt32(new Selnotec.PMethod.Sql.SqlConn().sqlExecute(flashSql).Rows[0][0]);
            var pieceSql = new System.Data.SqlClient.SqlCommand("insert into w_SecondKill_Product (CampaignId, Xuhao, ProductCode, ProductDescribe, StartTime, Amount) values (@c, 1, 'W1001A', N'衬衫|一件', @from, 1)");
            pieceSql.Parameters.AddWithValue("@c", campaign);
            pieceSql.Parameters.AddWithValue("@from", DateTime.Now.AddMinutes(-1));
            new Selnotec.PMethod.Sql.SqlConn("DBCONNSTR_SecondActivity", true).sqlUpdate(pieceSql);
            Console.WriteLine("flash sale " + campaign + " sign-up: " + SecondKill.SignUp(user.UserID, name, campaign) + ", again: " + SecondKill.SignUp(user.UserID, name, campaign));
            Console.WriteLine("flash sale: " + SecondKill.InitCampaign(campaign));
            int pid = int.Parse(SecondKill.ProductInfo(campaign).Split('"')[1]);
            Console.WriteLine("take it: " + SecondKill.DoSecondKill(user.UserID, campaign, pid) + ", order right: " + SecondKill.IsCreateOrderForm(campaign, user.UserID) + ", winners: " + SecondKill.GetUser(campaign, 0));
            // The cart priced with a promotion held in the database: 30 off when the shirt's lines reach 200.
            var promoSql = new System.Data.SqlClient.SqlCommand("insert into Product (ProductCode, ProductName, Price) values (@p, N'衬衫', 120);"
                + " insert into Clothes (ClothesCode, ProductCode, Size, ForOrder) values (@p + 'M', @p, 'M', 5);"
                + " insert into Promotion (PromotionID, Name, PromotionType, BeginTime, EndTime) values (@p, N'满200减30', 'Reach', @from, @to);"
                + " insert into PromotionTier (PromotionID, MinMoney, Discount) values (@p, 200, 30);"
                + " insert into PromotionProduct (PromotionID, ProductCode) values (@p, @p)");
            promoSql.Parameters.AddWithValue("@p", "X" + DateTime.Now.Ticks % 100000000);
            promoSql.Parameters.AddWithValue("@from", DateTime.Now.AddDays(-1));
            promoSql.Parameters.AddWithValue("@to", DateTime.Now.AddDays(1));
            new Selnotec.PMethod.Sql.SqlConn().sqlUpdate(promoSql);
            HttpContext.Current.Request.Cookies.Set(new HttpCookie("ShoppingCar", promoSql.Parameters["@p"].Value + "M|2"));
            var cart = new Cart(false, 10, "");
            Console.WriteLine("cart with a promotion: " + cart.GetShoppingCarMoneyAndCount()["总金额"].ToString("0.00") + " after " + cart.GetCartReachDiscount().ToString("0.00") + " off, freight " + cart.GetFreight().ToString("0.00"));

            // Categories: a small tree, the cart's product put into its leaf, and the paths to the top.
            var cateSql = new System.Data.SqlClient.SqlCommand("insert into w_ProductCategorys (PCID, CategoryName, ParentID, ProCate) values (@root, N'女装', 0, 'nvzhuang'), (@root + 1, N'上衣', @root, NULL), (@root + 2, N'T恤', @root + 1, 'txu')");
            cateSql.Parameters.AddWithValue("@root", 901);
            new Selnotec.PMethod.Sql.SqlConn().sqlUpdate(cateSql);
            Selnotec.www.Rules.ProductCategory.w_ProductCategory.UpdateCategoryWays("W1001A", "903");
            Console.WriteLine("category 903: " + Selnotec.www.Rules.ProductCategory.w_ProductsAndCategorys.Select_CateParents(903) + ", link: " + Selnotec.www.Rules.ProductCategory.w_ProductsAndCategorys.Select_CateParents(903, 0));
            Console.WriteLine("W1001A in: " + Selnotec.www.Rules.ProductCategory.w_ProductCategory.GetCategoryWays("W1001A").Tables[0].Rows[0]["CatePath"]);

            // An order of the new user: its detail lines with the gift pack, saved, read back, and reported to the referring affiliate (the outbound recorder).
            long formCode = 8000000000L + DateTime.Now.Ticks % 1000000000L;
            var orderSql = new System.Data.SqlClient.SqlCommand("insert into OrderForm (FormCode, UserID, UserName, Price, TransferPrice, HouseCode, PostTime) values (@code, @user, @name, 160, 10, '0101', getdate())");
            orderSql.Parameters.AddWithValue("@code", formCode);
            orderSql.Parameters.AddWithValue("@user", user.UserID);
            orderSql.Parameters.AddWithValue("@name", name);
            new Selnotec.PMethod.Sql.SqlConn().sqlUpdate(orderSql);
            var lines = new System.Collections.ArrayList { new Selnotec.www.DatasInfo.DataLayer.DataClasses.OrderDetail { FormCode = formCode, ProductCode = "W1001A", ProductName = "衬衫", Unit = "件", OrderAmount = 2, SellPrice = 80, SuitCode = "0" } };
            Shopping_Car.Shopping_Step6_Pack(ref lines, 2, 1, formCode);
            foreach (Selnotec.www.DatasInfo.DataLayer.DataClasses.OrderDetail line in lines)
                Selnotec.www.DatasInfo.DataLayer.DBOper.OrderDetail1.Insert(line);
            var order = OrderForm1.Select(formCode);
            Console.WriteLine("order " + order.FormCode + " of " + order.UserName + ": " + order.Price + " + delivery " + order.TransferPrice + ", lines:");
            foreach (DataRow line in OrderForm.select_OrderDetail(formCode).Rows)
                Console.WriteLine("  " + line["ProductCode"] + " " + line["ProductName"] + " x" + line["OrderAmount"] + " at " + Convert.ToDouble(line["SellPrice"]));
            Console.WriteLine("order " + (formCode + 1) + " found: " + (OrderForm1.Select(formCode + 1) != null));
            HttpContext.Current.Request.Cookies.Add(new HttpCookie("WebSource", "payease$M42"));
            WebSourceCookie.payease_Send(order);
            Console.WriteLine("affiliate postback: " + new System.Net.WebClient().DownloadString("http://127.0.0.1:18081/requests?find=ORDERID=" + formCode).Trim());

            // Gift card: one of 100 checked with its password and with a wrong one; the gift rules that a cart of two W1001A meets.
            string card = "EX" + DateTime.Now.Ticks;
            var giftSql = new System.Data.SqlClient.SqlCommand("insert into GiftCard (CardID, CardPass, Balance, EndTime) values (@card, @pass, 100, @end);"
                + " declare @rule int; insert into SP_Rules (RulesName, MinQty, MinMoney) values (N'买两件送袜子', 2, 100); set @rule = scope_identity();"
                + " insert into SP_Rules_Product (RulesID, ProductCode) values (@rule, 'W1001'); insert into SP_Rules_Largess (RulesID, ProductID, Price) values (@rule, 'G9001M', 1)");
            giftSql.Parameters.AddWithValue("@card", card);
            giftSql.Parameters.AddWithValue("@pass", Selnotec.Card.PassWord.EncryptPW(card, "123456"));
            giftSql.Parameters.AddWithValue("@end", DateTime.Now.AddYears(1));
            new Selnotec.PMethod.Sql.SqlConn().sqlUpdate(giftSql);
            Console.WriteLine("gift card " + card + ": balance " + GiftCards.Check_Card(card, "123456").CardBalance + ", with a wrong password: " + GiftCards.Check_Card(card, "654321").ErroInfo);
            var giftCart = new[] { new Selnotec.SalePromotion.StaticClass.Product { ProductID = "W1001A", Qty = 2, Price = "80" } };
            Console.WriteLine("gift rules: " + API.WebRulesList(giftCart, null, "").Replace("\n", ""));

            // Log in with the new account, then with a wrong password.
            Console.WriteLine("login " + name + ": " + Login.Select(name, "secret").Rows.Count + " row(s), with a wrong password: " + Login.Select(name, "wrong").Rows.Count + " row(s)");

            // Clothes college: a type, an article published in it, and the type's first page of articles.
            string typeName = "styling" + DateTime.Now.Ticks;
            Selnotec.www.Rules.ClothesCollege.ClothesCollegeBL.InsTypeDB("0", typeName, "how to wear it");
            string cid = Selnotec.www.Rules.ClothesCollege.SchoolBL.GetAllTypeDB().Select("CName='" + typeName + "'")[0]["CID"].ToString();
            string body = Selnotec.www.Rules.ClothesCollege.ClothesCollegeBL.ValidateInputDB("<p>Pair a white shirt with  dark trousers.</p>", 500);
            Console.WriteLine("article published: " + Selnotec.www.Rules.ClothesCollege.ClothesCollegeBL.InsContentDB(cid, "white-shirt", "White shirt", body));
            int articles = 0;
            foreach (DataRow article in Selnotec.www.Rules.ClothesCollege.SchoolBL.ContentDBByTypeID(cid, 1, 10, ref articles).Rows)
                Console.WriteLine("article " + article["CTLID"] + ": " + article["CTLName"] + " (" + articles + " in " + typeName + ")");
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
