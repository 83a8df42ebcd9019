/*
 * Runs the product search service with two query shapes and checks each part of the result it
 * fills: the paged product list, each style's colour variants and attributes, the colour and
 * material facets, and the highlighted names. WomensShirts builds the shared parameters, and each
 * test changes the keyword, page, sort, browse type or filter from there. Every call uses a new
 * LuceneSearchService, so no state carries from one search to the next.
 */
using System.Collections.Generic;
using System.Linq;
using Selnotec.Services.LuceneSearch;
using Selnotec.www.Rules.LuceneSearch;
using Xunit;

namespace Selnotec.www.Rules.Tests
{
    /// <summary>The full-text product search through the search service stand-in (stubs/Search and its products.txt).</summary>
    public class SearchTests
    {
        /// <summary>
        /// Keyword, category 1, price high to low, facets on, product names highlighted and two
        /// rows a page. With the three matches asserted below, page 1 holds two products, page 2
        /// one and page 3 none.
        /// </summary>
        private static SearchParaInfo WomensShirts(int page)
        {
            return new SearchParaInfo { KeyWord = "衬衫", CategoryId = "1", SortValue = SortValueEnum.PriceDesc, FacetOpen = true, HighlightFieldList = new List<string> { "productname" }, RowsCount = 2, Page = page };
        }

        [Fact]
        public void KeywordAndCategoryGiveSortedPagedProductsWithFacetsAndHighlights()
        {
            SearchResultDTO found = new LuceneSearchService().SearchResult(WomensShirts(1));
            // TotalCount counts every match, not just the two rows returned for this page.
            Assert.Equal(3, found.SolrResult.TotalCount);
            Assert.Equal(new[] { "W1102A", "W1101B" }, found.ProductStyle.Select(p => p.Product.ProductId));
            Assert.Equal(459m, found.ProductStyle[0].Product.SellPrice);
            Assert.Equal("W1102AM", found.ProductStyle[0].Product.Sizes[1].SKU);
            Assert.Equal(new[] { "W1101A", "W1101B" }, found.ProductStyle[1].Style.StyleColors.Select(c => c.ProductId));
            Assert.Equal("材质", found.ProductStyle[1].Style.StyleAttributes[0].Name);
            FilterDTO colour = found.FilterResult.Single(f => f.FilterId == "color"), material = found.FilterResult.Single(f => f.FilterId == "material");
            Assert.Equal(FilterEnum.Picture, colour.FliterType);
            Assert.Equal(new[] { "白色", "粉色", "黑色" }, colour.FilterItemInfoList.Select(i => i.FilterItemName));
            Assert.Equal(FilterEnum.Default, material.FliterType);
            // Joins the value, name and count of the first material option with spaces, so one
            // assertion checks all three: value 21 and count 2.
            Assert.Equal("21 棉 2", material.FilterItemInfoList[0].FilterItemValue + " " + material.FilterItemInfoList[0].FilterItemName + " " + material.FilterItemInfoList[0].Count);
            // The matched keyword inside the product name comes back wrapped in em tags.
            Assert.Equal("女式真丝<em>衬衫</em> 黑色", found.SolrResult.HighLightList[0].ProductName);

            // One entry per style, best sellers first, cotton only.
            found = new LuceneSearchService().SearchResult(new SearchParaInfo { KeyWord = "衬衫", SortValue = SortValueEnum.HotDesc, BrowseType = BrowseEnum.Style, FilterQuery = new Dictionary<string, string> { { "material", "21" } }, RowsCount = 10, Page = 1 });
            // Browsing by style gives one entry per style, and material filter 21 keeps two of
            // them. FacetOpen is left unset here, so no facets are returned.
            Assert.Equal(new[] { 1101, 2101 }, found.ProductStyle.Select(p => p.Style.Id));
            Assert.Equal(2, found.SolrResult.TotalCount);
            Assert.Empty(found.FilterResult);
        }

        [Fact]
        public void KeywordMatchingNothingAndPagePastTheLastGiveNoProducts()
        {
            SearchParaInfo none = WomensShirts(1);
            none.KeyWord = "羽绒服";
            SearchResultDTO found = new LuceneSearchService().SearchResult(none);
            Assert.Null(found.ProductStyle);
            Assert.Equal(0, found.SolrResult.TotalCount);
            Assert.Null(found.SolrResult.HighLightList);
            Assert.All(found.FilterResult, f => Assert.Null(f.FilterItemInfoList));

            // At two rows a page, page 3 starts past the third match, so no products come back
            // while the total still reports 3.
            found = new LuceneSearchService().SearchResult(WomensShirts(3));
            Assert.Null(found.ProductStyle);
            Assert.Equal(3, found.SolrResult.TotalCount);
        }
    }
}
