/*
 * Runs the product rules against a database, and each test seeds its own rows through
 * DatabaseTests.Exec. Random product codes and numeric ids keep tests from reading each other's or
 * earlier rows. AddStyle builds the shared fixture: one category, one style of two products with
 * clothes rows, and one review. Three tests reuse it. Web.Request is called with a page URL before
 * any step that builds URLs, reads the cart cookie or maps server paths. The checks cover lookups,
 * stock, listings and paging, photo and video files on disk, reviews and questions, and
 * limited-sale cart groups.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Selnotec.Services;
using Selnotec.Services.Products.ForSale.DTO;
using Selnotec.www.Rules.Product;
using Xunit;
using DataClasses = Selnotec.www.DatasInfo.DataLayer.DataClasses;
using Parameter = Selnotec.www.DatasInfo.Proc.Parameter;
using ProductRules = Selnotec.www.Rules.Product.Product;

namespace Selnotec.www.Rules.Tests
{
    /// <summary>Product lookups, listings, photos, reviews, questions and notices, through the SQL Server stand-in.</summary>
    public class ProductTests
    {
        private const string UploadPage = "http://www.selnotec.com/admin/product/upload.aspx";

        private static void Exec(string sql, params object[] values)
        {
            DatabaseTests.Exec("DBCONNSTR", sql, values);
        }

        private static string NewCode(string head)
        {
            // The code is the head plus the first seven hex digits of a new GUID in upper case.
            // For example, "C" gives an eight-character code such as "C3F9A0B2".
            return head + Guid.NewGuid().ToString("N").Substring(0, 7).ToUpper();
        }

        private static int NewId()
        {
            // Seeding from a GUID hash avoids repeats when two Random objects are made in the same
            // tick. Next(800000000) gives 0 to 799999999, so ids run from 100000 to 800099999,
            // always positive and within int range.
            return 100000 + new Random(Guid.NewGuid().GetHashCode()).Next(800000000);
        }

        /// <summary>A category with a shown style of two products (p1 sorted first), a clothes code for each, and one review of p1.</summary>
        private static void AddStyle(int pcid, int styleId, string p1, string p2)
        {
            // The data sets up later checks. p1 costs 128 and p2 costs 118, so a cheapest-first
            // list puts p2 first. Only p1 is marked IsClear, which puts the category on the
            // clearance list. Only p1's clothes row has size M and ForOrder 7. The review has
            // Colligation 4, AddTime 2024-03-01 and a mail-style user name.
            Exec("insert into w_ProductCategorys (PCID, CategoryName, ParentID) values (@p0, 'shirts', 0); insert into w_CateSelect (PCID, w_P_PCID) values (@p0, @p0);"
                + " insert into Product (ProductCode, ProductName, Unit, VPrice, Price, SPrice, LatestIsOnTime, IsClear) values (@p1, 'Striped shirt white', 'pc', 199, 128, 0, '2024-02-01', 1), (@p2, 'Striped shirt blue', 'pc', 199, 118, 0, '2024-01-01', 0);"
                + " insert into Clothes (ClothesCode, ProductCode, Color, Size, ForOrder) values (@p1 + 'M', @p1, 'white', 'M', 7), (@p2 + 'L', @p2, 'blue', 'L', 0);"
                + " insert into w_ProductsAndCategorys (ProductCode, PCID) values (@p1, @p0), (@p2, @p0);"
                + " insert into N_Style_Infomation (StyleID, Name) values (@p3, 'Striped shirt'); insert into N_Style_Category (StyleID, PCID) values (@p3, @p0);"
                + " insert into N_Style_Product (StyleID, ProductCode, SortVal) values (@p3, @p1, 2), (@p3, @p2, 1);"
                + " insert into N_Style_Assess (ProductCode, UserID, UserName, Title, Content, Colligation, Appearance, Comfort, Size, IsHot, AddTime, Thickness)"
                + " values (@p1, -9, 'guest@mail.example', 'Fits', 'Soft cloth', 4, 5, 3, 'M', 1, '2024-03-01', 2)",
                pcid, p1, p2, styleId);
        }

        [Fact]
        public void LookupsDetailAttributesAndStock()
        {
            // The design takes six characters, and code and colour both start with it.
            // Select_ColorList(design) and Select_SameProduct depend on that shared prefix.
            string design = NewCode("C").Substring(0, 6), code = design + "0A", colour = design + "1A";
            int pcid = NewId(), styleId = NewId(), root = NewId();
            AddStyle(pcid, styleId, code, colour);
            // Argument order binds colour to @p0, design to @p1, pcid to @p2, code to @p3 and root
            // to @p4. The colour photo joins DictProp on RootCode, CategoryCode, ParaNo and
            // PropCode, which yields the name blue. scope_identity() ties the value to the
            // property row just inserted. max(CPVID) picks the value row this batch just added.
            Exec("insert into w_Product_Color_Photo (ProductID, Url, Prodcutcode, PropCode, RootCode, CategoryCode, ParaNo) values (@p0, 'c1.jpg', @p1, '1', @p4, 9, 7);"
                + " insert into DictProp (RootCode, CategoryCode, ParaNo, PropCode, PropName) values (@p4, 9, 7, '1', 'blue');"
                + " insert into w_CategoryProperty (PCID, CPNameCN) values (@p2, 'sleeve'); insert into w_CateProValue (CPID, CPVname) values (scope_identity(), 'long');"
                + " insert into w_ProCatePro (ProductCode, CPVID) select @p3, max(CPVID) from w_CateProValue;"
                + " insert into Storage (ProductCode, HouseCode, ForOrder) values (@p3 + 'M', '0102', 4);"
                + " insert into w_ProductPhotos (ProductCode, PhotoPath, PhotoType, IsMain) values (@p3, 'list.jpg', 1, 1), (@p0, 'other.jpg', 1, 1);"
                + " insert into WebSource (WebSourceName, CategoryID) values (@p1, @p2); insert into WebSource_Category (CategoryID, CategoryName) values (@p2, 'mail')",
                colour, design, pcid, code, root);

            // P1: legacy lookups.
            Assert.Equal("Striped shirt white", ProductRules.Select(code).ProductName);
            // An unknown code gives null, not an empty product.
            Assert.Null(ProductRules.Select("NOSUCH"));
            Assert.Equal("M", ProductRules.Select_ClothesInfo(code + "M").Rows[0]["size"]);
            Assert.Equal("blue", ProductRules.Select_ColorList(design).Rows.Cast<DataRow>().Single()["PropName"]);
            Assert.Equal(0, ProductRules.Select_ColorList("NOSUCH").Rows.Count);
            // Only code's photo may come back for the LIST type; other.jpg belongs to colour.
            Assert.Equal("list.jpg", ProductRules.Select_w_Photos(code, "LIST").Rows.Cast<DataRow>().Single()["photopath"]);
            // Every returned row must share code's first two characters, and colour must be among
            // them.
            DataTable same = ProductRules.Select_SameProduct("", code, 1000);
            Assert.Contains(colour, same.Rows.Cast<DataRow>().Select(r => r["ProductCode"].ToString()));
            Assert.All(same.Rows.Cast<DataRow>(), r => Assert.StartsWith(code.Substring(0, 2), r["ProductCode"].ToString()));
            Assert.Equal("mail", ProductRules.Select_Category("CategoryID=" + pcid).Rows[0]["CategoryName"]);
            // P2: detail by product and by style.
            DataSet detail = w_Product.Select_ProductInfo(code);
            // Tables[0] carries the style id, and Tables[1] the clothes rows.
            Assert.Equal(styleId, Convert.ToInt32(detail.Tables[0].Rows[0]["StyleID"]));
            Assert.Equal(code + "M", detail.Tables[1].Rows[0]["ClothesCode"]);
            Assert.Equal(0, w_Product.Select_ProductInfo("NOSUCH").Tables[0].Rows.Count);
            // Looking up the default product by style id must give code, which is p1 in the
            // fixture.
            Assert.Equal(code, ProductRules.Select_DefaultProductInfo(styleId.ToString()).Rows[0]["ProductCode"]);
            // The newest per category and size: a category whose query fails gives an empty table, the others still come.
            DataSet newest = ProductRules.GetTopNByPCIDAndSize(new[] { "", pcid.ToString() }, 5, new[] { "1=1", "Size='M'" });
            Assert.Equal("0|" + code, newest.Tables[0].Rows.Count + "|" + newest.Tables[1].Rows[0]["ProductCode"]);
            // P8: the product's attributes.
            DataTable attributes = ProductRules.GetAttributeData(code);
            Assert.Equal("sleeve", attributes.Rows[0]["CPNameCN"]);
            string cpvid = ProductRules.GetAttributeByProID(code).Rows[0]["CPVID"].ToString();
            Assert.Equal("long", ProductRules.GetAttributeValueByID(attributes.Rows[0]["CPID"].ToString()).Rows[0]["CPVname"]);
            Assert.Equal(0, ProductRules.GetAttributeByProID("NOSUCH").Rows.Count);
            // O3: stock, and the reservation log tied to the order afterwards.
            Assert.Equal(7, ProductRules.Check_ForOrder(code));
            Assert.Equal(0, ProductRules.Check_ForOrder(""));
            // Stock is per house: house 0102 has 4, and a house with no Storage row gives 0.
            Assert.Equal(4, ProductRules.select_api_ForOrder(code + "M", "0102"));
            Assert.Equal(0, ProductRules.select_api_ForOrder(code + "M", "0999"));
            DataTable lines = new DataTable();
            lines.Columns.Add("ClothesCode"); lines.Columns.Add("Price"); lines.Columns.Add("OrderAmount");
            // OrderAmount is left empty, and the log row read back must show Amount 1.
            lines.Rows.Add(code + "M", "128", "");
            int userId = NewId();
            ProductRules.ForOrder_Log(lines, "0102", userId);
            // This attaches form code 7000001 to the log rows written for this user just before.
            ProductRules.Update_ForOrder_Log(7000001, userId);
            // Filtering by the NewId user id means only this run's log row is read.
            DataTable log = new Selnotec.PMethod.Sql.SqlConn().sqlExecute("select Amount, FormCode from ForOrder_log where UserID=" + userId);
            Assert.Equal("1|7000001", log.Rows[0][0] + "|" + log.Rows[0][1]);
        }

        [Fact]
        public void CategoryStyleSearchAndNoticeListings()
        {
            string p1 = NewCode("L"), p2 = NewCode("L");
            int pcid = NewId(), styleId = NewId();
            AddStyle(pcid, styleId, p1, p2);
            // Arguments bind pcid to @p0, p2 to @p1 and p1 to @p2. So the collar attribute belongs
            // to p2. Of the notices, p2 has type 1 without VT, and p1 has one type-1 VT notice and
            // one type-0 notice.
            Exec("insert into w_CategoryProperty (PCID, CPNameCN) values (@p0, 'collar'); insert into w_CateProValue (CPID, CPVname) values (scope_identity(), 'round');"
                + " insert into w_ProCatePro (ProductCode, CPVID) select @p1, max(CPVID) from w_CateProValue;"
                + " insert into ProductSaleOut (ProductCode, NoticeType, IsVt) values (@p2, 1, 0), (@p1, 1, 1), (@p1, 0, 0)", pcid, p2, p1);

            // P3: the category's products with their style and attributes, cheapest first.
            SearchParamDTO search = new SearchParamDTO { CategoryId = pcid, PageIndex = 1, PageSize = 10, SortType = 1 };
            // With SortType 1 the result is price ascending, so p2 (118) comes before p1 (128).
            // Search fills RecordCount on the search object it was given.
            List<StyleAndProductDTO> list = new ProductList().Search(search);
            Assert.Equal(2, search.RecordCount);
            Assert.Equal(new[] { p2, p1 }, list.Select(x => x.Product.ProductId));
            Assert.Equal("Striped shirt", list[0].Style.Name);
            // list[0] is p2, the only product given the collar attribute, so list[1] (p1) has
            // none.
            Assert.Equal("collar:round", list[0].Style.StyleAttributes[0].Name + ":" + list[0].Style.StyleAttributes[0].AttributeValues[0].Name);
            Assert.Empty(list[1].Style.StyleAttributes);
            // Page 2 of size 10 over two records is empty.
            search.PageIndex = 2;
            Assert.Empty(new ProductList().Search(search));
            // Category 0 yields a DataSet with no tables at all.
            Assert.Equal(0, w_Product.getProductByCate(0).Tables.Count);

            // The style list (one row per style with its default product) and the clearance entry.
            MultiClass mc = new MultiClass { PCID = pcid, IndexPage = 1, PageSize = 10 };
            DataTable styles = w_Product.SearchStyleList(mc);
            Assert.Equal(1, mc.RecordCount);
            // The style's single row names p1 as its product, and ColorCount 2 counts both
            // products of the style.
            Assert.Equal(p1 + "|2", styles.Rows[0]["ProductCode"] + "|" + styles.Rows[0]["ColorCount"]);
            mc = new MultiClass { PCID = NewId(), IndexPage = 1, PageSize = 10 };
            // A fresh category id with nothing in it gives an empty table, not null.
            Assert.Empty(w_Product.SearchStyleList(mc).Rows);
            Assert.Contains(w_Product.GetClearCateList(0).Rows.Cast<DataRow>(), r => Convert.ToInt32(r["PCID"]) == pcid);

            // Sold-out notices of the category, all and VT only; an empty page.
            var pso = new DataClasses.ProductSaleOut { FirstCategory = pcid.ToString(), NoticeWay = (int)ENoticeWay.SaleOut, PageIndex = 1, PageSize = 5 };
            // The sold-out listing of this category is expected to hold two of the three notice
            // rows, and RecordCount matches.
            Assert.Equal(2, ProductSaleOut.GetProductSaleOut(pso).Tables[0].Rows.Count);
            Assert.Equal(2, pso.RecordCount);
            pso.IsVt = 1;
            // With IsVt set to 1, the look-all list must hold exactly one row, for p2.
            Assert.Equal(p2, ProductSaleOut.GetLookAll(pso).Rows.Cast<DataRow>().Single()["ProductCode"]);
            pso.PageIndex = 3;
            // Page 3 of size 5 lies past two records and is empty.
            Assert.Equal(0, ProductSaleOut.GetProductSaleOut(pso).Tables[0].Rows.Count);

            // P4: recently viewed, in the order visited; an empty list gives no table.
            DataTable visited = w_Product.VisitedProList(p2 + ",NOSUCH," + p1, 3);
            Assert.Equal(new[] { p2, p1 }, visited.Rows.Cast<DataRow>().Select(r => r["ProductCode"].ToString()));
            Assert.Null(w_Product.VisitedProList("", 3));
            // Adding 7000000000 exceeds int range, so the form code is a long.
            long form = 7000000000L + NewId();
            // One order holds clothes of both products, so UserAlsoBuy(p1) finds p2 through the
            // shared FormCode.
            Exec("insert into OrderDetail (FormCode, ProductCode) values (@p0, @p1 + 'M'), (@p0, @p2 + 'L')", form, p1, p2);
            Assert.Equal(p2, w_Product.UserAlsoBuy(p1, 5).Rows[0]["ProductCode"]);
            Assert.Equal(0, w_Product.UserAlsoBuy("NOSUCH", 5).Rows.Count);
        }

        [Fact]
        public void UrlsIntroPreSaleEditorPicksAndSuits()
        {
            string code = NewCode("U"), pick = NewCode("U"), suit = NewCode("S");
            // Arguments bind code to @p0, pick to @p1 and suit to @p2. The suit has two photos;
            // main.jpg is inserted second but is the one marked main.
            Exec("insert into Product (ProductCode, ProductName) values (@p0, 'Shirt'); insert into w_ProductCommend (ProductCode, CommendCode, SortVal) values (@p0, @p1, 1);"
                + " insert into Suit (SuitCode, Price) values (@p2, 300); insert into w_Suit_Suggest_Photo (SuitCode, Url, Ismain) values (@p2, 'a.jpg', 0), (@p2, 'main.jpg', 1);"
                + " insert into Clothes (ClothesCode, ProductCode, Size) values (@p0 + 'S', @p0, 'S'); insert into SP_SelfDetail (SelfCode, ProductCode) values (@p2, @p0);"
                + " insert into w_Product_Color_Photo (ProductID, Url) values (@p0, 'swatch.jpg')", code, pick, suit);

            // P5: URLs.
            Web.Request("http://www.selnotec.com/product/list.aspx");
            // The boolean comes out as a path digit: true gives _1 here, and false gives _0 in the
            // style URL below.
            Assert.Equal("/Product_" + code + "_1/pinyin.html", w_Product.GetProductInfoUrl(code, "", true));
            Assert.Equal("/StyleDetail_5_" + code + "_0/pinyin.html", w_Product.GetStyleDetailUrl(5, code, null, false));
            // A non-empty code yields a suit info URL, and an empty one yields an empty string.
            Assert.Equal("/SuitInfo/P12.html", ProductRules.ProductComments_List("P12"));
            Assert.Equal("", ProductRules.ProductComments_List(""));
            Assert.Equal("/ProductCommentList-7---.html", StyleQuestion.GetQuestionUrl("7"));
            // P7: intro text and the pre-sale mark.
            Assert.True(ProductRules.Update_Intro(code, "Cotton"));
            // An update that matches no product returns false.
            Assert.False(ProductRules.Update_Intro("NOSUCH", "Cotton"));
            Assert.Equal("Cotton", ProductRules.Select(code).Intro);
            // UpdatePrepareMark returns 1, the count of rows it changed. DelPreSale succeeds once;
            // the second call has nothing left to remove and returns false.
            Assert.True(ProductRules.SetPreSale(code));
            Assert.Equal(1, ProductRules.UpdatePrepareMark("May", code));
            Assert.True(ProductRules.IsPrepareProduct(code));
            Assert.True(ProductRules.DelPreSale(code));
            Assert.False(ProductRules.DelPreSale(code));
            Assert.False(ProductRules.IsPrepareProduct(code));
            // P3: editor's picks.
            Assert.Equal(pick, EditorCommend.getCommend(code).Rows[0]["CommendCode"]);
            Assert.Equal(0, EditorCommend.getCommend("NOSUCH").Rows.Count);
            // D3: fixed-suit and suit-photo data.
            Assert.Equal(1, ProductRules.Select_Suit_(suit).Rows.Count);
            // The photo marked main comes first even though it was inserted after a.jpg.
            Assert.Equal("main.jpg", ProductRules.Select_Suit_Suggest_photo(suit).Rows[0]["Url"]);
            Assert.Equal(0, ProductRules.Select_Suit_Suggest_photo("NOSUCH").Rows.Count);
            Assert.Equal(code + "S", ProductRules.getsuitproduct(code).Rows[0]["ClothesCode"]);
            // Only w_Product_Color_Photo's ProductID links to the product code. An unknown product
            // gives no rows even with a valid suit.
            Assert.Equal("swatch.jpg", ProductRules.getsuitcolorphoto(suit, code).Rows[0]["Url"]);
            Assert.Equal(0, ProductRules.getsuitcolorphoto(suit, "NOSUCH").Rows.Count);
            Assert.Equal("swatch.jpg", ProductRules.getsuitcolorphoto_V3_1(suit, code).Rows[0]["Url"]);
        }

        [Fact]
        public void PhotosAndVideosAreSortedMarkedAndDeletedWithTheirFiles()
        {
            string code = NewCode("F"), suit = NewCode("S"), video = code + ".flv";
            // The two PhotoType 2 "more" pictures start with a.jpg sorted before b.jpg. s.jpg is
            // type 0 and main, and l.jpg is type 1 and not main.
            Exec("insert into Product (ProductCode, ProductName) values (@p0, 'Shirt');"
                + " insert into w_ProductPhotos (ProductCode, PhotoPath, PhotoType, IsMain, PhotoSort) values (@p0, 'a.jpg', 2, 0, 1), (@p0, 'b.jpg', 2, 0, 2), (@p0, 's.jpg', 0, 1, 0), (@p0, 'l.jpg', 1, 0, 0);"
                + " insert into Product_Video (ProductCode, VideoFileName) values (@p0, @p1); insert into w_SelfSuitPhotos (SuitCode, ImgPath) values (@p2, 'suit.jpg')", code, video, suit);
            // The upload page request lets later calls map folder paths through HttpContext.
            Web.Request(UploadPage);
            DataTable photos = ProductRules.Select_Photos(code);
            // Ids are read once from this snapshot. They stay valid after the updates, and
            // Id("a.jpg") still resolves after that row is deleted.
            int Id(string path) => Convert.ToInt32(photos.Select("PhotoPath='" + path + "'")[0]["PhotoID"]);

            // The second "more" picture goes first; the list picture becomes main, so both standard pictures exist.
            Product_UploadImgs.Update_Photos_FileSort(code, Id("b.jpg"), 1);
            // Tables[2] of Select_Imgs holds the "more" pictures. b.jpg now sorts before a.jpg.
            Assert.Equal(new[] { "b.jpg", "a.jpg" }, Product_UploadImgs.Select_Imgs(code).Tables[2].Rows.Cast<DataRow>().Select(r => r["PhotoPath"].ToString()));
            Assert.False(Product_UploadImgs.StandardPhotoExist(code));
            Product_UploadImgs.Update_Photos_Main(Id("l.jpg"), true);
            Product_UploadImgs.Update_Photos_FileNote(Id("l.jpg"), "front");
            Assert.True(Product_UploadImgs.StandardPhotoExist(code));
            // Tables[1] holds the list picture, which now carries the note.
            Assert.Equal("front", Product_UploadImgs.Select_Imgs(code).Tables[1].Rows[0]["PhotoNote"]);

            // Deleting a picture removes its three sizes and its row.
            var folders = new Struct.Product.PhotoFolders(code);
            // A copy of a.jpg is put in each size folder listed in sis so the delete has files to
            // remove.
            foreach (var size in folders.sis)
            {
                Directory.CreateDirectory(size.SaveFolder);
                System.IO.File.WriteAllText(Path.Combine(size.SaveFolder, "a.jpg"), "jpg");
            }
            try
            {
                string url = Product_UploadImgs.Delete_Photos(Id("a.jpg"));
                // The URL uses the code's first three characters as nested folders. For example,
                // "F1234567" gives /Product/F/1/2/F1234567/More/a.jpg.
                Assert.Equal("/Product/" + code[0] + "/" + code[1] + "/" + code[2] + "/" + code + "/More/a.jpg", url);
                Assert.DoesNotContain(folders.sis, s => System.IO.File.Exists(Path.Combine(s.SaveFolder, "a.jpg")));
                // Four photo rows less the deleted one leaves three.
                Assert.Equal(3, ProductRules.Select_Photos(code).Rows.Count);
                // Deleting an id that no longer exists returns an empty string.
                Assert.Equal("", Product_UploadImgs.Delete_Photos(Id("a.jpg")));
            }
            finally
            {
                // Recursive deletion in finally removes the test folders even when an assert
                // fails.
                Directory.Delete(folders.BigFolder, true);
            }

            // A video and a customer-suit picture: note, main mark, deletion with the file.
            int videoId = Convert.ToInt32(ProductRules.Select_Videos(code).Rows[0]["ID"]);
            Product_UploadFiles.Update_Videos_FileNote(videoId, "360 view");
            Assert.Equal("360 view", ProductRules.Select_Videos(code).Rows[0]["VideoNote"]);
            // The video upload folder is mapped to a disk path through the request set up by the
            // upload page.
            string videoFolder = HttpContext.Current.Server.MapPath(Config.getProductUploadFolder(Config.UpFileType_Video));
            Directory.CreateDirectory(videoFolder);
            System.IO.File.WriteAllText(Path.Combine(videoFolder, video), "flv");
            // The file to remove is the one named by the row's VideoFileName, so the row and the
            // file go together.
            Product_UploadFiles.Delete_Videos(videoId);
            Assert.False(System.IO.File.Exists(Path.Combine(videoFolder, video)));
            Assert.Equal(0, ProductRules.Select_Videos(code).Rows.Count);

            int spid = Convert.ToInt32(ProductRules.Select_SiutID_Photos(suit).Rows[0]["SPID"]);
            Product_UploadFiles.Update_SuitPhotos_Main(spid, true);
            Assert.True((bool)ProductRules.Select_SiutID_Photos(suit).Rows[0]["IsMain"]);
            string suitFolder = Config.GetSelfSiutPhotoFolder(suit);
            Directory.CreateDirectory(suitFolder);
            System.IO.File.WriteAllText(Path.Combine(suitFolder, "suit.jpg"), "jpg");
            // The returned URL has the form /SelfSuit/<suit>/suit.jpg.
            Assert.Equal("/SelfSuit/" + suit + "/suit.jpg", Product_UploadFiles.Delete_Photos(spid));
            Assert.False(System.IO.File.Exists(Path.Combine(suitFolder, "suit.jpg")));
            // A non-recursive Directory.Delete throws if anything is left, so this also shows the
            // folder is empty.
            Directory.Delete(suitFolder);
            // A second delete of the same id returns an empty string.
            Assert.Equal("", Product_UploadFiles.Delete_Photos(spid));
        }

        [Fact]
        public void ReviewsQuestionsAndTheStyleSidePanel()
        {
            string p1 = NewCode("R"), p2 = NewCode("R");
            int pcid = NewId(), styleId = NewId(), userId = NewId();
            AddStyle(pcid, styleId, p1, p2);
            // Arguments bind p2 to @p0, userId to @p1 and styleId to @p2. The second review is
            // newer, from 2024-04-01, and has Colligation 2. The upload's AddTime becomes the date
            // folders of its image URL.
            Exec("insert into N_Style_Assess (ProductCode, UserID, Title, Content, Colligation, Size, AddTime) values (@p0, @p1, 'Blue', 'Nice', 2, 'L', '2024-04-01');"
                + " insert into w_UserUpFile (UserID, StyleID, Title, FileName, AddTime) values (@p1, @p2, 'Me', 'me.jpg', '2024-05-06')", p2, userId, styleId);
            Web.Request("http://www.selnotec.com/product/detail.aspx");

            // P9: reviews page by page, counts, newest, top marks first, stars.
            int count = 0;
            // count is passed by ref and receives the total number of reviews of p1.
            Assert.Equal("Fits", w_ProductComments.SelectCommentsByPage(p1, 1, 10, ref count).Rows[0]["Title"]);
            Assert.Equal(1, count);
            Assert.Equal(0, w_ProductComments.SelectCommentsByPage(p1, 2, 10, ref count).Rows.Count);
            var byStyle = new Parameter.ProductComments_List { StyleID = styleId.ToString(), PageIndex = 1, PageSize = 1 };
            // With page size 1, the first review of the style is the newer one ("Blue"), and
            // RecordCount still counts both.
            Assert.Equal("Blue", w_ProductComments.SelectCommentsByPage(byStyle).Rows[0]["Title"]);
            Assert.Equal(2, byStyle.RecordCount);
            var page = new Parameter.ProductAssess { PageIndex = 1, PageSize = 10 };
            DataSet marks = w_ProductComments.GetProductCommentWithOrderBy(styleId.ToString(), page, "Colligation desc");
            Assert.Equal("Fits", marks.Tables[0].Rows[0]["Title"]);
            // Ordering by Colligation puts 4 ("Fits") first. Tables[1] holds the mean, (4 + 2) / 2
            // = 3.
            Assert.Equal(3.0, Convert.ToDouble(marks.Tables[1].Rows[0]["Colligation"]));
            Assert.Equal("Blue", w_ProductComments.GetProductComment(styleId.ToString(), page).Tables[0].Rows[0]["Title"]);
            Assert.Equal(2, w_ProductComments.GetTopAssessByProduct(styleId.ToString()).Tables[0].Rows.Count);
            Assert.Equal("1", w_ProductComments.GetMyCommentCount(userId.ToString(), 0));
            // A user id that is not a number still gives "0" and does not throw.
            Assert.Equal("0", w_ProductComments.GetMyCommentCount("nobody", 0));
            PagedList<StyleAssessDTO> assesses = new w_ProductComments().GetStyleAssessList(styleId);
            Assert.Equal("Blue", assesses[0].Title);
            // Everything after the @ in the older review's user name is replaced with ***.
            Assert.Equal("guest@***", assesses[1].UserName);
            Assert.Empty(new w_ProductComments().GetStyleAssessList(NewId()));
            string stars = w_ProductComments.GetStartsStr(2.5);
            // A score of 2.5 gives two full stars (s1), one half star (s05) and two empty stars
            // (s0), always five images in all.
            Assert.Equal(new[] { "s1", "s1", "s05", "s0", "s0" }, Regex.Matches(stars, @"/(s\d+)\.gif").Cast<Match>().Select(m => m.Groups[1].Value));

            // P10: a question about the style, a reply, and the lists.
            var question = new DataClasses.N_Question { Title = "Size?", Content = "Which size for 170cm?", UserID = userId, IsShow = true };
            // A successful Insert fills question.QID, which the reply and lookups below use. A
            // question with no content or user for an unknown style is refused.
            Assert.True(StyleQuestion.Insert(question, new DataClasses.N_Style_Question { StyleID = styleId }));
            Assert.False(StyleQuestion.Insert(new DataClasses.N_Question { Title = "Size?" }, new DataClasses.N_Style_Question { StyleID = NewId() }));
            // The return is the count of replies written: 1 for an existing question, 0 for an
            // unknown QID.
            Assert.Equal(1, StyleQuestion.InsertQuestionReply(question.QID, userId, "M"));
            Assert.Equal(0, StyleQuestion.InsertQuestionReply(NewId(), userId, "M"));
            var questions = new Parameter.ProductComments_List { StyleID = styleId.ToString(), PageIndex = 1, PageSize = 10 };
            Assert.Equal("M", StyleQuestion.SearchQuestionListByPageWithReText(questions).Rows[0]["ReText"]);
            Assert.Equal("1", StyleQuestion.GetQuestionCountByStyleID(styleId.ToString()));
            Assert.Equal("Striped shirt", StyleQuestion.GetOneQuestionData(question.QID.ToString()).Rows[0]["StyleName"]);
            var replies = new Parameter.w_ProductComment_Re_list { QID = question.QID.ToString(), PageIndex = 1, PageSize = 10 };
            Assert.Equal("M", StyleQuestion.SelectQuertionReByPage(replies).Rows[0]["ReContent"]);
            Assert.Equal(1, replies.RecordCount);
            Assert.Equal(1, new StyleQuestion().GetStyleQuestionList(styleId)[0].ReplyCount);

            // P11: the side panel in one call; an unknown style has none.
            StylePeripheralDTO panel = new StylePeripheral().Search(styleId);
            // The panel gives the question title, a total of 2 reviews, and the upload's image URL
            // under its date folders 2024/05/06.
            Assert.Equal("Size?|2|2024/05/06/me.jpg", panel.StyleQuestions[0].Title + "|" + panel.StyleAssesses.TotalCount + "|" + panel.MySelnotecList[0].ImageUrl);
            StylePeripheralDTO none = new StylePeripheral().Search(NewId());
            // Adding the three counts means any non-empty part of the panel fails the check.
            Assert.Equal(0, none.StyleQuestions.Count + none.StyleAssesses.Count + none.MySelnotecList.TotalCount);
        }

        [Fact]
        public void LimitedPurchaseGroupsAndSaleOutNoticeUrls()
        {
            string limited = NewCode("K"), other = NewCode("K");
            string name = "limit" + limited;
            // The sale window runs from yesterday to tomorrow, so it is current whenever the test
            // runs. The detail row finds its LimitSalesID through the unique name.
            Exec("insert into Product (ProductCode, ProductName, Price) values (@p0, 'Limited', 50), (@p1, 'Other', 60);"
                + " insert into Clothes (ClothesCode, ProductCode, Size) values (@p0 + 'M', @p0, 'M'), (@p1 + 'M', @p1, 'M');"
                + " insert into w_LimitSales (Name, BeginTime, EndTime) values (@p2, dateadd(day, -1, getdate()), dateadd(day, 1, getdate()));"
                + " insert into w_LimitSalesDetail (LimitSalesID, ProductCode, LimitNum) select LimitSalesID, @p0, 2 from w_LimitSales where Name = @p2", limited, other, name);

            // C14: the limit of a product, and the cart quantities of its limit group after adding one.
            string id = w_Product.GetLimitId(name);
            Assert.Equal(id, w_Product.GetLimitSalesId(limited + "M"));
            // A product outside every limited sale gives an empty id, not null.
            Assert.Equal("", w_Product.GetLimitSalesId(other + "M"));
            Assert.Equal(name, w_Product.GetLimitName(id));
            Assert.Equal("", w_Product.GetLimitName("0"));
            Assert.NotEqual("", w_Product.GetLimitDetailId(limited, id));
            // The cart cookie is URL-encoded. Entries are separated by $ and each is
            // code|quantity: limited M with 2 and other M with 1.
            Web.Request("http://www.selnotec.com/shopping/cart.aspx", new HttpCookie("ShoppingCar", HttpUtility.UrlEncode(limited + "M|2$" + other + "M|1")));
            Dictionary<string, int> group = w_Product.getSingleProductCart(limited + "M", 1, "add");
            // Adding 1 to the cart's 2 gives 3. The result holds only the limited group's item,
            // not other.
            Assert.Equal(limited + "M=3", string.Join(",", group.Select(x => x.Key + "=" + x.Value)));
            // With "set", the product outside the group comes back alone with quantity 1.
            Assert.Equal(other + "M=1", string.Join(",", w_Product.getSingleProductCart(other + "M", 1, "set").Select(x => x.Key + "=" + x.Value)));

            // Sold-out notice pages: the URL read into the assistant and written back; no parameters keep the defaults.
            Web.Request("http://www.selnotec.com/Product_SaleOut.aspx?-3-12-2-1-1-4-88");
            var assistant = new ProductSaleOutAssistant();
            assistant.SetParameter();
            // The seven dash-separated query segments fill the assistant's fields, and NoticeWay
            // and DisplayWay come back as enum names.
            Assert.Equal("3|12|ReNew|Images|5|4", assistant.FirstCategory + "|" + assistant.SecondCategory + "|" + assistant.NoticeWay + "|" + assistant.DisplayWay + "|" + assistant.PgaeSize + "|" + assistant.PageIndex);
            // Writing the parameters back gives the same segments as a .html path.
            Assert.Equal("/Product_SaleOut-3-12-2-1-1-4-88.html", assistant.GetProductSaleOutUrl());
            Web.Request("http://www.selnotec.com/Product_SaleOut.aspx");
            assistant = new ProductSaleOutAssistant();
            assistant.SetParameter();
            // With no query, the defaults are page 1, PgaeSize 40 and NoticeWay Receive.
            Assert.Equal("1|40|Receive", assistant.PageIndex + "|" + assistant.PgaeSize + "|" + assistant.NoticeWay);
        }
    }
}
