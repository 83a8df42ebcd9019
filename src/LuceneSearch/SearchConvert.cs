/*
 * Converts search data between the LuceneSearch library's types and the SearchWCFService proxy
 * types, in both directions. ConvertWCFSearchRequestInfo turns an outgoing SearchParaInfo into a
 * SearchRequestInfo. On the way it expands the single sort choice into a one-element sort list and
 * maps the browse and display enums, falling back to defaults for unknown values. ConvertSearchDTO
 * goes the other way: it turns a returned SearchResultInfo into a SearchResultDTO by walking the
 * product/style pairs, the filters and the Solr section, handing each nested list to a private
 * helper. No state is shared between calls, and most list helpers return null instead of an empty
 * list for null or empty input, so callers must null-check nested collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Selnotec.Services.LuceneSearch;
using Selnotec.www.Rules.SearchWCFService;

namespace Selnotec.www.Rules.LuceneSearch
{
    public class SearchConvert
    {
        #region 把LuceneSearch.dll的搜索参数转换成WCF使用的搜索参数(SearchRequestInfo)

        /// <summary>
        /// 把LuceneSearch.dll的搜索参数转换成WCF使用的搜索参数(SearchRequestInfo)
        /// </summary>
        public static SearchRequestInfo ConvertWCFSearchRequestInfo(SearchParaInfo RequestInfo)
        {
            // Scalar fields are assigned straight across; only sorting, browse type and display
            // type go through converters, because the two libraries define separate enum and sort
            // types.
            return new SearchRequestInfo()
            {
                CategoryId = RequestInfo.CategoryId,
                KeyWord = RequestInfo.KeyWord,
                FilterQuery = RequestInfo.FilterQuery,
                SortInfoList = ConvertWCFSortInfo(RequestInfo.SortValue),
                BrowseType = ConvertWCFBrowseEnum(RequestInfo.BrowseType),
                DisplayType = ConvertWCFDisplayEnum(RequestInfo.DisplayType),
                FacetOpen = RequestInfo.FacetOpen,
                HighlightFieldList = RequestInfo.HighlightFieldList,
                RowsCount = RequestInfo.RowsCount,
                Page = RequestInfo.Page
            };
        }

        /// <summary>
        /// Always returns a list with exactly one SortInfo, whose field and direction depend on the
        /// chosen value. For example, HotAsc yields ("saleamount", Ascending) and PriceDesc yields
        /// ("sprice", Descending).
        /// </summary>
        private static List<SortInfo> ConvertWCFSortInfo(SortValueEnum sortvalue)
        {
            List<SortInfo> sortinfolist = new List<SortInfo>();
            SortInfo info = new SortInfo();

            // Only five sort values are recognised; three of them share a field with another
            // (HotDesc and HotAsc both sort by "saleamount", differing only in direction).
            if (sortvalue == SortValueEnum.TimeDesc)
            {
                info.SortField = "createtime";
                info.SortType = SearchWCFService.SortEnum.Descending;
            }
            else if (sortvalue == SortValueEnum.HotDesc)
            {
                info.SortField = "saleamount";
                info.SortType = SearchWCFService.SortEnum.Descending;
            }
            else if (sortvalue == SortValueEnum.PriceDesc)
            {
                info.SortField = "sprice";
                info.SortType = SearchWCFService.SortEnum.Descending;
            }
            else if (sortvalue == SortValueEnum.HotAsc)
            {
                info.SortField = "saleamount";
                info.SortType = SearchWCFService.SortEnum.Ascending;
            }
            else if (sortvalue == SortValueEnum.ComentDesc)
            {
                info.SortField = "userrate";
                info.SortType = SearchWCFService.SortEnum.Descending;
            }
            else
            {
                //兼容之前的版本
            }

            // The SortInfo is added even when no branch matched, so an unrecognised sort value
            // sends one SortInfo with its default-constructed field values rather than an empty
            // list.
            sortinfolist.Add(info);

            return sortinfolist;
        }

        /// <summary>
        /// Maps Ascending and Descending by name; any other value falls through to Ascending.
        /// </summary>
        private static SearchWCFService.SortEnum ConvertWCFSortEnum(Selnotec.Services.LuceneSearch.SortEnum sort)
        {
            if (sort == Selnotec.Services.LuceneSearch.SortEnum.Ascending)
            {
                return SearchWCFService.SortEnum.Ascending;
            }
            else if (sort == Selnotec.Services.LuceneSearch.SortEnum.Descending)
            {
                return SearchWCFService.SortEnum.Descending;
            }
            else 
            {
                return SearchWCFService.SortEnum.Ascending;
            }
        }

        /// <summary>
        /// Color and Style map by name; any other browse value is sent as Color.
        /// </summary>
        private static SearchWCFService.BrowseEnum ConvertWCFBrowseEnum(Selnotec.Services.LuceneSearch.BrowseEnum browse)
        {
            if (browse == Selnotec.Services.LuceneSearch.BrowseEnum.Color)
            {
                return SearchWCFService.BrowseEnum.Color;
            }
            else if (browse == Selnotec.Services.LuceneSearch.BrowseEnum.Style)
            {
                return SearchWCFService.BrowseEnum.Style;
            }
            else
            {
                return SearchWCFService.BrowseEnum.Color;
            }
        }

        /// <summary>
        /// List and Picture map by name; every other display value becomes PicWord, so PicWord acts
        /// as the default.
        /// </summary>
        private static SearchWCFService.DisplayEnum ConvertWCFDisplayEnum(Selnotec.Services.LuceneSearch.DisplayEnum display)
        {
            if (display == Selnotec.Services.LuceneSearch.DisplayEnum.List)
            {
                return SearchWCFService.DisplayEnum.List;
            }
            else if (display == Selnotec.Services.LuceneSearch.DisplayEnum.Picture)
            {
                return SearchWCFService.DisplayEnum.Picture;
            }
            else
            {
                return SearchWCFService.DisplayEnum.PicWord;
            }
        }

        #endregion

        #region 转换SearchResultInfo                

        /// <summary>
        /// 转换SearchResultInfo
        /// </summary>
        public static SearchResultDTO ConvertSearchDTO(SearchResultInfo ResultInfo)
        {
            // A null result yields a null DTO, not an empty one, so callers must check before
            // reading any member.
            if (ResultInfo == null)
                return null;
            SearchResultDTO dto = new SearchResultDTO();

            // ProductStyle is only assigned when there is at least one product/style pair;
            // otherwise it keeps the DTO's default value.
            if (ResultInfo.ProductStyleResult != null && ResultInfo.ProductStyleResult.Count > 0)
            {
                dto.ProductStyle = ConvertStyleAndProductDTO(ResultInfo);
            }

            // FilterResult is always a non-null list, possibly empty, unlike ProductStyle and the
            // nested lists built by the helpers.
            dto.FilterResult = new List<FilterDTO>();
            if (ResultInfo.FilterResult != null && ResultInfo.FilterResult.Count > 0)
            {
                FilterDTO temp;
                foreach (FilterInfo info in ResultInfo.FilterResult)
                {
                    temp = ConvertFilterDTO(info);
                    if (temp != null)
                    {
                        dto.FilterResult.Add(temp);
                    }
                }
            }

            // SolrResult ends up null when the service returned no Solr section or that section
            // has no ProductResults.
            dto.SolrResult = ConvertSolrResultDTO(ResultInfo.SolrResult);
            return dto;
        }

        /// <summary>
        /// 转换ProductStyleResult
        /// </summary>
        private static List<Selnotec.Services.Products.ForSale.DTO.StyleAndProductDTO> ConvertStyleAndProductDTO(SearchResultInfo ResultInfo)
        {
            // Produces one StyleAndProductDTO per ProductStyleInfo, in input order, so each
            // product stays paired with its own style. An empty input gives an empty list here,
            // unlike the other list helpers, but ConvertSearchDTO only calls this when there is at
            // least one item.
            if (ResultInfo == null || ResultInfo.ProductStyleResult == null)
                return null;
            List<Selnotec.Services.Products.ForSale.DTO.StyleAndProductDTO> dtolist = new List<Selnotec.Services.Products.ForSale.DTO.StyleAndProductDTO>();
            Selnotec.Services.Products.ForSale.DTO.StyleAndProductDTO dto = null;
            foreach (ProductStyleInfo info in ResultInfo.ProductStyleResult)
            {
                // A new DTO is created each iteration, so the single variable declared outside the
                // loop never makes two list entries share one object.
                dto = new Selnotec.Services.Products.ForSale.DTO.StyleAndProductDTO();
                dto.Product = ConvertProductDTO(info.Product);
                dto.Style = ConvertStyleDTO(info.Style);
                dtolist.Add(dto);
            }
            return dtolist;
        }

        //转换Productinfo
        private static Selnotec.Services.Products.ForSale.DTO.ProductDTO ConvertProductDTO(ProductInfo productinfo)
        {

            // A null product gives a null Product on the pair while its Style is still converted.
            if (productinfo == null)
                return null;
            // Most fields are copied one to one. Sizes and Images go through helpers that return
            // null for null or empty lists, so a product without sizes or images has null rather
            // than empty collections.
            return new Selnotec.Services.Products.ForSale.DTO.ProductDTO()
            {
                StyleId = productinfo.StyleId,
                ProductId = productinfo.ProductId,
                ProductName = productinfo.ProductName,
                Commend = productinfo.Commend,
                Sizes = ConvertProductSizeDTO(productinfo.Sizes),
                Images = ConvertProductImageDTO(productinfo.Images),
                MarketPrice = productinfo.MarketPrice,
                SalesFlag = productinfo.SalesFlag,
                SpecialPrice = productinfo.SpecialPrice,
                SellPrice = productinfo.SellPrice,
                IsSpecial = productinfo.IsSpecial,
                IsDuanMa = productinfo.IsDuanMa,
                Brand = productinfo.Brand,
                Point = productinfo.Point,
                PointPrice = productinfo.PointPrice,
                ProductType = productinfo.ProductType,
                AddTime = productinfo.AddTime,
                SameCateLink = productinfo.SameCateLink,
                IsDisplayVIP = productinfo.IsDisplayVIP,
                IsOff = productinfo.IsOff
            };
        }

        //转换ProductSize
        private static List<Selnotec.Services.Products.ForSale.DTO.ProductSizeDTO> ConvertProductSizeDTO(List<ProductSizeInfo> sizelist)
        {
            // Null and empty size lists both produce null.
            if (sizelist == null || sizelist.Count == 0)
                return null;
            List<Selnotec.Services.Products.ForSale.DTO.ProductSizeDTO> dtolist = new List<Selnotec.Services.Products.ForSale.DTO.ProductSizeDTO>();
            Selnotec.Services.Products.ForSale.DTO.ProductSizeDTO dto;
            foreach (ProductSizeInfo info in sizelist)
            {
                // Sizes are copied in input order with no sorting; SortValue is carried over
                // unchanged for later consumers to use.
                dto=new Selnotec.Services.Products.ForSale.DTO.ProductSizeDTO();
                dto.Name = info.Name;
                dto.OptionalAmount = info.OptionalAmount;
                dto.SKU = info.SKU;
                dto.SortValue = info.SortValue;
                dtolist.Add(dto);
            }
            return dtolist;
        }

        //转换ProductImage
        private static List<Selnotec.Services.Products.ForSale.DTO.ProductImageDTO> ConvertProductImageDTO(List<ProductImageInfo> imagelist)
        {
            // Null and empty image lists both produce null.
            if (imagelist == null || imagelist.Count == 0)
                return null;
            List<Selnotec.Services.Products.ForSale.DTO.ProductImageDTO> dtolist = new List<Selnotec.Services.Products.ForSale.DTO.ProductImageDTO>();
            Selnotec.Services.Products.ForSale.DTO.ProductImageDTO dto;
            foreach (ProductImageInfo info in imagelist)
            {
                // Only ImageName and Type are copied for each image.
                dto = new Selnotec.Services.Products.ForSale.DTO.ProductImageDTO();
                dto.ImageName = info.ImageName;
                dto.Type = info.Type;
                dtolist.Add(dto);
            }
            return dtolist;
        }


        //转换StyleInfo
        private static Selnotec.Services.Products.ForSale.DTO.StyleDTO ConvertStyleDTO(StyleInfo styleinfo)
        {
            // AttributeDisplayList, MainCategorys, Recommended, Related and Washings are always
            // null in styles built from search results, so code consuming search DTOs cannot rely
            // on them. Assessment, attributes and colours are converted through helpers.
            return new Selnotec.Services.Products.ForSale.DTO.StyleDTO()
            {
                AssessStatistics = ConvertAverageAssessDTO(styleinfo.AssessStatistics),
                AttributeDisplayList = null,
                Description = styleinfo.Description,
                HtmlInfo = styleinfo.HtmlInfo,
                Id = styleinfo.Id,
                ImageDirection = styleinfo.ImageDirection,
                MainCategorys = null,
                Name = styleinfo.Name,
                Recommended = null,
                Related = null,
                SizeDescription = styleinfo.SizeDescription,
                SizeDescriptionUrl = styleinfo.SizeDescriptionUrl,
                StyleAttributes = ConvertStyleAttributeDTO(styleinfo.StyleAttributes),
                StyleColors = ConvertStyleColorDTO(styleinfo.StyleColors),
                Temperature = styleinfo.Temperature,
                Thickness = styleinfo.Thickness,
                Washings = null
            };
        }


        //转换AverageAssessInfo
        private static Selnotec.Services.Products.ForSale.DTO.AverageAssessDTO ConvertAverageAssessDTO(AverageAssessInfo wcfinfo)
        {
            // Only Appearance, AssessCount, Colligation and Comfort come from the source.
            // AppearanceDetail is fixed to null, AppearanceDetailString to an empty string and
            // BigPersent to zero.
            return new Selnotec.Services.Products.ForSale.DTO.AverageAssessDTO()
            {
                Appearance = wcfinfo.Appearance,
                AppearanceDetail = null,
                AppearanceDetailString = "",
                AssessCount = wcfinfo.AssessCount,
                BigPersent = 0,
                Colligation = wcfinfo.Colligation,
                Comfort = wcfinfo.Comfort
            };
        }

        //转换StyleAttributes List
        private static List<Selnotec.Services.Products.ForSale.DTO.StyleAttributeDTO> ConvertStyleAttributeDTO(List<StyleAttributeInfo> wcfinfolist)
        {
            // Null or empty attribute lists give null. Each attribute's values are converted by
            // ConvertAttributeValueDTO, so an attribute with no values gets null AttributeValues.
            if (wcfinfolist == null || wcfinfolist.Count == 0)
                return null;
            List<Selnotec.Services.Products.ForSale.DTO.StyleAttributeDTO> dtolist = new List<Selnotec.Services.Products.ForSale.DTO.StyleAttributeDTO>();
            Selnotec.Services.Products.ForSale.DTO.StyleAttributeDTO dto;
            foreach (StyleAttributeInfo wcfinfo in wcfinfolist)
            {
                dto = new Selnotec.Services.Products.ForSale.DTO.StyleAttributeDTO();
                dto.Id = wcfinfo.Id;
                dto.Name = wcfinfo.Name;
                dto.AttributeValues = ConvertAttributeValueDTO(wcfinfo.AttributeValues);
                dtolist.Add(dto);
            }
            return dtolist;
        }


        //转换AttributeValue
        private static List<Selnotec.Services.Products.ForSale.DTO.AttributeValueDTO> ConvertAttributeValueDTO(List<SearchWCFService.AttributeValueDTO> wcfinfolist)
        {
            // Takes the service's AttributeValueDTO and produces the ForSale AttributeValueDTO of
            // the same name; the fully qualified names keep the two types apart. Only Id and Name
            // are copied.
            if (wcfinfolist == null || wcfinfolist.Count == 0)
                return null;
            List<Selnotec.Services.Products.ForSale.DTO.AttributeValueDTO> dtolist = new List<Selnotec.Services.Products.ForSale.DTO.AttributeValueDTO>();
            Selnotec.Services.Products.ForSale.DTO.AttributeValueDTO dto;
            foreach (SearchWCFService.AttributeValueDTO wcfinfo in wcfinfolist)
            {
                dto = new Selnotec.Services.Products.ForSale.DTO.AttributeValueDTO();
                dto.Id = wcfinfo.Id;
                dto.Name = wcfinfo.Name;
                dtolist.Add(dto);
            }
            return dtolist;
        }

        //转换 StyleColorInfo
        private static List<Selnotec.Services.Products.ForSale.DTO.StyleColorDTO> ConvertStyleColorDTO(List<StyleColorInfo> wcfinfolist)
        {
            // Null or empty colour lists give null. Each colour keeps its ProductId, which ties it
            // to a product, and its SortVal, which is passed through without reordering the list.
            if (wcfinfolist == null || wcfinfolist.Count == 0)
                return null;
            List<Selnotec.Services.Products.ForSale.DTO.StyleColorDTO> dtolist = new List<Selnotec.Services.Products.ForSale.DTO.StyleColorDTO>();
            Selnotec.Services.Products.ForSale.DTO.StyleColorDTO dto;
            foreach (StyleColorInfo info in wcfinfolist)
            {
                dto = new Selnotec.Services.Products.ForSale.DTO.StyleColorDTO();
                dto.ColorPic = info.ColorPic;
                dto.Name = info.Name;
                dto.ProductId = info.ProductId;
                dto.SortVal = info.SortVal;
                dtolist.Add(dto);
            }
            return dtolist;
        }

        //转换Filter
        private static FilterDTO ConvertFilterDTO(FilterInfo filterinfo)
        {
            // The source's Fliter-spelled members map onto the DTO's Filter-spelled ones, except
            // FliterType, which keeps that spelling on the DTO. FilterItemInfoList is null when
            // the filter has no items.
            return new FilterDTO()
            {
                CategoryId = filterinfo.CategoryId,
                FilterId = filterinfo.FliterId,
                FilterName = filterinfo.FliterName,
                FliterType = ConvertFliterType(filterinfo.FliterType),
                FilterItemInfoList = ConvertFilterItemDTO(filterinfo.FilterItemInfoList)
            };
        }

        //转换 FilterItem
        private static List<FilterItemDTO> ConvertFilterItemDTO(List<FilterItemInfo> iteminfolist)
        {
            // Null or empty item lists give null.
            if (iteminfolist == null || iteminfolist.Count == 0)
                return null;
            List<FilterItemDTO> dtolist = new List<FilterItemDTO>();
            foreach (FilterItemInfo info in iteminfolist)
            {
                // The FilterItemDTO constructor takes name, value and count by position, so the
                // argument order must match that constructor.
                dtolist.Add(new Selnotec.Services.LuceneSearch.FilterItemDTO(info.FliterItemName, info.FliterItemValue, info.Count));
            }
            return dtolist;
        }

        //转换FilterEnum
        private static Selnotec.Services.LuceneSearch.FilterEnum ConvertFliterType(SearchWCFService.FilterEnum type)
        {
            // DropDown and Picture map by name; any other service filter type becomes Default.
            if (type == SearchWCFService.FilterEnum.DropDown)
            {
                return Selnotec.Services.LuceneSearch.FilterEnum.DropDown;
            }
            else if (type == SearchWCFService.FilterEnum.Picture)
            {
                return Selnotec.Services.LuceneSearch.FilterEnum.Picture;
            }
            else
            {
                return Selnotec.Services.LuceneSearch.FilterEnum.Default;
            }
        }

        //转换SolrResult
        private static SolrResultDTO ConvertSolrResultDTO(SolrSearchResultExtension SolrResult)
        {
            // Returns null unless both the Solr section and its ProductResults are present.
            if (SolrResult == null || SolrResult.ProductResults == null)
                return null;
            // TotalCount is copied from TotalResults. HighLightList is null when there are no
            // search records, so it is never an empty list.
            return new SolrResultDTO()
            {
                TotalCount = SolrResult.ProductResults.TotalResults,
                HighLightList = (SolrResult.ProductResults.SearchRecords == null || SolrResult.ProductResults.SearchRecords.Count == 0) ? null : 
                    ConvertHighLightDTO(SolrResult.ProductResults.SearchRecords)
            };
        }

        //转换highligt 
        private static List<HighLightDTO> ConvertHighLightDTO(List<SolrSearchRecord> wcfinfolist)
        {
            // Null and empty record lists both give null.
            if (wcfinfolist == null || wcfinfolist.Count == 0)
                return null;
            List<HighLightDTO> dtolist = new List<HighLightDTO>();
            HighLightDTO dto;
            // Each Solr record is reduced to its ProductCode and ProductName; the record's other
            // fields are not carried into the DTO.
            foreach (SolrSearchRecord info in wcfinfolist)
            {
                dto = new HighLightDTO();
                dto.ProductCode = info.ProductCode;
                dto.ProductName = info.ProductName;
                dtolist.Add(dto);
            }
            return dtolist;
        }
        #endregion        
    }
}
