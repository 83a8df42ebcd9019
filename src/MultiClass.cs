/*
 * Holds the filter, sort and paging state of one product-list page and converts it to and from a
 * dash-separated ".html" address. SetParas reads the current request's raw URL and cuts it into
 * segments. Based on TargetPage, it hands them to one Set*Para method that fills fields by
 * position. GetUrl picks the matching Get*Url builder, which writes the same fields back in the
 * same order. TargetPage must be set before SetParas, and Clone gives a copy that shares no
 * mutable state.
 */
using System;
using System.Text;
using Selnotec.PMethod;
using System.Web;
using Selnotec.SalePromotion;

namespace Selnotec.www.Rules
{
    /// <summary>
    /// 多条件分页组件对象
    /// </summary>
    public class MultiClass : ICloneable
    {
        /// <summary>
        /// These initial values are what a page sees when its URL omits a segment, because each
        /// parser skips empty or missing segments and leaves the field untouched; IndexPage
        /// therefore starts at 1, Listtype at 1 and SalePCID at "all".
        /// </summary>
        private int m_IndexPage = 1;
        /// <summary>
        /// PageSize starts at 24, but GetUrl replaces it through SetPageSize with 10 or 40 before
        /// any address is built.
        /// </summary>
        private int m_PageSize = 24;
        private int m_RecordCount = 0;
        private int m_OrderType = 0;
        private string m_TargetPage = "";
        private string m_KeyWord = "";
        private string m_CateList = "";
        private double m_MinPrice = 0;
        private double m_MaxPrice = 0;
        private int m_Listtype = 1;
        private string m_Catename = "";
        private int m_IsDuanMa = 0;
        private string m_SalePCID = "all";
        private int m_IsClear = 0;
        private int m_IsPoint = 0;

        /// <summary>
        /// PCID has no initializer, so it is 0 until set; the builders write 0 and negative values
        /// as an empty segment.
        /// </summary>
        private int m_PCID;
        /// <summary>
        /// 品类ID
        /// </summary>
        public int PCID
        {
            get { return m_PCID; }
            set { m_PCID = value; }
        }
        /// <summary>
        /// 当前页码
        /// </summary>
        public int IndexPage
        {
            get { return m_IndexPage; }
            set { m_IndexPage = value; }
        }
        /// <summary>
        /// 页容量
        /// </summary>
        public int PageSize
        {
            get { return m_PageSize; }
            set { m_PageSize = value; }
        }
        /// <summary>
        /// 总记录数
        /// </summary>
        public int RecordCount
        {
            get { return m_RecordCount; }
            set { m_RecordCount = value; }
        }
        /// <summary>
        /// 排序动词
        /// </summary>
        public int OrderType
        {
            get { return m_OrderType; }
            set { m_OrderType = value; }
        }
        /// <summary>
        /// 查询的类别
        /// </summary>
        public string TargetPage
        {
            get { return m_TargetPage; }
            set { m_TargetPage = value; }
        }
        /// <summary>
        /// 关键词
        /// </summary>
        public string KeyWord
        {
            get { return m_KeyWord; }
            set { m_KeyWord = value; }
        }
        /// <summary>
        /// 属性条件，更多分类
        /// </summary>
        public string CateList
        {
            get { return m_CateList; }
            set { m_CateList = value; }
        }
        /// <summary>
        /// 价格区间（小）
        /// </summary>
        public double MinPrice
        {
            get { return m_MinPrice; }
            set { m_MinPrice = value; }
        }
        /// <summary>
        /// 价格区间（大）
        /// </summary>
        public double MaxPrice
        {
            get { return m_MaxPrice; }
            set { m_MaxPrice = value; }
        }
        /// <summary>
        /// 列表类型
        /// </summary>
        public int Listtype
        {
            get { return m_Listtype; }
            set { m_Listtype = value; }
        }
        /// <summary>
        /// 品类名
        /// </summary>
        public string Catename
        {
            get { return m_Catename; }
            set { m_Catename = value; }
        }
        /// <summary>
        /// 是否断码热销商品
        /// </summary>
        public int IsDuanMa
        {
            get { return m_IsDuanMa; }
            set { m_IsDuanMa = value; }
        }
        /// <summary>
        /// 促销活动
        /// </summary>
        public string SalePCID
        {
            get { return m_SalePCID; }
            set { m_SalePCID = value; }
        }
        /// <summary>
        /// 是否甩卖尾货
        /// </summary>
        public int IsClear
        {
            get { return m_IsClear; }
            set { m_IsClear = value; }
        }
        /// <summary>
        /// 是否赠送积分
        /// </summary>
        public int IsPoint
        {
            get { return m_IsPoint; }
            set { m_IsPoint = value; }
        }
        /// <summary>
        /// Needs a current HTTP request and a TargetPage already set; on an unknown or empty
        /// TargetPage nothing is parsed and all fields keep their values.
        /// </summary>
        public void SetParas()
        {
            string strParas = HttpContext.Current.Request.RawUrl;
            // When the raw URL has no '?', LastIndexOf returns -1, so the whole URL is kept.
            strParas = strParas.Substring(strParas.LastIndexOf('?') + 1);
            // The page name and the ".html" that the Get*Url builders write are dropped first.
            string pageName = "/" + TargetPage + "-";
            // OrdinalIgnoreCase lets a prefix such as "/categorylist-" match even though the
            // switch below compares TargetPage exactly.
            if (strParas.StartsWith(pageName, StringComparison.OrdinalIgnoreCase))
                strParas = strParas.Substring(pageName.Length - 1);
            if (strParas.EndsWith(".html", StringComparison.OrdinalIgnoreCase))
                strParas = strParas.Substring(0, strParas.Length - ".html".Length);
            // If nothing remains after trimming, no field is changed.
            if (!string.IsNullOrEmpty(strParas))
            {
                // Both '-' and '/' split, so "/CategoryList-56693-1-0-1/name.html", cut to
                // "-56693-1-0-1/name", yields the segments "", "56693", "1", "0", "1", "name";
                // each parser reads its fields from index 1 onward, in URL order.
                string[] strArr = strParas.Split('-', '/');
                if (!string.IsNullOrEmpty(TargetPage))
                {
                    // The match is case-sensitive, so TargetPage must be spelled exactly as one of
                    // these six names.
                    switch (TargetPage)
                    {
                        case "CategoryList":
                            SetCategoryPara(strArr);
                            break;
                        case "KeywordList":
                            SetKeywordPara(strArr);
                            break;
                        case "SearchList":
                            SetSearchPara(strArr);
                            break;
                        case "RankList":
                            SetRankPara(strArr);
                            break;
                        case "StyleList":
                            SetStylePara(strArr);
                            break;
                        case "ActionCategoryList":
                            setActiveCategorypara(strArr);
                            break;
                        default:
                            break;

                    }
                }
            }

        }

        /// <summary>
        /// Each Set* helper reads one segment by index; a missing, null or empty segment leaves the
        /// field as it was, while a non-numeric one makes PCID -1, which the builders then write as
        /// an empty segment.
        /// </summary>
        private void SetPCID(int i, string[] strArr)
        {
            if (strArr.Length > i && strArr[i] != null && !string.IsNullOrEmpty(strArr[i].ToString()))
            {
                if (!int.TryParse(strArr[i].ToString().Trim(), out m_PCID))
                    m_PCID = -1;
            }
        }

        /// <summary>
        /// A segment that fails to parse resets the page to 1; a parsed 0 or negative number is
        /// kept here and later written as empty by the builders.
        /// </summary>
        private void SetIndexPage(int i, string[] strArr)
        {
            if (strArr.Length > i && strArr[i] != null && !string.IsNullOrEmpty(strArr[i].ToString()))
            {
                if (!int.TryParse(strArr[i].ToString().Trim(), out m_IndexPage))
                    m_IndexPage = 1;
            }
        }
        /// <summary>
        /// 设置页面容量
        /// </summary>
        /// <param name="i"></param>
        /// <param name="strArr"></param>
        private void SetPageSize(int i, string[] strArr)
        {
            if (strArr.Length > i && strArr[i] != null && !string.IsNullOrEmpty(strArr[i].ToString().Trim()))
            {
                // The fallback of 16 differs from the field's initial 24; either value is replaced
                // by SetPageSize when GetUrl runs.
                if (!int.TryParse(strArr[i].ToString().Trim(), out m_PageSize))
                    m_PageSize = 16;
            }
        }

        private void SetRecordCount(int i, string[] strArr)
        {
            if (strArr.Length > i && strArr[i] != null && !string.IsNullOrEmpty(strArr[i].ToString().Trim()))
            {
                // A bad count becomes 0, which the builders write as an empty segment.
                if (!int.TryParse(strArr[i].ToString().Trim(), out m_RecordCount))
                    m_RecordCount = 0;
            }
        }

        private void SetOrderType(int i, string[] strArr)
        {

            if (strArr.Length > i && strArr[i] != null && !string.IsNullOrEmpty(strArr[i].Trim()))
            {
                if (!int.TryParse(strArr[i].Trim(), out m_OrderType))
                    m_OrderType = 0;
                // Values outside 0 to 3 collapse to 0, so "7" reads back as 0, which the search
                // builder then writes as an empty sort segment and the style builder as "0".
                if (m_OrderType < 0 || m_OrderType > 3)
                {
                    m_OrderType = 0;
                }
            }
        }

        private void SetCateList(int i, string[] strArr)
        {
            if (strArr.Length > i && strArr[i] != null && !string.IsNullOrEmpty(strArr[i].Trim()))
            {
                // CateList is taken raw, so it can carry a comma list such as "117,175,4,409" but
                // not a '-' or '/', which would split into extra segments and shift every later
                // field.
                m_CateList = strArr[i].Trim();
            }
        }

        private void SetMinPrice(int i, string[] strArr)
        {
            if (strArr.Length > i && strArr[i] != null && !string.IsNullOrEmpty(strArr[i].Trim()))
            {
                // A failed parse sets the bound to 0, and 0 is also what the search builder treats
                // as no bound and writes as empty.
                if (!double.TryParse(strArr[i].Trim(), out m_MinPrice))
                {
                    m_MinPrice = 0;
                }
            }
        }

        private void SetMaxPrice(int i, string[] strArr)
        {
            if (strArr.Length > i && strArr[i] != null && !string.IsNullOrEmpty(strArr[i].Trim()))
            {
                if (!double.TryParse(strArr[i].Trim(), out m_MaxPrice))
                {
                    m_MaxPrice = 0;
                }
            }

        }
        private void SetKeyWord(int i, string[] strArr)
        {
            if (strArr.Length > i && strArr[i] != null && !string.IsNullOrEmpty(strArr[i].Trim()))
            {
                // The segment is URL-decoded before StringOper.SqlSafeString sees it, matching the
                // UrlEncode applied when GetSearchUrl and GetKeywordUrl write the keyword.
                m_KeyWord = StringOper.SqlSafeString(HttpContext.Current.Server.UrlDecode(strArr[i].Trim()), true);
            }
        }

        private void SetListtype(int i, string[] strArr)
        {
            if (strArr.Length > i && strArr[i] != null && !string.IsNullOrEmpty(strArr[i].Trim()))
            {
                if (!int.TryParse(strArr[i], out m_Listtype))
                    m_Listtype = 1;
                // Only 0, 1 and 2 are kept; anything else, including a failed parse, becomes 1, so
                // SetPageSize later yields 40 for it.
                if (m_Listtype < 0 || m_Listtype > 2)
                {
                    m_Listtype = 1;
                }
            }
        }

        private void SetCatename(int i, string[] strArr)
        {
            if (strArr.Length > i && strArr[i] != null && !string.IsNullOrEmpty(strArr[i].Trim()))
            {
                // Catename is decoded and passed through StringOper.SqlSafeString but is appended
                // unencoded by the builders, so a '-' or '/' in it would be split into further
                // segments on the next read.
                m_Catename = StringOper.SqlSafeString(HttpContext.Current.Server.UrlDecode(strArr[i].Trim()), true);
            }
        }

        private void SetIsDuanMa(int i, string[] strArr)
        {
            if (strArr.Length > i && strArr[i] != null && !string.IsNullOrEmpty(strArr[i].Trim()))
            {
                // Any integer is accepted here; only the style builder limits it to 0 or 1 when
                // writing.
                if (!int.TryParse(strArr[i], out m_IsDuanMa))
                    m_IsDuanMa = 0;
            }
        }

        private void SetIsClear(int i, string[] strArr)
        {
            if (strArr.Length > i && strArr[i] != null && !string.IsNullOrEmpty(strArr[i].Trim()))
            {
                // This depends on IsDuanMa having been read first, as the search and style parsers
                // do; with IsDuanMa 1 the clearance flag is forced to 0 whatever the segment says.
                if (IsDuanMa == 1)
                {
                    m_IsClear = 0;
                }
                else
                {
                    if (!int.TryParse(strArr[i], out m_IsClear))
                        m_IsClear = 0;
                }
            }
        }

        private void SetSalePCID(int i, string[] strArr)
        {
            if (strArr.Length > i && strArr[i] != null && !string.IsNullOrEmpty(strArr[i].Trim()))
            {
                // SalePCID is set through the property and is decoded and passed through
                // StringOper.SqlSafeString like KeyWord, so text such as "all" is kept as is.
                SalePCID = StringOper.SqlSafeString(HttpContext.Current.Server.UrlDecode(strArr[i].Trim()), true);
            }
        }

        /// <summary>
        /// 是否显示赠送积分
        /// </summary>
        /// <param name="i"></param>
        /// <param name="strArr"></param>
        private void SetIsPoint(int i, string[] strArr)
        {
            if (strArr.Length > i && strArr[i] != null && !string.IsNullOrEmpty(strArr[i].Trim()))
            {
                // Reads both IsDuanMa and IsClear, so it must run after them; if either is 1 the
                // points flag becomes 0. For "1-0-1" as the last three search segments, IsDuanMa 1
                // forces IsPoint to 0.
                if (IsDuanMa == 1 || IsClear == 1)
                {
                    IsPoint = 0;
                }
                else
                {
                    // If the parse fails, TryParse has already stored 0, so the assignment below
                    // keeps it at 0.
                    if (!int.TryParse(strArr[i], out m_IsPoint))
                        IsPoint = 0;
                }
            }
        }

        /// <summary>
        /// Derives PageSize from Listtype alone: an out-of-range Listtype first becomes 1, then 0
        /// gives 10 rows and 1 or 2 give 40, so the default branch is never reached.
        /// </summary>
        private void SetPageSize()
        {
            if (Listtype > 2 || Listtype < 0)
                Listtype = 1;
            switch (Listtype)
            {
                case 0:
                    PageSize = 10;
                    break;
                case 1:
                    PageSize = 40;
                    break;
                case 2:
                    PageSize = 40;
                    break;
                default:
                    break;

            }
        }

        /// <summary>
        /// 修改后搜索页面地址
        /// </summary>
        /// <returns></returns>
        public string GetSearchUrl()
        {
            //取得原请求地址
            string strUrl = HttpContext.Current.Request.Url.ToString();
            //使用StringBuilder提高性能
            StringBuilder strParas = new StringBuilder(128);
            //地址格式：/Category-56693-1-16-0-117,175,4,409-0-0-0-0-0-0-1.html
            strParas.Append("/" + TargetPage);
            //品类id参数
            strParas.Append("-");
            // Every field is written after its own '-' even when empty, so positions stay fixed.
            // With PCID 56693, IndexPage 1, PageSize 40, Listtype 1 and the rest at 0 or empty,
            // the result is "/SearchList-56693-1-40-------1-0-0-0.html", whose split puts Listtype
            // back at index 10.
            if (PCID > 0)
                strParas.Append(PCID);
            //分页参数
            strParas.Append("-");
            if (IndexPage > 0)
                strParas.Append(IndexPage);
            //页容量
            strParas.Append("-");
            if (PageSize > 0)
                strParas.Append(PageSize);
            //总记录数
            strParas.Append("-");
            if (RecordCount > 0)
                strParas.Append(RecordCount);
            //排序方式参数
            strParas.Append("-");
            if (OrderType > 0)
                strParas.Append(OrderType);
            //更多分类参数
            strParas.Append("-");
            if (!string.IsNullOrEmpty(CateList))
                strParas.Append(CateList);
            //价格区间最小值参数
            strParas.Append("-");
            if (MinPrice > 0)
            {
                strParas.Append(MinPrice);
            }
            //价格区间最大值参数
            strParas.Append("-");
            if (MaxPrice > 0)
            {
                strParas.Append(MaxPrice);
            }
            //搜索关键词参数
            strParas.Append("-");
            if (KeyWord.Trim().Length > 0)
                strParas.Append(HttpUtility.UrlEncode(Config.TotUT8Str(KeyWord.Replace("-", ""))));
            //列表类型，大图、列表图、文字列表
            strParas.Append("-");
            // When called through GetUrl, SetPageSize has already clamped Listtype, so this test
            // always passes there.
            if (Listtype >= 0 && Listtype < 3)
                strParas.Append(Listtype);
            //是否断码
            strParas.Append("-");
            // IsDuanMa is written for any value from 0 up, while IsClear and IsPoint are written
            // only when 0 or 1; a skipped value leaves an empty segment that the parser ignores.
            if (IsDuanMa > -1)
                strParas.Append(IsDuanMa);
            //是否甩卖尾货
            strParas.Append("-");
            if (IsClear > -1 && IsClear < 2)
                strParas.Append(IsClear);
            //是否赠送积分
            strParas.Append("-");
            if (IsPoint > -1 && IsPoint < 2)
                strParas.Append(IsPoint);
            strParas.Append(".html");
            return strParas.ToString();
        }

        /// <summary>
        /// 修改后的品类页面地址（没有搜索状态）
        /// </summary>
        /// <returns></returns>
        public string GetCategoryUrl()
        {
            //取得原请求地址
            string strUrl = HttpContext.Current.Request.Url.ToString();
            //使用StringBuilder提高性能
            StringBuilder strParas = new StringBuilder();

            //地址格式：/CategoryList-56693-1-0-1/品类名.html
            strParas.Append("/" + TargetPage);
            //品类id参数
            strParas.Append("-");
            // Writes the four numeric fields that SetCategoryPara reads at indices 1 to 4, then
            // the category name after '/', which lands at index 5.
            if (PCID > 0)
                strParas.Append(PCID);
            //分页参数
            strParas.Append("-");
            if (IndexPage > 0)
                strParas.Append(IndexPage);
            //总记录数
            strParas.Append("-");
            if (RecordCount > 0)
                strParas.Append(RecordCount);
            //列表类型，大图、列表图、文字列表
            strParas.Append("-");
            if (Listtype >= 0 && Listtype < 3)
                strParas.Append(Listtype);
            strParas.Append("/");
            if (!string.IsNullOrEmpty(Catename))
                strParas.Append(Catename);
            strParas.Append(".html");
            return strParas.ToString();
        }

        /// <summary>
        /// Like GetCategoryUrl, but with "--" after Listtype and OrderType after that. For
        /// "-1115-1-10-1--0/category" the split gives "", "1115", "1", "10", "1", "", "0",
        /// "category". setActiveCategorypara reads Catename from the empty index 5 and OrderType
        /// from index 6.
        /// </summary>
        public string GetActionCategoryUrl()
        {
            //取得原请求地址
            string strUrl = HttpContext.Current.Request.Url.ToString();
            //使用StringBuilder提高性能
            StringBuilder strParas = new StringBuilder();
            //格式：/ActionCategoryList-1115-1-10-1--0/category.html
            strParas.Append("/" + TargetPage);
            //品类id参数
            strParas.Append("-");
            if (PCID > 0)
                strParas.Append(PCID);
            //分页参数
            strParas.Append("-");
            if (IndexPage > 0)
                strParas.Append(IndexPage);
            //总记录数
            strParas.Append("-");
            if (RecordCount > 0)
                strParas.Append(RecordCount);
            //列表类型，大图、列表图、文字列表
            strParas.Append("-");
            if (Listtype >= 0 && Listtype < 3)
                strParas.Append(Listtype);
            strParas.Append("--");
            //排序规则
            if (OrderType >= 0 && OrderType <= 4)
                strParas.Append(OrderType);
            strParas.Append("/");
            if (!string.IsNullOrEmpty(Catename))
                strParas.Append(Catename);
            strParas.Append(".html");

            return strParas.ToString();
        }
        /// <summary>
        /// 修改后的关键词页面（没有搜索状态）
        /// </summary>
        /// <returns></returns>
        public string GetKeywordUrl()
        {
            //取得原请求地址
            string strUrl = HttpContext.Current.Request.Url.ToString();
            //使用StringBuilder提高性能
            StringBuilder strParas = new StringBuilder();
            //地址格式：/KeywordList-56693-1-0-1/关键词.html
            strParas.Append("/" + TargetPage);
            //品类id参数
            strParas.Append("-");
            // The keyword follows the '/' and is the fifth field SetKeywordPara reads; it is
            // URL-encoded with dashes removed, just as in GetSearchUrl.
            if (PCID > 0)
                strParas.Append(PCID);
            //分页参数
            strParas.Append("-");
            if (IndexPage > 0)
                strParas.Append(IndexPage);
            //总记录数
            strParas.Append("-");
            if (RecordCount > 0)
                strParas.Append(RecordCount);
            //列表类型，大图、列表图、文字列表
            strParas.Append("-");
            if (Listtype >= 0 && Listtype < 3)
                strParas.Append(Listtype);
            strParas.Append("/");
            //搜索关键词参数
            if (!string.IsNullOrEmpty(KeyWord))
                strParas.Append(HttpUtility.UrlEncode(Config.TotUT8Str(KeyWord.Replace("-", ""))));
            strParas.Append(".html");
            return strParas.ToString();
        }


        /// <summary>
        /// 修改后的促销排行类型列表的访问地址
        /// </summary>
        /// <returns></returns>
        public string GetRankUrl()
        {
            //取得原请求地址
            string strUrl = HttpContext.Current.Request.Url.ToString();
            //使用StringBuilder提高性能
            StringBuilder strParas = new StringBuilder();
            //地址格式：/RankList-1034-1-24-1.html
            strParas.Append("/" + TargetPage);
            //活动PCID
            strParas.Append("-");
            // SalePCID is written unconditionally, so the default "all" appears as
            // "/RankList-all-..." and is read back by SetRankPara at index 1.
            strParas.Append(SalePCID);
            //分页参数
            strParas.Append("-");
            if (IndexPage > 0)
                strParas.Append(IndexPage);
            //总记录数
            strParas.Append("-");
            if (RecordCount > 0)
                strParas.Append(RecordCount);
            //列表类型，大图、列表图、文字列表
            strParas.Append("-");
            if (Listtype >= 0 && Listtype < 3)
                strParas.Append(Listtype);
            strParas.Append(".html");

            return strParas.ToString();
        }

        /// <summary>
        /// 品号页面地址
        /// </summary>
        /// <returns></returns>
        public string GetStyleUrl()
        {
            //取得原请求地址
            string strUrl = HttpContext.Current.Request.Url.ToString();
            //使用StringBuilder提高性能
            StringBuilder strParas = new StringBuilder();
            //地址格式：/StyleList-56693-1-0-1-0-0-0/品类名.html
            strParas.Append("/" + TargetPage);
            //品类id参数
            strParas.Append("-");
            // Field order matches SetStylePara: PCID, page, record count, list type, sort, the two
            // flags, then the name after '/' at index 8.
            if (PCID > 0)
                strParas.Append(PCID);
            //分页参数
            strParas.Append("-");
            if (IndexPage > 0)
                strParas.Append(IndexPage);
            //总记录数
            strParas.Append("-");
            if (RecordCount > 0)
                strParas.Append(RecordCount);
            //列表类型，大图、列表图、文字列表
            strParas.Append("-");
            if (Listtype >= 0 && Listtype < 3)
                strParas.Append(Listtype);
            //排序规则
            strParas.Append("-");
            if (OrderType >= 0 && OrderType < 4)
                strParas.Append(OrderType);
            //断码处理
            strParas.Append("-");
            if (IsDuanMa >= 0 && IsDuanMa < 2)
                strParas.Append(IsDuanMa);
            //甩卖尾货
            strParas.Append("-");
            if (IsClear >= 0 && IsClear < 2)
                strParas.Append(IsClear);
            strParas.Append("/");
            if (!string.IsNullOrEmpty(Catename))
                strParas.Append(Catename);
            strParas.Append(".html");
            return strParas.ToString();
        }
        /// <summary>
        /// 取得调用页面地址
        /// </summary>
        /// <returns></returns>
        public string GetUrl()
        {
            // Runs first so every builder sees a PageSize consistent with Listtype; this
            // overwrites any PageSize read from a search URL and also clamps Listtype on the
            // instance.
            SetPageSize();
            string pageUrl = string.Empty;
            switch (TargetPage)
            {
                case "CategoryList":
                    pageUrl = GetCategoryUrl();
                    break;
                case "KeywordList":
                    pageUrl = GetKeywordUrl();
                    break;
                case "SearchList":
                    pageUrl = GetSearchUrl();
                    break;
                case "RankList":
                    pageUrl = GetRankUrl();
                    break;
                case "StyleList":
                    pageUrl = GetStyleUrl();
                    break;
                case "ActionCategoryList":
                    pageUrl = GetActionCategoryUrl();
                    break;
                default:
                    break;
            }
            // An unrecognised TargetPage gives an empty string.
            return pageUrl;
        }
        /// <summary>
        /// 搜索查询
        /// </summary>
        /// <param name="strArr"></param>
        private void SetSearchPara(string[] strArr)
        {
            // Indices run 1 to 13 in the same order GetSearchUrl writes them; the flag setters at
            // the end rely on this order because each reads the flags set before it.
            int i = 1;
            SetPCID(i++, strArr);
            SetIndexPage(i++, strArr);
            SetPageSize(i++, strArr);
            SetRecordCount(i++, strArr);
            SetOrderType(i++, strArr);
            SetCateList(i++, strArr);
            SetMinPrice(i++, strArr);
            SetMaxPrice(i++, strArr);
            SetKeyWord(i++, strArr);
            SetListtype(i++, strArr);
            SetIsDuanMa(i++, strArr);
            SetIsClear(i++, strArr);
            SetIsPoint(i++, strArr);
        }
        /// <summary>
        /// 关键词查询
        /// </summary>
        /// <param name="strArr"></param>
        private void SetKeywordPara(string[] strArr)
        {
            // With one segment or fewer, nothing is read.
            if (strArr.Length > 1)
            {
                int i = 1;
                m_TargetPage = "KeywordList";
                SetPCID(i++, strArr);
                SetIndexPage(i++, strArr);
                SetRecordCount(i++, strArr);
                SetListtype(i++, strArr);
                SetKeyWord(i++, strArr);
            }
        }
        /// <summary>
        /// 品类查询
        /// </summary>
        /// <param name="strArr"></param>
        private void SetCategoryPara(string[] strArr)
        {
            // Reads PCID, page, record count and list type from indices 1 to 4 and the category
            // name from index 5, the layout GetCategoryUrl writes.
            int i = 1;
            m_TargetPage = "CategoryList";
            SetPCID(i++, strArr);
            SetIndexPage(i++, strArr);
            SetRecordCount(i++, strArr);
            SetListtype(i++, strArr);
            SetCatename(i++, strArr);
        }

        private void setActiveCategorypara(string[] strArr)
        {
            int i = 1;
            m_TargetPage = "ActionCategoryList";
            SetPCID(i++, strArr);
            SetIndexPage(i++, strArr);
            SetRecordCount(i++, strArr);
            SetListtype(i++, strArr);
            SetCatename(i++, strArr);
            SetOrderType(i++, strArr);
        }
        /// <summary>
        /// 排行查询
        /// </summary>
        /// <param name="strArr"></param>
        private void SetRankPara(string[] strArr)
        {
            // Index 1 holds the promotion id as text rather than a number, so SetSalePCID keeps
            // words such as "all".
            int i = 1;
            m_TargetPage = "RankList";
            SetSalePCID(i++, strArr);
            SetIndexPage(i++, strArr);
            SetRecordCount(i++, strArr);
            SetListtype(i++, strArr);
        }
        /// <summary>
        /// 品号查询
        /// </summary>
        /// <param name="strArr"></param>
        private void SetStylePara(string[] strArr)
        {
            int i = 1;
            m_TargetPage = "StyleList";
            SetPCID(i++, strArr);
            SetIndexPage(i++, strArr);
            SetRecordCount(i++, strArr);
            SetListtype(i++, strArr);
            SetOrderType(i++, strArr);
            SetIsDuanMa(i++, strArr);
            // IsClear is read after IsDuanMa so that the override in SetIsClear sees the new
            // IsDuanMa.
            SetIsClear(i++, strArr);
            SetCatename(i++, strArr);
        }

        #region ICloneable 成员
        /// <summary>
        /// 对象复制
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // MemberwiseClone copies every field; since they are all numbers or strings, changing
            // a property on the copy leaves the original untouched.
            MultiClass clonePageObj = this.MemberwiseClone() as MultiClass;
            return clonePageObj;
        }
        #endregion
    }
}
