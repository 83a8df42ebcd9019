/*
 * Checks the product-category rules against rows each test adds to the main database. AddTree
 * builds a three-level tree of fresh ids together with its ancestor-descendant rows. The tests
 * then read paths, links, counts, properties and product links back through w_ProductsAndCategorys
 * and w_ProductCategory. The property test follows one property from adding, through updating its
 * values, to its removal, in that order. The pager tests use no table rows and check the HTML and
 * link text that MultipageClass builds from a page number, record count and page size.
 */
using System;
using System.Data;
using System.Linq;
using Selnotec.www.Rules.ProductCategory;
using Xunit;
using PropertyRow = Selnotec.www.DatasInfo.DataLayer.DataClasses.w_CategoryProperty;

namespace Selnotec.www.Rules.Tests
{
    /// <summary>The category tree, its properties and values, products in categories, and the pager HTML.</summary>
    public class CategoryTests
    {
        /// <summary>
        /// Every statement runs on the main connection string.
        /// </summary>
        private static void Exec(string sql, params object[] values)
        {
            DatabaseTests.Exec("DBCONNSTR", sql, values);
        }

        private static string NewCode()
        {
            // A ten-character code, K plus nine upper-case hex digits, so products of different
            // runs do not clash.
            return "K" + Guid.NewGuid().ToString("N").Substring(0, 9).ToUpper();
        }

        /// <summary>A tree root > mid > leaf of new ids with its closure rows; returns the root's id (mid is +1, leaf +2).</summary>
        private static int AddTree()
        {
            // Roots are multiples of ten, so root + 1 and root + 2 of one tree cannot equal
            // another tree's root; a draw of 123456 gives 1234560, 1234561 and 1234562.
            int root = new Random(Guid.NewGuid().GetHashCode()).Next(100000, 900000) * 10;
            Exec("insert into w_ProductCategorys (PCID, CategoryName, ParentID, ProCate) values (@p0, '女装', 0, 'nvzhuang'), (@p1, '上衣', @p0, NULL), (@p2, 'T恤', @p1, 'txu')", root, root + 1, root + 2);
            // Each category is paired with itself and with every descendant, six rows for three
            // levels; the path and root lookups below read these rows.
            Exec("insert into w_CateSelect (PCID, w_P_PCID) values (@p0, @p0), (@p0, @p1), (@p0, @p2), (@p1, @p1), (@p1, @p2), (@p2, @p2)", root, root + 1, root + 2);
            return root;
        }

        [Fact]
        public void CategoryTreeGivesPathsRootChildrenAndCounts()
        {
            int root = AddTree(), mid = root + 1, leaf = root + 2;
            string product = NewCode();
            Exec("insert into Product (ProductCode, ProductName, IsClear) values (@p0, 'tee', 1)", product);
            Exec("insert into w_ProductsAndCategorys (ProductCode, PCID) values (@p0, @p1)", product, leaf);
            Exec("insert into w_categorysort (PCID, SortValue) values (@p0, 1)", leaf);
            Exec("insert into w_CategoryProperty (PCID, CPNameCN) values (@p0, '颜色')", leaf);
            // The leaf has exactly one property, so Single picks it.
            int cpid = PropertyOf(leaf).CPID;
            Exec("insert into w_CateProValue (CPID, CPVname) values (@p0, '红'), (@p0, '蓝')", cpid);
            // The CPVIDs of the two values, in the order GetAttributeValueData returns them.
            string[] values = w_ProductCategory.GetAttributeValueData(cpid.ToString()).Rows.Cast<DataRow>().Select(r => r["CPVID"].ToString()).ToArray();

            Assert.Equal("女装>上衣>T恤", w_ProductsAndCategorys.Select_CateParents(leaf));
            // With 0, each ancestor is a link built from its id and ProCate and the leaf is plain
            // text; mid has no ProCate, so its link ends in /.html.
            Assert.Equal("<a href=\"/CategoryList-" + root + "-1--1/nvzhuang.html\">女装</a> &gt; <a href=\"/CategoryList-" + mid + "-1--1/.html\">上衣</a> &gt; T恤",
                w_ProductsAndCategorys.Select_CateParents(leaf, 0));
            // With 1, the leaf is a link too.
            Assert.EndsWith("<a href=\"/CategoryList-" + leaf + "-1--1/txu.html\">T恤</a>", w_ProductsAndCategorys.Select_CateParents(leaf, 1));
            Assert.Equal(new[] { root, mid, leaf }, w_ProductsAndCategorys.Select_CateLink(leaf).Rows.Cast<DataRow>().Select(r => (int)r["PCID"]));
            Assert.Equal("txu", w_ProductsAndCategorys.GetCateProCate(leaf.ToString()));
            // Names come back in the order of the ids given, and GetCatePcids gives the leaf that
            // owns both values.
            Assert.Equal("蓝,红", w_ProductsAndCategorys.GetCateNames(values[1] + "," + values[0]));
            Assert.Equal(leaf.ToString(), w_ProductsAndCategorys.GetCatePcids(values[0] + "," + values[1]));
            Assert.Equal(root, w_ProductsAndCategorys.GetRootPCID(leaf));
            Assert.Equal(root, w_ProductsAndCategorys.GetRootCateByProductCode(product));
            Assert.Equal(leaf, (int)w_ProductsAndCategorys.GetCateIDByProCode(product).Rows[0]["PCID"]);
            // mid has a child, so it is not last; the leaf is.
            Assert.False(w_ProductCategory.IsPcidLast(mid.ToString()));
            Assert.True(w_ProductCategory.IsPcidLast(leaf.ToString()));
            Assert.Equal(mid, (int)w_ProductCategory.GetCategorys(root).Rows[0]["PCID"]);
            Assert.Equal(1, (int)w_ProductCategory.GetCategorys_V3(mid).Rows[0]["SortValue"]);
            // The product is counted when the second argument is 2 but not when it is 3.
            Assert.Equal(1, (int)w_ProductCategory.GetAllCategoryCount(root, 2).Rows[0]["ProductCount"]);
            Assert.Equal(0, (int)w_ProductCategory.GetAllCategoryCount(root, 3).Rows[0]["ProductCount"]);
            Assert.Contains(w_ProductCategory.GetAllCategory(1).Rows.Cast<DataRow>(), r => (int)r["PCID"] == leaf && (int)r["sortvalue"] == 1);
        }

        [Fact]
        public void UnknownCategoryGivesEmptyPathsAndNoRoot()
        {
            // An unknown id gives empty text, an empty table and a root of -1, and it counts as
            // last.
            Assert.Equal("", w_ProductsAndCategorys.Select_CateParents(-5));
            Assert.Equal("", w_ProductsAndCategorys.Select_CateParents(-5, 1));
            Assert.Empty(w_ProductsAndCategorys.Select_CateLink(-5).Rows);
            Assert.Equal(-1, w_ProductsAndCategorys.GetRootPCID(-5));
            Assert.Equal("", w_ProductsAndCategorys.GetCateNames("x,-1,"));
            Assert.True(w_ProductCategory.IsPcidLast("-5"));
            Assert.Empty(w_ProductCategory.GetAllCategory(2).Columns);
        }

        private static PropertyRow PropertyOf(int pcid)
        {
            return w_ProductCategory.GetProperty(pcid).Single();
        }

        [Fact]
        public void PropertiesAndValuesAreAddedUpdatedAndRemoved()
        {
            int leaf = AddTree() + 2;
            // AddProperty sets CPID on the object passed in, and the later calls use it.
            PropertyRow property = new PropertyRow { PCID = leaf, CPNameCN = "尺码", CPShowType = 3, CPIsQuery = 0 };
            Assert.True(w_ProductCategory.AddProperty(property));
            Assert.Equal("尺码", w_ProductCategory.GetAProperty(property.CPID).CPNameCN);
            property.CPNameCN = "码数";
            property.CPShowType = 1;
            property.CPIsQuery = 1;
            property.CPIsValid = 1;
            Assert.Equal(1, w_ProductCategory.UpdateProperty(property));
            DataRow shown = w_ProductCategory.GetAllProperty(leaf).Rows[0];
            // Show type 1 and the two flags come back both as text labels and as their raw values.
            Assert.Equal(new[] { "码数", "下拉框", "True", "有效", "True", "是" },
                new[] { shown["CPNameCN"], shown["CPShowType"], shown["CPIsValid"], shown["IsValid_Str"], shown["CPIsQuery"], shown["ForSearch_Str"] });
            DataRow deep = w_ProductCategory.GetAllPropertyAllDeeps(leaf).Rows[0];
            Assert.Equal("码数|有效", deep["CPNameCN"] + "|" + deep["IsValid_Str"]);
            Assert.Equal("T恤", w_ProductCategory.GetAttributeTitle(property.CPID.ToString(), leaf.ToString()).Tables[0].Rows[0][0]);

            string cpid = property.CPID.ToString();
            // A quote in the value is stored as given.
            Assert.True(w_ProductCategory.InsertAttributeValue(cpid, "S'"));
            DateTime date = new DateTime(2020, 1, 2, 3, 4, 5);
            // UpdateOrInsert with a name already present adds no second row: the count stays at 2
            // after the second call, in the order S' then M.
            w_ProductCategory.UpdateOrInsert(property.CPID, leaf, "M", date);
            Assert.Equal(2, w_ProductCategory.GetAttributeValueData(cpid).Rows.Count);
            w_ProductCategory.UpdateOrInsert(property.CPID, leaf, "M", date);
            Assert.Equal(new[] { "S'", "M" }, w_ProductCategory.GetAttributeValueData(cpid).Rows.Cast<DataRow>().Select(r => r["CPVname"].ToString()));

            string cpvid = w_ProductCategory.GetAttributeValueData(cpid).Rows[0]["CPVID"].ToString();
            Assert.True(w_ProductCategory.Upd_AttributeValue("L", cpvid));
            Assert.Equal("L", w_ProductCategory.GetAttrValueByAttrID(cpvid).Rows[0]["CPVname"]);
            Assert.Contains(w_ProductsAndCategorys.GetCanAddCatesByPCID(leaf).Rows.Cast<DataRow>(), r => r["cpvname"].ToString() == "L");
            Assert.True(w_ProductCategory.Del_AttrValue(cpvid));
            Assert.True(w_ProductCategory.Del_CateProVal(cpid));
            // A removed property reads back as an object with CPID 0, not as null.
            Assert.Equal(0, w_ProductCategory.GetAProperty(property.CPID).CPID);
        }

        [Fact]
        public void PropertyMistakesAreRefused()
        {
            // Null or unknown input is refused through the return value.
            Assert.False(w_ProductCategory.AddProperty(null));
            Assert.Equal(-1, w_ProductCategory.UpdateProperty(null));
            Assert.False(w_ProductCategory.Upd_AttributeValue("L", "-1"));
            Assert.False(w_ProductCategory.Del_CateProVal("-1"));
        }

        [Fact]
        public void ProductsMoveIntoAndOutOfCategories()
        {
            int root = AddTree(), mid = root + 1, leaf = root + 2;
            string a = NewCode(), b = NewCode();
            Exec("insert into Product (ProductCode, ProductName) values (@p0, 'a'), (@p1, 'b')", a, b);
            Exec("insert into w_ProductsAndCategorys (ProductCode, PCID) values (@p0, @p2), (@p1, @p3)", a, b, leaf, mid);
            DataTable listed = w_ProductCategory.GetProducts(leaf, root).Tables[0];
            // a sits in the leaf and is marked 1; b sits only in mid under the same root and is
            // listed with 0.
            Assert.Equal(new[] { a + ":1", b + ":0" }, listed.Rows.Cast<DataRow>().Select(r => r["ProductCode"] + ":" + r["IsMark"]));

            // b gains the leaf, NOSUCH is passed over, and a loses its leaf link.
            w_ProductCategory.UpdateProductCategorys(leaf, b + ",NOSUCH", a);
            Assert.Equal(new[] { mid, leaf }, w_ProductsAndCategorys.GetCateIDByProCode(b).Rows.Cast<DataRow>().Select(r => (int)r["PCID"]));
            Assert.Empty(w_ProductsAndCategorys.GetCateIDByProCode(a).Rows);

            // -7 matches no category and is left out; each way is shown as its path from the root.
            w_ProductCategory.UpdateCategoryWays(a, mid + "," + leaf + ",-7");
            DataTable ways = w_ProductCategory.GetCategoryWays(a).Tables[0];
            Assert.Equal(new[] { "女装>上衣", "女装>上衣>T恤" }, ways.Rows.Cast<DataRow>().Select(r => r["CatePath"].ToString()));
            // The flag set through one way's PACID shows as IsNew on that way.
            w_ProductsAndCategorys.SetOrCancelNewImg((int)ways.Rows[1]["PACID"], 1);
            Assert.Equal(true, w_ProductCategory.GetCategoryWays(a).Tables[0].Rows[1]["IsNew"]);

            // a stands for a style of the mid category, so that link stays.
            Exec("insert into w_ProductStyles (PCID, DefaultProduct) values (@p0, @p1)", mid, a);
            // One link is removed, the leaf one.
            Assert.Equal(1, w_ProductCategory.RemoveCategory(a));
            Assert.Equal(mid, (int)w_ProductsAndCategorys.GetCateIDByProCode(a).Rows.Cast<DataRow>().Single()["PCID"]);
        }

        [Fact]
        public void UnknownProductHasNoCategoryWays()
        {
            Assert.Empty(w_ProductCategory.GetCategoryWays("NOSUCH").Tables[0].Rows);
            Assert.Equal(0, w_ProductCategory.RemoveCategory("NOSUCH"));
        }

        [Fact]
        public void PagersLinkTheNeighbouringPages()
        {
            // Page 2 of 25 records at 10 a page. The query string is kept, with & after the first
            // parameter written as &amp; and the quote as &#39;. The current page is shown in red,
            // and each parameter is also given as a hidden field.
            string cn = MultipageClass.MultipageCN("list.aspx", 2, 25, 10, "cate=5&kw=a'b", true);
            Assert.Contains("href='?Page=1&cate=5&amp;kw=a&#39;b'", cn);
            Assert.Contains("href='?Page=3&cate=5&amp;kw=a&#39;b' title=下一页", cn);
            Assert.Contains("<font color='red'>2</font>", cn);
            Assert.Contains("<input type='hidden' name='kw' value='a&#39;b'>", cn);
            // b has no = and is skipped, leaving a and c.
            Assert.Equal(2, MultipageClass.splitPageParameter("a=1&b&c=2").Count);

            string html = MultipageClass.MultipageHtmlCN("list", 1, 25, 10, new[] { "5" });
            // 25 records at 10 a page give 3 pages, and the last-page link points to page 3.
            Assert.Contains("页次：<b>1</b>/<b>3</b>", html);
            Assert.Contains("<a href=\"list-5-3-25.html\"><FONT face=webdings>:</FONT>", html);
            // The two CommentMultipage overloads link page 2 in different styles: a path of name,
            // id, page and count, or an .aspx query string.
            Assert.Contains("<a href=\"comment-9-2-25/pinyin.html\">", MultipageClass.CommentMultipage("comment", 1, 25, 10, "", new[] { "9" }));
            Assert.Contains("<a href=\"comment.aspx?page=2&recordCount=25&id=9\">", MultipageClass.CommentMultipage("comment", 1, 25, 10, new[] { "id=9" }, false));

            MultiClass mc = new MultiClass { TargetPage = "CategoryList", PCID = 7, RecordCount = 25, PageSize = 10, IndexPage = 2 };
            string en = MultipageClass.MultipageEN(mc, false);
            // The next link is page 3, in a path of PCID 7, an empty field, count 25, page 3, size
            // 10 and an empty keyword.
            Assert.Contains("navto('CategoryList/7--25-3-10-.html')\" title=下一页", en);
            // The browser percent-decodes a javascript: link before it runs; a quote in the keyword stays inside the string.
            mc.IndexPage = 2;
            mc.KeyWord = "women's";
            Assert.Contains("navto('CategoryList/7--25-3-10-women%27s.html')", Uri.UnescapeDataString(MultipageClass.MultipageEN(mc, false)));

            // The search pager links its pages from the site root, not to a host named after the page.
            Web.Request("http://www.selnotec.com/SearchList.aspx");
            string search = MultipageClass.MultipageENSearch(new MultiClass { TargetPage = "SearchList", PCID = 9, RecordCount = 100, PageSize = 40, IndexPage = 2 }, false);
            Assert.Contains("<a href='/SearchList-9-1-40-100-", search);
            Assert.Contains("href='/SearchList-9-3-40-100-", search);
            Assert.DoesNotContain("'//", search);
        }

        [Fact]
        public void PagePastTheLastHasNoNextLink()
        {
            // PageCount rounds up: 25 records at 10 a page are 3 pages.
            Assert.Equal(3, MultipageClass.PageCount(25, 10));
            // Page 9 is past the last, so the next link points to # instead of to page 10.
            string cn = MultipageClass.MultipageCN("list.aspx", 9, 25, 10, "", false);
            Assert.Contains("<a href='#' title=下一页", cn);
            Assert.DoesNotContain("Page=10", cn);
            // With no records the pager shows page 0 of 0, even when page 4 is asked for.
            Assert.Contains("页次：<b>0</b>/<b>0</b>", MultipageClass.MultipageHtmlCN("list", 4, 0, 10, null));
            // A parameter without = yields no hidden field.
            Assert.Equal("", MultipageClass.getPageParameterHidden(MultipageClass.splitPageParameter("nokey&")));
        }
    }
}
