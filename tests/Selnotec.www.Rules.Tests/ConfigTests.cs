/*
 * Checks Config's static helpers and MultiClass's list-page state against simulated requests.
 * Config derives the domain, site address and HTTPS choice from the host of the current request,
 * and builds photo folders and URLs from a product code. It also formats prices and money and
 * masks contact strings. MultiClass reads its state from the list URL and writes it back. Each
 * test sets the request first, because the Config values read afterwards change with that
 * request's host.
 */
using System;
using System.IO;
using System.Web;
using Xunit;

namespace Selnotec.www.Rules.Tests
{
    /// <summary>Site settings, folders, formatting and list URLs of Config.cs and MultiClass.cs.</summary>
    public class ConfigTests
    {
        [Fact]
        public void DomainFromSslDomainXmlHttpsPathsAndSettings()
        {
            // A shop subdomain maps to the www host of the same domain. That domain counts as
            // HTTPS, so WebImgPath uses the https scheme, while the second brand below reads as
            // plain HTTP for its image server.
            Web.Request("http://shop.selnotec.com/shopping/step1.aspx");
            Assert.Equal("www.selnotec.com", Config.GetDomain());
            Assert.Equal("http://www.selnotec.com", Config.GetWebSite());
            Assert.True(Config.IsHttps());
            Assert.Equal("https://images.shop.example/", Config.WebImgPath);

            Web.Request("http://m.belvenix.com/product/list.aspx");
            Assert.Equal("www.belvenix.com", Config.GetDomain());
            Assert.False(Config.IsHttps());
            Assert.Equal("http://images.shop.example/", Config.ImgServer_show);

            // A localhost request keeps localhost as its domain instead of gaining a www prefix.
            // The connection strings and payment settings below are checked against fixed values
            // under this request.
            Web.Request("http://localhost/product/list.aspx");
            Assert.Equal("localhost", Config.GetDomain());
            Assert.Contains("Initial Catalog=Selnotec;", Config.constring());
            Assert.Contains("Initial Catalog=SecondActivity;", Config.Secondconstring());
            Assert.Equal("/App_Data/ZhaoShang/", Config.ZS_KeyPath);
            Assert.Equal("0000000000", Config.ZS_Accounts);
        }

        [Fact]
        public void PhotoUrlsAndUploadFolders()
        {
            Web.Request("http://www.selnotec.com/admin/product/upload.aspx");
            // The product code W9140520001 gives the inner path W/9/1/W9140520001: each of its
            // first three characters becomes a nested folder, followed by the full code. The
            // image-server URL adds Product, that path and the size folder.
            Assert.Equal("http://images.shop.example/Product/W/9/1/W9140520001/Small/", Config.getDetailPhotoFolder_Small("W9140520001"));
            Assert.Equal("W/9/1/W9140520001", Config.getInnerPath("W9140520001"));
            // Date folders are year/month/day with two-digit month and day, so 5 March 2010
            // becomes 2010/03/05/.
            Assert.Equal("2010/03/05/", Config.UserUpFileDateFolder(new DateTime(2010, 3, 5)));
            string suitFolder = Config.UpPhotoFolder_Suit("S12345");
            Assert.StartsWith(Setup.SiteRoot, suitFolder);
            // The suit folder is a file-system path under the site root, so backslashes are turned
            // into slashes before the ending is compared. The doubled slash after Suit is part of
            // the expected value.
            Assert.EndsWith("/upload/Suit//S/1/2/S12345/", suitFolder.Replace('\\', '/'));
            Assert.EndsWith("/upload/SelfSuit/S12345", Config.GetSelfSiutPhotoFolder("S12345").Replace('\\', '/'));

            // Picture files sit inside the product's folder, which every builder takes from its first three characters.
            Assert.Equal("http://images.shop.example/Product/W/9/1/W9140520001/Big/a.jpg", Config.GerProduct_Pics("W9140520001", "a.jpg", 4));
            Assert.Equal("/upload/product/W/9/1/W9140520001/Pair", Config.getPhotoFolder_List("W9140520001"));
            Assert.EndsWith("/product/W/9/1/W9140520001/W9140520001.jpg", Config.GetListImgPath("W9140520001"));
            // The colour URL equals the colour folder with its trailing slash removed.
            Assert.Equal(Config.getProductPhotoFolder_Color("W9140520001").TrimEnd('/'), Config.getProductColor("W9140520001"));

            Assert.Equal("/upload/product/Big", Config.getProductPhotoFolder_Big());
            // The big-photo folder is checked twice: once by its returned URL and once as a
            // directory on disk under the site root.
            Assert.True(Directory.Exists(Path.Combine(Setup.SiteRoot, "upload", "product", "Big")));
            Assert.Equal("/upload/video", Config.getProductUploadFolder(Config.UpFileType_Video));
        }

        [Fact]
        public void PricesLabelsAndHiddenContacts()
        {
            // getPriceFormat groups thousands with commas and keeps two decimals.
            // GetPriceFormatNew keeps two decimals without grouping. getMoneyFormat shows a
            // negative amount as 0.00.
            Assert.Equal("191,220.00", Config.getPriceFormat(191220));
            Assert.Equal("191220.50", Config.GetPriceFormatNew(191220.5));
            Assert.Equal("0.00", Config.getMoneyFormat(-3));
            // getIntPrice rounds any fraction up, so 10.2 gives 11, while a whole 10 stays 10.
            Assert.Equal(11, Config.getIntPrice(10.2));
            Assert.Equal(10, Config.getIntPrice(10));
            // HideImportantStr keeps the part of an e-mail up to the @, or the first four digits
            // of a phone number, and then appends ***. A three-character string comes back
            // unchanged.
            Assert.Equal("user@***", Config.HideImportantStr("user@mail.example"));
            Assert.Equal("1380***", Config.HideImportantStr("13800000000"));
            Assert.Equal("abc", Config.HideImportantStr("abc"));
            Assert.Equal("衬衫", Config.TotUT8Str("衬衫"));
            // MD5StringEncrypt returns the hash as 32 upper-case hex digits.
            Assert.Equal("5EF50BDFAEBA5BE9DABDC9804099A663", Config.MD5StringEncrypt("secret"));
        }

        [Fact]
        public void ListUrlStateIsParsedAndRebuilt()
        {
            // The part after ? holds dash-separated values: PCID 56693, page 2, record count 120
            // and list type 0, followed by a trailing segment. GetCategoryUrl writes them back as
            // a path that ends in .html.
            Web.Request("http://www.selnotec.com/CategoryList.aspx?-56693-2-120-0/shirts");
            MultiClass mc = new MultiClass { TargetPage = "CategoryList" };
            mc.SetParas();
            Assert.Equal(56693, mc.PCID);
            Assert.Equal(2, mc.IndexPage);
            Assert.Equal(120, mc.RecordCount);
            Assert.Equal("/CategoryList-56693-2-120-0/shirts.html", mc.GetCategoryUrl());

            // A PCID that is not a number and an unknown list type are put right.
            Web.Request("http://www.selnotec.com/CategoryList.aspx?-abc-2-120-7/shirts");
            mc = new MultiClass { TargetPage = "CategoryList" };
            mc.SetParas();
            Assert.Equal(-1, mc.PCID);
            Assert.Equal(1, mc.Listtype);
            // In the rebuilt URL the unreadable PCID becomes an empty slot rather than -1, and
            // list type 7 becomes 1.
            Assert.Equal("/CategoryList--2-120-1/shirts.html", mc.GetCategoryUrl());

            // The address a list link gives, with its page name and .html, reads back the same.
            Web.Request("http://www.selnotec.com/CategoryList-56693-2-120-0/shirts.html");
            mc = new MultiClass { TargetPage = "CategoryList" };
            mc.SetParas();
            Assert.Equal(56693, mc.PCID);
            Assert.Equal("/CategoryList-56693-2-120-0/shirts.html", mc.GetCategoryUrl());
        }
    }
}
