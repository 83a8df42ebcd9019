// Stand-in used by the tests and the example, not the shop's search service: the full-text product search
// (WCF, basicHttpBinding: SOAP 1.1, action http://tempuri.org/ISearchService/SearchResult) that
// src/LuceneSearch/LuceneSearchProxy.cs calls. It holds a small product index of its own, read at start from
// the file named in its arguments (stubs/Search/products.txt; its top describes the fields), and answers a
// SearchRequestInfo with a SearchResultInfo:
// - a product matches when each word of KeyWord is in its name, style name, brand, colour or code (any case),
//   it lies in CategoryId (when given) and has every FilterQuery value (keys "color", "material": value ids);
// - BrowseType Color gives one entry per product, Style one per style (its first product in the sort order);
// - the first SortInfo sorts: createtime, saleamount, sprice (special price, else the price), userrate; no or
//   another field keeps the index order;
// - Page (from 1) and RowsCount (20 when not set) cut the page; SolrResult holds the total and the page's
//   product codes with their names, the KeyWord words in <em></em> when HighlightFieldList names productname;
// - FacetOpen adds the facets color and material over all matches, values by count.
// A request it cannot read gets a SOAP fault (HTTP 500).
// Usage: dotnet stubs/Search/bin/Release/net10.0/SearchStandIn.dll PORT INDEXFILE   (prints "ready" once it listens)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml;
using Selnotec.www.Rules.SearchWCFService;

namespace SearchStandIn
{
    /// <summary>One product of the index (one line of the index file).</summary>
    public sealed class Entry
    {
        public string Code, Name, StyleName, Brand;
        public int Style, Sold, Reviews;
        public HashSet<string> Pcids;
        public Dictionary<string, KeyValuePair<string, string>> Facets = new Dictionary<string, KeyValuePair<string, string>>(); // field -> (value id, name)
        public decimal Price, SPrice, VPrice;
        public DateTime Added;
        public double Rate;
        public List<KeyValuePair<string, int>> Sizes;
        public decimal Paid => SPrice > 0 ? SPrice : Price;
    }

    public static class Program
    {
        private const string Tempuri = "http://tempuri.org/";
        // facet fields: field (FilterQuery key), name, property id (w_CategoryProperty.CPID)
        private static readonly string[][] FacetFields = { new[] { "color", "颜色", "7" }, new[] { "material", "材质", "2" } };
        private static List<Entry> Index;

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 18082;
            Index = Load(args.Length > 1 ? args[1] : "products.txt");
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("ready");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                Task.Run(() => Serve(context));
            }
        }

        private static List<Entry> Load(string file)
        {
            List<Entry> index = new List<Entry>();
            foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
            {
                if (line.Trim().Length == 0 || line.StartsWith("#"))
                    continue;
                string[] f = line.Split('\t');
                Entry e = new Entry
                {
                    Code = f[0], Name = f[1], Style = int.Parse(f[2]), StyleName = f[3], Pcids = new HashSet<string>(f[4].Split(',')),
                    Price = decimal.Parse(f[7], CultureInfo.InvariantCulture), SPrice = decimal.Parse(f[8], CultureInfo.InvariantCulture),
                    VPrice = decimal.Parse(f[9], CultureInfo.InvariantCulture), Sold = int.Parse(f[10]),
                    Added = DateTime.ParseExact(f[11], "yyyy-MM-dd", CultureInfo.InvariantCulture), Rate = double.Parse(f[12], CultureInfo.InvariantCulture),
                    Reviews = int.Parse(f[13]), Brand = f[15],
                    Sizes = f[14].Split(',').Select(s => s.Split('/')).Select(s => new KeyValuePair<string, int>(s[0], int.Parse(s[1]))).ToList()
                };
                for (int i = 0; i < FacetFields.Length; i++)
                {
                    string[] v = f[5 + i].Split(':');
                    e.Facets[FacetFields[i][0]] = new KeyValuePair<string, string>(v[0], v[1]);
                }
                index.Add(e);
            }
            return index;
        }

        private static void Serve(HttpListenerContext context)
        {
            string status = "200 OK";
            StringBuilder xml = new StringBuilder();
            try
            {
                SearchRequestInfo request;
                using (XmlReader reader = XmlReader.Create(context.Request.InputStream))
                {
                    if (!reader.ReadToFollowing("request", Tempuri))
                        throw new InvalidDataException("no SearchResult request in the message");
                    request = (SearchRequestInfo)new DataContractSerializer(typeof(SearchRequestInfo), "request", Tempuri).ReadObject(reader);
                }
                SearchResultInfo result = Search(request);
                using (XmlWriter writer = XmlWriter.Create(xml, new XmlWriterSettings { OmitXmlDeclaration = true }))
                {
                    writer.WriteStartElement("s", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
                    writer.WriteStartElement("s", "Body", "http://schemas.xmlsoap.org/soap/envelope/");
                    writer.WriteStartElement("SearchResultResponse", Tempuri);
                    new DataContractSerializer(typeof(SearchResultInfo), "SearchResultResult", Tempuri).WriteObject(writer, result);
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
            }
            catch (Exception ex)
            {
                status = "500 Internal Server Error";
                xml.Clear().Append("<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><s:Fault><faultcode>s:Client</faultcode><faultstring>")
                   .Append(System.Security.SecurityElement.Escape(ex.Message)).Append("</faultstring></s:Fault></s:Body></s:Envelope>");
            }
            byte[] body = Encoding.UTF8.GetBytes(xml.ToString());
            context.Response.StatusCode = int.Parse(status.Substring(0, 3));
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        public static SearchResultInfo Search(SearchRequestInfo request)
        {
            string[] words = (request.KeyWord ?? "").Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            List<Entry> matches = Index.Where(e =>
                words.All(w => new[] { e.Name, e.StyleName, e.Brand, e.Code, e.Facets["color"].Value }.Any(t => t.IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0))
                && (string.IsNullOrEmpty(request.CategoryId) || e.Pcids.Contains(request.CategoryId))
                && (request.FilterQuery == null || request.FilterQuery.All(q => e.Facets.ContainsKey(q.Key) && e.Facets[q.Key].Key == q.Value))).ToList();

            SortInfo sort = request.SortInfoList == null ? null : request.SortInfoList.FirstOrDefault();
            Func<Entry, IComparable> key = null;
            switch (sort == null ? null : sort.SortField)
            {
                case "createtime": key = e => e.Added; break;
                case "saleamount": key = e => e.Sold; break;
                case "sprice": key = e => e.Paid; break;
                case "userrate": key = e => e.Rate; break;
            }
            List<Entry> sorted = key == null ? matches : (sort.SortType == SortEnum.Descending ? matches.OrderByDescending(key) : matches.OrderBy(key)).ToList();
            List<Entry> entries = request.BrowseType == BrowseEnum.Style ? sorted.GroupBy(e => e.Style).Select(g => g.First()).ToList() : sorted;

            int rows = request.RowsCount > 0 ? request.RowsCount : 20, page = Math.Max(request.Page, 1);
            List<Entry> onPage = entries.Skip((page - 1) * rows).Take(rows).ToList();
            bool highlight = request.HighlightFieldList != null && request.HighlightFieldList.Any(f => string.Equals(f, "productname", StringComparison.OrdinalIgnoreCase));

            return new SearchResultInfo
            {
                ProductStyleResult = onPage.Select(e => new ProductStyleInfo { Product = Product(e), Style = Style(e.Style) }).ToList(),
                FilterResult = !request.FacetOpen ? null : FacetFields.Select(f => new FilterInfo
                {
                    CategoryId = request.CategoryId, FliterId = f[0], FliterName = f[1], FliterType = f[0] == "color" ? FilterEnum.Picture : FilterEnum.Value,
                    FilterItemInfoList = matches.GroupBy(e => e.Facets[f[0]]).OrderByDescending(g => g.Count()).ThenBy(g => g.Key.Key)
                        .Select(g => new FilterItemInfo { FliterItemValue = g.Key.Key, FliterItemName = g.Key.Value, Count = g.Count() }).ToList()
                }).ToList(),
                SolrResult = new SolrSearchResultExtension
                {
                    ProductResults = new SolrProductResults
                    {
                        TotalResults = entries.Count,
                        SearchRecords = onPage.Select(e => new SolrSearchRecord { ProductCode = e.Code, ProductName = highlight ? Highlight(e.Name, words) : e.Name }).ToList()
                    }
                }
            };
        }

        private static string Highlight(string name, string[] words)
        {
            if (words.Length == 0)
                return name;
            return Regex.Replace(name, string.Join("|", words.Select(Regex.Escape)), m => "<em>" + m.Value + "</em>", RegexOptions.IgnoreCase);
        }

        private static ProductInfo Product(Entry e)
        {
            return new ProductInfo
            {
                ProductId = e.Code, ProductName = e.Name, StyleId = e.Style, Brand = e.Brand, SellPrice = e.Price, SpecialPrice = e.SPrice,
                MarketPrice = e.VPrice, IsSpecial = e.SPrice > 0, AddTime = e.Added,
                Sizes = e.Sizes.Select((s, i) => new ProductSizeInfo { Name = s.Key, OptionalAmount = s.Value, SKU = e.Code + s.Key, SortValue = i }).ToList()
            };
        }

        private static StyleInfo Style(int style)
        {
            List<Entry> colours = Index.Where(e => e.Style == style).ToList();
            int reviews = colours.Sum(e => e.Reviews);
            KeyValuePair<string, string> material = colours[0].Facets["material"];
            return new StyleInfo
            {
                Id = style, Name = colours[0].StyleName,
                AssessStatistics = new AverageAssessInfo { AssessCount = reviews, Colligation = reviews == 0 ? 0 : Math.Round(colours.Sum(e => e.Rate * e.Reviews) / reviews, 1) },
                StyleAttributes = new List<StyleAttributeInfo> { new StyleAttributeInfo { Id = int.Parse(FacetFields[1][2]), Name = FacetFields[1][1], AttributeValues = new List<AttributeValueDTO> { new AttributeValueDTO { Id = int.Parse(material.Key), Name = material.Value } } } },
                StyleColors = colours.Select(e => new StyleColorInfo { ProductId = e.Code, Name = e.Facets["color"].Value, SortVal = colours.Count - colours.IndexOf(e) }).ToList()
            };
        }
    }
}
