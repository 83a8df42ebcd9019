/*
 * Exercises the database-backed business layers. Static publishing covers types, channels and
 * areas. Clothes-college articles are handled from the admin side through ClothesCollegeBL and
 * from the front end through SchoolBL. Advertisement slots are added and updated through
 * AdsManage. Rows get names with a random suffix, and their generated ids are then found by
 * looking up those names and passed on as strings to later calls. Several tests end by deleting
 * what they created and checking that the dependent rows went with it.
 */
using System;
using System.Data;
using System.Linq;
using Selnotec.www.Rules.Ads;
using Selnotec.www.Rules.ClothesCollege;
using Selnotec.www.Rules.Publish;
using Xunit;
using AdsRow = Selnotec.www.DatasInfo.DataLayer.DataClasses.w_AdvertiseList;
using CommendRow = Selnotec.www.DatasInfo.DataLayer.DataClasses.w_ClothsCollegeCommend;

namespace Selnotec.www.Rules.Tests
{
    /// <summary>Static publishing, the clothes-college articles (admin and front end) and the advertisement slots.</summary>
    public class ContentTests
    {
        /// <summary>
        /// Appends the first ten hex digits of a new GUID to the prefix, which in practice keeps
        /// names from different runs apart.
        /// </summary>
        private static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        /// <summary>
        /// Finds the one row whose name column equals name and returns its id column as text.
        /// Single throws when no row or several rows match, and that fails the test.
        /// </summary>
        private static string IdOf(DataTable table, string nameColumn, string name, string idColumn)
        {
            return table.Rows.Cast<DataRow>().Single(r => r[nameColumn].ToString() == name)[idColumn].ToString();
        }

        /// <summary>Adds an article type through the admin and returns its CID.</summary>
        private static string AddType(string name)
        {
            // InsTypeDB reports only success, so the new CID is found afterwards by reading every
            // type and matching on the name.
            Assert.True(ClothesCollegeBL.InsTypeDB("0", name, "info"));
            return IdOf(ClothesCollegeBL.GetAllTypeDB(), "CName", name, "CID");
        }

        [Fact]
        public void PublishTypeChannelAndAreaAreEditedPublishedAndDeletedInCascade()
        {
            string type = Unique("type");
            Assert.True(PublishBL.InsTypeDB(type, "news"));
            DataTable types = PublishBL.GetPubTypeDB();
            string publId = IdOf(types, "PubName", type, "PublID");
            // IsSameName is true when some row already holds the name. With an empty current id
            // the new type counts as taken, but passing the type's own id excludes its row, so the
            // name is free.
            Assert.True(PublishBL.IsSameName(type, "", types, "PubName", "PublID"));
            Assert.False(PublishBL.IsSameName(type, publId, types, "PubName", "PublID"));
            Assert.True(PublishBL.Upd_TypeDB(publId, type, "news2"));
            Assert.Equal("news2", PublishBL.GetPubEnName(publId).Rows[0]["PubEnName"]);

            Assert.True(PublishBL.InsertChannelDB(publId, "home", "/index.html", "/tpl/index.htm"));
            string channelId = PublishBL.GetChannelDBOfPubID(publId).Rows[0]["ChannelID"].ToString();
            Assert.True(PublishBL.Upd_ChannelDB(channelId, "home page", publId, "/index.html", "/tpl/home.htm"));
            Assert.Equal("/tpl/home.htm", PublishBL.GetChannelDBOfChannelID(channelId).Rows[0]["ChannelTemplatePath"]);

            // The two areas share a channel, so publishing that channel later affects both of
            // them.
            Assert.True(PublishBL.InsertAreaDB(channelId, "banner", "{banner}", "<b>old</b>"));
            string areaId = PublishBL.GetAllAreaDB(channelId).Rows[0]["AreaID"].ToString();
            Assert.True(PublishBL.InsertAreaDB(channelId, "footer", "{footer}", "<i>foot</i>"));
            // Upd_AreaDB leaves the live NormalCode alone. The area still reads <b>old</b> until
            // Upd_PubDB publishes the channel, and only then reads <b>new</b>.
            Assert.True(PublishBL.Upd_AreaDB(channelId, areaId, "banner", "{banner}", "<b>new</b>"));
            Assert.Equal("<b>old</b>", PublishBL.GetAreaDBOfID(areaId).Rows[0]["NormalCode"]);
            Assert.True(PublishBL.Upd_PubDB(channelId));
            Assert.True(PublishBL.Upd_PubTime(channelId));
            Assert.Equal("<b>new</b>", PublishBL.GetAreaDBOfID(areaId).Rows[0]["NormalCode"]);
            // An area never edited keeps its code when the channel is published.
            Assert.Equal("<i>foot</i>", IdOf(PublishBL.GetAllAreaDB(channelId), "AreaName", "footer", "NormalCode"));

            // Deleting the publish type removes its channel and that channel's areas with it, so
            // every lookup by the old ids comes back empty.
            Assert.True(PublishBL.DelPubDB(publId));
            Assert.Empty(PublishBL.GetChannelDBOfChannelID(channelId).Rows);
            Assert.Empty(PublishBL.GetAreaDBOfID(areaId).Rows);
            Assert.Empty(PublishBL.GetPubDBOfID(publId).Rows);
        }

        [Fact]
        public void PublishingRejectsUnknownIdsAndTakenNames()
        {
            string type = Unique("type");
            Assert.True(PublishBL.InsTypeDB(type, "x"));
            // No type has id 0, so the freshly added name counts as taken against it.
            Assert.True(PublishBL.IsSameName(type, "0", PublishBL.GetPubTypeDB(), "PubName", "PublID"));
            // Every call given id -5, which matches no row, returns false instead of throwing.
            Assert.False(PublishBL.Upd_ChannelDB("-5", "n", "1", "p", "t"));
            Assert.False(PublishBL.Upd_PubDB("-5"));
            Assert.False(PublishBL.Del_AreaDB("-5"));
            Assert.False(PublishBL.Del_ChannelDB("-5"));
            Assert.False(PublishBL.DelPubDB("-5"));
        }

        [Fact]
        public void ArticlesOfATypeWithTheirProductsAndPages()
        {
            // The product code is C followed by eight upper-case hex digits. It is inserted
            // straight into the tables together with one photo row of type 1, which
            // GetProductImgDB returns.
            string product = "C" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            DatabaseTests.Exec("DBCONNSTR", "insert into Product (ProductCode, ProductName) values (@p0, @p1)", product, "连衣裙");
            DatabaseTests.Exec("DBCONNSTR", "insert into w_ProductPhotos (ProductCode, PhotoPath, PhotoType) values (@p0, @p1, 1)", product, product + "_1.jpg");
            Assert.Equal(product + "_1.jpg", ClothesCollegeBL.GetProductImgDB(product).Rows.Cast<DataRow>().Single()["PhotoPath"]);

            string cid = AddType(Unique("type"));
            Assert.True(ClothesCollegeBL.UpdTypeDB(cid, "0", "renamed" + cid, "spring"));
            Assert.Equal("spring", ClothesCollegeBL.GetTypeDBByID(cid).Rows[0]["CInfo"]);

            string title = Unique("title");
            Assert.True(ClothesCollegeBL.InsContentDB(cid, "en", title, "text"));
            string ctlId = ClothesCollegeBL.ContentDBByTypeID(cid).Rows[0]["CTLID"].ToString();
            Assert.True(ClothesCollegeBL.UpdContentDB(ctlId, "en2", title + "b", "text2", ""));
            Assert.Equal("text2", ClothesCollegeBL.SearchContentData(title).Rows.Cast<DataRow>().Single()["CTLContent"]);

            // Called with 0, UpdContentProductDB stores the non-empty codes, which is two rows
            // here, and skips the blank entry. Called with 2 and P3, it leaves P3 as the only
            // linked product.
            Assert.True(ClothesCollegeBL.UpdContentProductDB(new[] { product, "", "P2" }, ctlId, 0));
            Assert.Equal(2, ClothesCollegeBL.GetContentImgDB(ctlId).Rows.Count);
            Assert.True(ClothesCollegeBL.UpdContentProductDB(new[] { "P3" }, ctlId, 2));
            Assert.Equal("P3", ClothesCollegeBL.GetContentImgDB(ctlId).Rows.Cast<DataRow>().Single()["ProductCode"]);

            // InsContentDB_Page returns the new topic's id. Child pages are read back ordered by
            // their page number, not by the order they were inserted.
            string topicId = ClothesCollegeBL.InsContentDB_Page(cid, "en", Unique("paged"), "first");
            ClothesCollegeBL.InsContentDB_Pagechild(topicId, "page two", 2);
            ClothesCollegeBL.InsContentDB_Pagechild(topicId, "page one", 1);
            Assert.Equal(new[] { "page one", "page two" }, ClothesCollegeBL.GetContentDB_pageByContentID(topicId).Rows.Cast<DataRow>().Select(r => r[0].ToString()));
            Assert.True(ClothesCollegeBL.DelePageContent(topicId));

            // Deleting the article removes its product links. After the type is deleted, nothing
            // is listed under its CID.
            Assert.True(ClothesCollegeBL.DelContentDB(ctlId));
            Assert.Empty(ClothesCollegeBL.GetContentImgDB(ctlId).Rows);
            Assert.True(ClothesCollegeBL.DelTypeDB(cid));
            Assert.Empty(ClothesCollegeBL.ContentDBByTypeID(cid).Rows);
        }

        [Fact]
        public void ArticleInputIsCleanedAndUnknownArticlesAreNotChanged()
        {
            // ValidateInputDB turns the paragraph and break tags here into two line feeds. It also
            // collapses the run of spaces, trims both ends, doubles the apostrophe and cuts the
            // result to the given length, so abcdef with 3 gives abc. Input of only spaces gives
            // an empty string.
            Assert.Equal("\nHi there\nit''s", ClothesCollegeBL.ValidateInputDB("  <p>Hi   there</p><br/>it's ", 100));
            Assert.Equal("abc", ClothesCollegeBL.ValidateInputDB("abcdef", 3));
            Assert.Equal("", ClothesCollegeBL.ValidateInputDB("   ", 10));
            Assert.False(ClothesCollegeBL.UpdContentDB("-5", "en", "t", "c", ""));
            Assert.False(ClothesCollegeBL.DelContentDB("-5"));
            Assert.False(ClothesCollegeBL.DelTypeDB("-5"));
        }

        [Fact]
        public void FrontEndReadsArticlesPageByPageAndTheRecommendedList()
        {
            string cid = AddType(Unique("school"));
            for (int i = 1; i <= 3; i++)
                Assert.True(ClothesCollegeBL.InsContentDB(cid, "en", "article " + i, "text " + i));
            Assert.Contains(SchoolBL.GetAllTypeDB().Rows.Cast<DataRow>(), r => r["CID"].ToString() == cid);
            // The overload without paging returns all three articles of the type.
            Assert.Equal(3, SchoolBL.ContentDBByTypeID(cid).Rows.Count);

            int count = 0;
            // The paged overload sets count to the total and lists the newest first. Page 1 of
            // size 2 holds articles 3 and 2, and page 2 holds only article 1.
            DataTable first = SchoolBL.ContentDBByTypeID(cid, 1, 2, ref count);
            Assert.Equal(3, count);
            Assert.Equal(new[] { "article 3", "article 2" }, first.Rows.Cast<DataRow>().Select(r => r["CTLName"].ToString()));
            DataRow last = SchoolBL.ContentDBByTypeID(cid, 2, 2, ref count).Rows.Cast<DataRow>().Single();
            string ctlId = last["CTLID"].ToString();
            Assert.Equal("text 1", SchoolBL.GetContentDBByContentID(ctlId).Rows[0]["CTLContent"]);

            string topicId = ClothesCollegeBL.InsContentDB_Page(cid, "en", "paged", "");
            ClothesCollegeBL.InsContentDB_Pagechild(topicId, "&lt;b&gt;750910hi750910&lt;/b&gt;", 1);
            string pageId = SchoolBL.GetContentDBByContentID_pager(topicId).Rows.Cast<DataRow>().Single()["id"].ToString();
            // getPageContent turns the stored escaped text back into markup, as the expected value
            // shows. A page id that matches nothing returns an empty string.
            Assert.Equal("<b>'hi'</b>", SchoolBL.getPageContent(pageId));
            Assert.Equal("", SchoolBL.getPageContent("-5"));

            // AddCommend puts the article on the recommended list. DelCommend takes a filter
            // expression and returns false once no row matches it.
            Assert.True(SchoolBL.AddCommend(new CommendRow { CTLID = int.Parse(ctlId), AddTime = DateTime.Now }));
            Assert.Contains(SchoolBL.GetCommendList().Rows.Cast<DataRow>(), r => r["CTLID"].ToString() == ctlId);
            Assert.True(SchoolBL.DelCommend("CTLID=" + ctlId));
            Assert.False(SchoolBL.DelCommend("CTLID=" + ctlId));
            // An id that is not a whole number makes GetContentDBByContentID throw
            // FormatException, so no query runs.
            Assert.Throws<FormatException>(() => SchoolBL.GetContentDBByContentID("1 or 1=1"));
        }

        [Fact]
        public void AdSlotsAreAddedUpdatedAndFoundById()
        {
            string id = Unique("ad");
            // ExistAdsID stays false until AddAds stores a slot with that id.
            Assert.False(AdsManage.ExistAdsID(id));
            Assert.True(AdsManage.AddAds(new AdsRow { adsID = id, adsName = "top banner", adsContent = "<img src='a.jpg'/>", UpdateTime = DateTime.Now }));
            Assert.True(AdsManage.ExistAdsID(id));
            // The row overload replaces the content. The string overload applies a column
            // assignment to the rows that match the filter, so the name changes and the content
            // from the earlier update stays.
            Assert.True(AdsManage.UpdateAds(new AdsRow { adsID = id, adsName = "top banner", adsContent = "<img src='b.jpg'/>", UpdateTime = DateTime.Now }));
            Assert.True(AdsManage.UpdateAds("adsName='side'", "adsID='" + id + "'"));
            DataRow ad = AdsManage.GetAllAdsList("adsID='" + id + "'").Rows[0];
            Assert.Equal("side", ad["adsName"]);
            Assert.Equal("<img src='b.jpg'/>", ad["adsContent"]);
            // Updating an id that was never added returns false.
            Assert.False(AdsManage.UpdateAds(new AdsRow { adsID = Unique("none"), adsName = "x" }));
        }
    }
}
