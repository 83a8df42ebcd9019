/*
 * Builds HTML pager markup for list, search and comment pages, and the URL strings those pagers
 * link to. Every pager starts from PageCount, which turns a record count and page size into a page
 * total. It then chooses which page numbers to show and emits links for them, with previous and
 * next links around them. Pagers that take a MultiClass write each target page into mc.IndexPage
 * before calling mc.GetUrl or getParasToUrl, so every link follows what mc holds at that moment
 * and mc.IndexPage is left changed after the call. Pagers that take plain arguments build URLs
 * through GetHtmlUrl or GetCommetHtmlUrl. MultipageCN alone writes query-string links and a jump
 * form from a raw parameter string.
 */
using System.Text;
using System;
namespace Selnotec.www.Rules
{
	/// <summary>
	/// MultipageClass 的摘要说明。
	/// </summary>
	public class MultipageClass
	{
		/// <summary>
		/// Renders a six-number window of query-string links, previous and next links and an
		/// optional jump form in a one-row table. PageParameter is the rest of the query string,
		/// for example cat=3&amp;sort=1, and is appended after the page number so the other values
		/// survive paging.
		/// </summary>
		public static string MultipageCN(string targetPage, int IndexPage,int ReCount,int PageSize,string PageParameter,bool showbutton)
		{
			string MultipageStr="";
			// PageSize must be non-zero, because PageCount divides by it.
			int PageCount = MultipageClass.PageCount(ReCount,PageSize);	//总页数
			int PageNumber=6;
			int s=1;
			int e=1;
			// While IndexPage is 6 or less, or there are fewer than six pages, s stays at 1 and e
			// becomes min(6, PageCount).
			if(PageCount>=PageNumber)
				if(IndexPage>6)
				{
					// Past page 6 the window ends on the current page: IndexPage 10 gives s=5 and,
					// below, e=10. The clamp that follows changes s only when IndexPage exceeds
					// PageCount. For example, IndexPage 25 with PageCount 20 gives s=20, which is
					// clamped to 15, so pages 15 to 20 are still listed.
					s=IndexPage-(PageNumber-1);
					if(PageCount>=PageNumber)
						//如果剩余显示页数不足以显示一个PageNumber,则以剩余显示页数显示
						if(s>PageCount-PageNumber+1)
							s=PageCount-PageNumber+1;
				}
			e=s+PageNumber-1;
			// With no records PageCount is 0, so e drops to 0 and the loop adds no numbers.
			if(e>PageCount)
				e=PageCount;
			MultipageStr="<table border='0' cellpadding='0'  width='100%' height='25' align='center'>";
			MultipageStr = MultipageStr + "<tr><td>";
            for (int i=s;i<=e;i++)
			{
				// The current page gets a '#' href, so clicking it does not change the page.
				if(i==IndexPage)
					MultipageStr=MultipageStr+" &nbsp;&nbsp;<a class=\"pageNo\" href='#'><b><font color='red'>"+i+"</font></b> </a>";
				else
					MultipageStr=MultipageStr+" &nbsp;&nbsp;<a class=\"pageNo\" href='?Page="+i+"&"+AttributeEncode(PageParameter)+"' title=第"+i+"页>"+i+"</a>  ";
			}
			// The previous link points at IndexPage-1 only when a lower page exists; otherwise a
			// '#' link with the same label is still written, so the control is always present.
			if(IndexPage>1)
				MultipageStr=MultipageStr+" &nbsp;&nbsp;&nbsp;&nbsp;<a href='?Page="+(IndexPage-1)+"&"+AttributeEncode(PageParameter)+"' title=上一页 class=\"pageNo\">上一页</a>";
			else
				MultipageStr=MultipageStr+"&nbsp;&nbsp;&nbsp;&nbsp;<a href='#' title=上一页 class=\"pageNo\">上一页</a>";
			if (IndexPage < PageCount)
				MultipageStr=MultipageStr+"  &nbsp;&nbsp;&nbsp;&nbsp;<a href='?Page="+(IndexPage+1)+"&"+AttributeEncode(PageParameter)+"' title=下一页  class=\"pageNo\">下一页</a>";
			else
				MultipageStr=MultipageStr+"&nbsp;&nbsp;&nbsp;&nbsp;<a href='#' title=下一页  class=\"pageNo\">下一页</a>";
			MultipageStr=MultipageStr+"</td>";
			if (showbutton)
				MultipageStr=MultipageStr+"<td><form style='line-height: 150%; margin-top: 0; margin-bottom: 0' name='Select_Page' action='?' mothed='get'><input type='text' name='Page' size='2'><input type='submit' value='跳转' name='B1'>"+getPageParameterHidden(splitPageParameter(PageParameter))+"</form></td>";
			MultipageStr=MultipageStr+"</tr></table>";
			return MultipageStr;
		}

		/// <summary>
		/// Lists page 1, the last page and up to two pages on either side of the current one, with
		/// "..." over gaps, followed by previous and next links and the record total. For example,
		/// PageCount 10 and IndexPage 5 give 1 ... 3 4 [5] 6 7 ... 10.
		/// </summary>
		public static string MultipageEN_New(MultiClass mc, bool showbutton)
		{
			StringBuilder sb = new StringBuilder();

			int IndexPage = mc.IndexPage;
			//总记录数
			int ReCount = mc.RecordCount;
			//每页第数
			int PageSize = mc.PageSize;
			//总页数
			int PageCount = MultipageClass.PageCount(ReCount, PageSize);
			//需要显示超链到的页数（单侧）
			int PageNumber = 2;

			// With no records the current page is forced to 0, so no number is highlighted and
			// neither previous nor next is emitted.
			if (PageCount == 0)
				IndexPage = 0;

			//上一页
			if (IndexPage > 1)
			{
				mc.IndexPage = 1;
				// GetUrl reads mc.IndexPage at the moment of each Append, so each target page must
				// be written into mc before its link is built.
				mc.IndexPage = IndexPage - 1;
				sb.Append("<a href=\"" + mc.GetUrl() + "\">");
				sb.Append("上一页");
				sb.Append("</a>&nbsp;");
			}
			// The else-if order decides each number. The current page is tested first, then page
			// 1, then the two pages before, the two after and finally the last page; any other
			// page is skipped.
			for (int i = 1; i < PageCount + 1; i++)
			{				
				//中间页 配上超链接
				if (IndexPage == i)
				{
					sb.Append("<span style=\"color:#a10000; font-weight:100; font-size:12px;\"><b><strong>");
					sb.Append(i.ToString());
					sb.Append("</strong></b></span> ");
				}
				else if (i <2)
				{
					mc.IndexPage = i;
                    sb.Append("<a href=\"" + mc.GetUrl() + "\">");
					sb.Append(i.ToString());
					sb.Append("</a> ");
					// The ellipsis after page 1 appears only when IndexPage is 5 or more, which is
					// when page 2 falls outside the window.
					if (IndexPage > 4 && i == 1)
						sb.Append("... ");

				}

				else if (i > IndexPage - 3 && i < IndexPage)
				{
					mc.IndexPage = i;
					sb.Append("<a href=\"" + mc.GetUrl() + "\">");
					sb.Append(i.ToString());
					sb.Append("</a> ");
				}
				else if (i < IndexPage + 3 && i > IndexPage)
				{
					mc.IndexPage = i;
					sb.Append("<a href=\"" + mc.GetUrl() + "\">");
					sb.Append(i.ToString());
					sb.Append("</a> ");
				}
				else if (i > PageCount - 1)
				{
					// The ellipsis before the last page needs IndexPage below PageCount-2. With
					// PageCount 10, IndexPage 7 shows 8 and 9, so none is written; IndexPage 5
					// writes one.
					if (IndexPage < PageCount- 2 && i > IndexPage + 3)
						sb.Append("... ");
					mc.IndexPage = i;
					sb.Append("<a href=\"" + mc.GetUrl() + "\">");
					sb.Append(i.ToString());
					sb.Append("</a> ");
				}

			}
			if (IndexPage < PageCount)
			{
				mc.IndexPage = IndexPage + 1;
				sb.Append(" <a href=\"" + mc.GetUrl() + "\">");
				sb.Append("下一页 ");
				sb.Append("</a> ");
				// After the next link, mc.IndexPage is left at PageCount. Without a next page it
				// holds whichever page the loop wrote last.
				mc.IndexPage = PageCount;
			}

			sb.Append("共<span style=\"color:#a10000;\">" + mc.RecordCount + "</span>件产品");
			return sb.ToString();
		}

        /// <summary>
        /// Renders the product-list pager as a dl. It holds a view-switch link, which is omitted
        /// for keyword searches, image-based previous and next controls, and either current/total
        /// when isTop is set or the same numbered list as MultipageEN_New.
        /// </summary>
        public static string Multipage(MultiClass mc,bool isTop)
        {
			StringBuilder sb = new StringBuilder();

            int IndexPage = mc.IndexPage;
            //总记录数
            int ReCount = mc.RecordCount;
            //每页第数
            int PageSize = mc.PageSize;
            //总页数
            int PageCount = MultipageClass.PageCount(ReCount, PageSize);
            if (PageCount == 0)
                IndexPage = 0;

            // The switch link's settings go on the object returned by mc.Clone, while the page
            // links below keep using mc.
            MultiClass mcColorSize = (MultiClass)mc.Clone();
            string pageImage = "";
            // StyleList switches to SearchList for IsDuanMa or IsClear lists and to CategoryList
            // otherwise; any other TargetPage switches to StyleList. The image on the link follows
            // the same choice.
            if (mc.TargetPage == "StyleList")
            {
                if (mc.IsDuanMa == 1 || mc.IsClear == 1)
                    mcColorSize.TargetPage = "SearchList";
                else
                    mcColorSize.TargetPage = "CategoryList";
                pageImage = "http://images.shop.example/NewStore/Productlist/flower.png";
            }
            else
            {
                mcColorSize.TargetPage = "StyleList";
                pageImage = "http://images.shop.example/NewStore/Productlist/style.png";
                
            }
            //产品大类或搜索页 颜色页切换
            if (mcColorSize.Listtype == 2)
                mcColorSize.Listtype = 1;
            // The switched view opens at page 1 with RecordCount 0.
            mcColorSize.IndexPage = 1;
            mcColorSize.RecordCount = 0;

            //只有末级分类页 页面才有排序切换
            //目前值是否为末及分类

            bool isLast= false;
            // Lists flagged IsDuanMa, IsClear or IsPoint count as last-level without a lookup;
            // otherwise ProductCategory decides from PCID. OrderType below becomes 0 for
            // last-level lists and 3 for others.
            if (mc.IsDuanMa == 1 || mc.IsClear == 1 ||mc.IsPoint ==1)
            {
                isLast = true; 
            }
            else 
            {
                isLast=Selnotec.www.Rules.ProductCategory.w_ProductCategory.IsPcidLast(mc.PCID.ToString());
            }

            if (!isLast)
            {
                mcColorSize.OrderType = 3;
            }
            else
            {
                mcColorSize.OrderType = 0;
            }

            mcColorSize.IsDuanMa = mc.IsDuanMa;
            mcColorSize.IsClear = mc.IsClear;
            string url = mcColorSize.GetUrl();
            // Only a query without a KeyWord gets the switch link. Both branches open the
            // firstPage cell, which the next block fills.
            if (string.IsNullOrEmpty(mc.KeyWord))
            {
                sb.Append("<dl><dd class=\"change\"><a href=\"" + url + "\"><img src=\""+pageImage+"\" width=\"65\" height=\"17\"  /></a></dd><dd class=\"breakImg\"><img src=\"http://images.shop.example/NewStore/Productlist/break.gif\" width=\"2\" height=\"17\"  /></dd><dd class=\"firstPage\">");
            }
            else
            {
                sb.Append("<dl><dd class=\"breakImg\"><img src=\"http://images.shop.example/NewStore/Productlist/break.gif\" width=\"2\" height=\"17\"  /></dd><dd class=\"firstPage\">");//搜索下'style'与'颜色'链接不显示
            }
            // IndexPage 0 (no records) and IndexPage 1 both show the inactive previous image.
            if (IndexPage == 1 || IndexPage < 1)
            {
                //不能返回上一页
                sb.Append("<img src=\"http://images.shop.example/NewStore/Productlist/pageup_4.gif\" title=\"上一页\"/>");
            }
            else
            {
                //上一页
                mc.IndexPage = IndexPage - 1;
                sb.Append("<a href=\"" + mc.GetUrl() + "\"><img src=\"http://images.shop.example/NewStore/Productlist/pageup_3.gif\" title=\"上一页\"/></a>");
            }
            sb.Append("</dd><dd class=\"curentPage\">");
            if (isTop)
            {
                // The top pager shows only current/total, for example 3/12; with no records it
                // reads 0/0.
                sb.Append(string.Format("<font color=\"#a10000\" ><b>{0}</b></font>/{1}", IndexPage, PageCount));
            }
            else
            {
                // Uses the same selection rules as MultipageEN_New: page 1, the last page, two
                // pages on each side of the current one, and ellipses over gaps.
                for (int i = 1; i < PageCount + 1; i++)
                {
                    //中间页 配上超链接
                    if (IndexPage == i)
                    {
                        sb.Append(string.Format("<span style=\"color:#a10000; font-weight:100; font-size:12px;\"><b><strong>{0}</strong></b></span> ", i));
                    }
                    else if (i < 2)
                    {
                        mc.IndexPage = i;
                        sb.Append(string.Format("<a href=\"{0}\">{1}</a> ", mc.GetUrl(), i));
                        if (IndexPage > 4 && i == 1)
                            sb.Append("... ");

                    }
                    else if (i > IndexPage - 3 && i < IndexPage)
                    {
                        mc.IndexPage = i;
                        sb.Append(string.Format("<a href=\"{0}\">{1}</a> ", mc.GetUrl(), i));
                    }
                    else if (i < IndexPage + 3 && i > IndexPage)
                    {
                        mc.IndexPage = i;
                        sb.Append(string.Format("<a href=\"{0}\">{1}</a> ", mc.GetUrl(), i));
                    }
                    else if (i > PageCount - 1)
                    {
                        if (IndexPage < PageCount - 2 && i > IndexPage + 3)
                            sb.Append("... ");
                        mc.IndexPage = i;
                        sb.Append(string.Format("<a href=\"{0}\">{1}</a> ", mc.GetUrl(), i));
                    }
                }                
            }            
            sb.Append("</dd><dd class=\"pageDown\">");
            // Next is active only for a positive current page below PageCount, so an IndexPage of
            // 0 or below never links onward.
            if(IndexPage>0&&IndexPage<PageCount)
            {
                //有下一页
                mc.IndexPage = IndexPage + 1;
                sb.Append("<a href=\"" + mc.GetUrl() + "\"><img src=\"http://images.shop.example/NewStore/Productlist/pagedown_3.gif\"  title=\"下一页\"/></a>");
            }
            else{
                //不能返回下一页
                sb.Append("<img src=\"http://images.shop.example/NewStore/Productlist/pagedown_4.gif\"   title=\"下一页\"/>");
            }
            sb.Append("</dd></dl>");
            return sb.ToString() ;
        }

		/// <summary>
		/// 在会员服中使用的翻页 接受一个不同的URL格式
		/// </summary>
		/// <param name="mc"></param>
		/// <param name="showbutton"></param>
		/// <returns></returns>
		public static string MultipageEN(MultiClass mc, bool showbutton)
		{
			// Uses the same six-number window as MultipageCN, but every link is a javascript:navto
			// call carrying a getParasToUrl path instead of a query string.
			string MultipageStr = "";
			int PageCount = MultipageClass.PageCount(mc.RecordCount,mc.PageSize);			//总页数
			int PageNumber = 6;
			int s = 1;
			int e = 1;
			// IndexPage is copied first because mc.IndexPage is rewritten for every link below,
			// while the window and the highlight need the original value.
			int IndexPage = mc.IndexPage;
			if(PageCount>=PageNumber)
				if(mc.IndexPage>6)
				{
					// IndexPage-5 equals MultipageCN's IndexPage-(PageNumber-1). The clamp again
					// moves s only when IndexPage exceeds PageCount.
					s = mc.IndexPage - 5;
					if(PageCount>=PageNumber)
						//如果剩余显示页数不足以显示一个PageNumber,则以剩余显示页数显示
						if(s>PageCount-(PageNumber-1))
							s=PageCount-(PageNumber-1);
				}
			e=s+PageNumber-1;
			if(e>PageCount)
				e=PageCount;
			MultipageStr="";
            if (IndexPage > 1)
            {
                mc.IndexPage = IndexPage - 1;
                // The path sits inside a single-quoted JavaScript string and relies on the keyword
                // encoding in getParasToUrl.
                MultipageStr = MultipageStr + "" + "<a href=\"javascript:navto('" + getParasToUrl(mc) + "')\" title=\"上一页\" class=\"pageNo\">上一页</a> ";
            }

            for (int i = s; i <= e; i++)
            {
                if (i == IndexPage)
                    MultipageStr = MultipageStr + "<b><span style=\"color:red; font-weight:bold; font-size:14px;\">" + i + "</span></b> ";
                else
                {
                    mc.IndexPage = i;
                    MultipageStr = MultipageStr + "<a class=\"pageNo\" href=\"javascript:navto('" + getParasToUrl(mc) + "')\" title=第" + i + "页>" + i + "</a>  ";
                }
            }

            if (IndexPage < PageCount)
            {
                mc.IndexPage = IndexPage + 1;
                MultipageStr = MultipageStr + " <a href=\"javascript:navto('" + getParasToUrl(mc) + "')\" title=下一页  class=\"pageNo\">下一页</a> ";
            }

            // The record total is appended even when PageCount is 0, and mc.IndexPage is left at
            // the last page linked.
            MultipageStr = MultipageStr + "共<span style=\"color:#8c0000;\">" + mc.RecordCount + "</span>条记录";
			return MultipageStr;
		}
		/// <summary>
		/// 搜索结果分页
		/// </summary>
		/// <param name="mc"></param>
		/// <param name="showbutton"></param>
		/// <returns></returns>
		public static string MultipageENSearch(MultiClass mc, bool showbutton)
		{
			// Uses the same window and link order as MultipageEN, but the hrefs come straight from
			// mc.GetUrl and the total has no styled span.
			string MultipageStr = "";
			int PageCount = MultipageClass.PageCount(mc.RecordCount,mc.PageSize);			//总页数
			int PageNumber = 6;
			int s = 1;
			int e = 1;
			int IndexPage = mc.IndexPage;
			if(PageCount>=PageNumber)
				if(mc.IndexPage>6)
				{
					s = mc.IndexPage - 5;
					if(PageCount>=PageNumber)
						//如果剩余显示页数不足以显示一个PageNumber,则以剩余显示页数显示
						if(s>PageCount-(PageNumber-1))
							s=PageCount-(PageNumber-1);
				}
			e=s+PageNumber-1;
			if(e>PageCount)
				e=PageCount;
			MultipageStr="";
			if (IndexPage > 1)
			{
				mc.IndexPage = 1;
				// Links are built in the order previous, window, next, each after its page has
				// been written into mc.IndexPage.
				mc.IndexPage = IndexPage - 1;
				MultipageStr = MultipageStr + "" + "<a href='"+mc.GetUrl()+"' title=\"上一页\" class=\"pageNo\">上一页</a>";
			}

			for (int i = s; i <= e; i++)
			{
				if (i == IndexPage)
					MultipageStr = MultipageStr + "<b><span style=\"color:red; font-weight:bold; font-size:14px;\">" + i + "</span></b> ";
				else
				{
					mc.IndexPage = i;
					MultipageStr = MultipageStr + "<a class=\"pageNo\" href='"+mc.GetUrl()+"' title=第" + i + "页>" + i + "</a>  ";
				}
			}

			if (IndexPage < PageCount)
			{
				mc.IndexPage = IndexPage + 1;
				MultipageStr = MultipageStr + " <a href='"+mc.GetUrl()+"' title=下一页  class=\"pageNo\">下一页</a> ";
			}

			MultipageStr = MultipageStr +"共"+ mc.RecordCount + "条记录";
			return MultipageStr;
		}

		/// <summary>
		/// 获得构成MultiClass的URL
		/// 线路必须在该函数内进行UrlEncode
		/// 因为要涉及到空格 否则必须在生成js时进行urlencode 可采用简单的方式进行
		/// </summary>
		/// <returns></returns>
		public static string getParasToUrl(MultiClass mc)
		{
			//产品大类,排序方式,总记录数,当前页码,显示记录数,搜索关键字
			System.Text.StringBuilder sb = new System.Text.StringBuilder(128);
			// Produces TargetPage/PCID-OrderType-RecordCount-IndexPage-PageSize-KeyWord.html and
			// leaves a field empty when its value is 0 or less, so all five dashes stay in place.
			// For example, StyleList with PCID 12, OrderType 0, RecordCount 45, IndexPage 2,
			// PageSize 20 and no keyword gives StyleList/12--45-2-20-.html.
			sb.Append(mc.TargetPage);
			sb.Append("/");
			if (mc.PCID > 0)
				sb.Append(mc.PCID);
			sb.Append("-");
			if (mc.OrderType > 0)
				sb.Append(mc.OrderType);
			sb.Append("-");
			if (mc.RecordCount > 0)
				sb.Append(mc.RecordCount);
			sb.Append("-");
			if (mc.IndexPage > 0)
				sb.Append(mc.IndexPage);
			sb.Append("-");
			if (mc.PageSize > 0)
				sb.Append(mc.PageSize);
			// KeyWord must not be null, because Trim is called on it. A dash in the keyword is
			// swapped for $ato$ before encoding, so it cannot be read as a field separator; for
			// example, x-y becomes x$ato$y, then x%24ato%24y, then x%2524ato%2524y.
			sb.Append("-");
			// The link is a javascript: URL, which the browser percent-decodes before running it, so the
			// '%' of the encoded keyword is encoded once more and a quote reaches navto as %27, not '.
			if (mc.KeyWord.Trim().Length > 0)
			//解决搜索内容中变化的Bug
				sb.Append(System.Web.HttpUtility.UrlEncode(mc.KeyWord.Replace("-","$ato$")).Replace("%", "%25"));
			sb.Append(".html");
			return sb.ToString();
		}
	
		/// <summary>
		/// PageCount为设置分页页数
		/// </summary>
		/// <param name="ReCount"></param>
		/// <param name="PageSize"></param>
		/// <returns></returns>
		public static int PageCount(int ReCount,int PageSize)
		{
			// This is ceiling division: 45 records at 20 per page give 2 full pages plus 1, so 3;
			// 40 records give exactly 2; 0 records give 0. A PageSize of 0 throws
			// DivideByZeroException.
			return (ReCount % PageSize > 0) ? (ReCount / PageSize)+1 : ReCount / PageSize;
		}

		/// <summary>
		/// getPageParameterHidden 取得分页函数的参数值 使用隐藏域传值
		/// </summary>
		/// <param name="al">传入分页函数的分页值 以数组的方式保存</param>
		/// <returns>以Input type&#61;hidden name='参数键' value='参数值'的形式输出</returns>
		public static string getPageParameterHidden(System.Collections.ArrayList al)
		{
			// Each ArrayList item must be a string[] with at least two elements. Any other item
			// throws in the cast or the indexing, and the empty catch skips it without an error.
			// Elements past the second are ignored.
			string hidden="";
			int p=0;
			while(p<al.Count)
			{
				try
				{
					string[] pas=(string[])al[p];
					hidden=hidden+"<input type='hidden' name='"+AttributeEncode(pas[0])+"' value='"+AttributeEncode(pas[1])+"'>";
				}
				catch
				{
				}
				p++;
			}
			return hidden;
		}

		private static string AttributeEncode(string value)
		{
			// Null and empty values come back unchanged, and concatenating a null adds nothing to
			// the markup.
			if (string.IsNullOrEmpty(value))
				return value;
			// After HtmlAttributeEncode, the extra Replace ensures a single quote cannot close the
			// single-quoted attributes this class writes.
			return System.Web.HttpUtility.HtmlAttributeEncode(value).Replace("'", "&#39;");
		}

		/// <summary>
		/// splitPageParameter 拆分分页需要的参数 返回类型可以用于getPageParameterHidden 函数的参数
		/// </summary>
		/// <param name="PageParameter">一个参数的集合 以&amp;引索</param>
		/// <returns>使用ArrayList集合返回 ArrayList集合每一參數是一個一維string[] 數組</returns>
		public static System.Collections.ArrayList splitPageParameter(string PageParameter)
		{	
			
			// Null or empty input gives an empty list. A segment is kept only when splitting it on
			// '=' gives at least two parts, so getPageParameterHidden can read indexes 0 and 1 of
			// every entry it receives from here.
			System.Collections.ArrayList al=new System.Collections.ArrayList();
			if(PageParameter!=null&&PageParameter!="")
			{
				//以&拆分参数
				string[] pp=Selnotec.PMethod.StringOper.SplitMulti(PageParameter ,"&");
				for(int i=0;i<pp.Length;i++)
				{
					if(pp[i]!=null&&pp[i]!="")
					{
						string[] PW=Selnotec.PMethod.StringOper.SplitMulti(pp[i] ,"=");
						if(PW!=null&&PW.Length>=2)
						{
							al.Add(PW);
						}
					}
				}
			}
			return al;
		}

		/// <summary>
		/// 获得
		/// </summary>
		/// <param name="targetPage"></param>
		/// <param name="pageIndex"></param>
		/// <param name="recordCount"></param>
		/// <param name="param"></param>
		/// <returns></returns>
		public static string GetHtmlUrl(string targetPage, int pageIndex, int recordCount, string[] param)
		{
			// Joins targetPage, each param, the page and the record total with dashes before
			// .html. For example, list with {3, 1}, page 2 and 45 records gives
			// list-3-1-2-45.html, and a null param gives list-2-45.html.
			System.Text.StringBuilder sb = new StringBuilder();
			sb.Append(targetPage);
			if (param != null)
			{
				for (int i = 0; i < param.Length; i++)
				{
					sb.Append("-");					
                    sb.Append(param[i]);
				}
			}
			sb.Append("-" + pageIndex);
			sb.Append("-" + recordCount);            
			sb.Append(".html");
			return sb.ToString();
		}

		/// <summary>
		/// 支持HTML化的产品列表页
		/// </summary>
		/// <param name="targetPage">目标页</param>
		/// <param name="pageIndex">当前页数</param>
		/// <param name="recordCount">记录总数</param>
		/// <param name="pageSize">每页产品数</param>
		/// <param name="param">参数数组</param>
		/// <returns></returns>
		public static string MultipageHtmlCN(string targetPage, int pageIndex,int recordCount,int pageSize ,string[] param)
		{				
			// Shows a summary of records, page size and page i/n, then up to five numbers,
			// pageNumber 2 on each side of the current page, with first/previous and next/last
			// links built by GetHtmlUrl.
			StringBuilder multipageStr = new StringBuilder();
			//总页数
			int pageCount = PageCount(recordCount, pageSize);
			int pageNumber = 2;
			int s = 1;
			int e = 1;
			if (pageCount == 0)
				pageIndex = 0;

			multipageStr.Append("<table border='0' cellpadding='0'  width='100%' height='25' style=\"text-align:right\">");
			multipageStr.Append("<tr><td>");
			multipageStr.Append("共 <b>" + recordCount + "</b> 条记录 ");
			multipageStr.Append("每页：<b>" + pageSize + "</b>条");
			multipageStr.Append("页次：<b>" + pageIndex + "</b>/<b>" + pageCount + "</b> ");
			multipageStr.Append("分页：");
			// The window is clamped to the range 1 to pageCount: page 5 of 6 gives s=3 and e=6.
			// With no records pageIndex is 0, so s becomes 1 and e becomes 0, and no numbers are
			// written.
			s = pageIndex - pageNumber;
			if (s < 1)
			{
				s = 1;
			}
			e = pageIndex + pageNumber;
			if (e > pageCount)
			{
				e = pageCount;
			}
			//首页和上页
			if (pageIndex > 1)
			{
				//首页
				multipageStr.Append("<a href=\"" + GetHtmlUrl(targetPage, 1, recordCount, param) + "\">");
				multipageStr.Append("<FONT face=webdings>9</FONT>");
				multipageStr.Append("</a>");
				//上一页
				multipageStr.Append("<a href=\"" + GetHtmlUrl(targetPage, pageIndex - 1, recordCount, param) + "\">");
				multipageStr.Append("<FONT face=webdings>7</FONT>");
				multipageStr.Append("</a>");
			}
			for (int i = s; i < e + 1; i++)
			{
				multipageStr.Append("&nbsp;");
				if (i == pageIndex)
				{
					multipageStr.Append("<b><font color=red>");
					multipageStr.Append(i.ToString());
					multipageStr.Append("</font></b>");
				}
				else
				{
					multipageStr.Append("<a href=\"" + GetHtmlUrl(targetPage, i, recordCount, param) + "\">");
					multipageStr.Append(i.ToString());
					multipageStr.Append("</a>");
				}
			}
			// Next and last links, to pageIndex+1 and pageCount, are added only below the final
			// page, just as the first and previous pair is written only above page 1.
			multipageStr.Append("&nbsp;");

			//尾页和下一页
			if (pageIndex < pageCount)
			{
				//下一页
				multipageStr.Append("<a href=\"" + GetHtmlUrl(targetPage, pageIndex + 1, recordCount, param) + "\">");
				multipageStr.Append("<FONT face=webdings>8</FONT>");
				multipageStr.Append("</a>");
				//尾页
				multipageStr.Append("<a href=\"" + GetHtmlUrl(targetPage, pageCount, recordCount, param) + "\">");
				multipageStr.Append("<FONT face=webdings>:</FONT>");
				multipageStr.Append("</a>");
			}
			multipageStr.Append("</td></tr></table>");
			return multipageStr.ToString();
		}

		/// <summary>
		/// With IsHTML, builds the same dashed .html form as GetHtmlUrl; otherwise builds
		/// targetPage.aspx?page=N&amp;recordCount=M and appends only param[0] after '&amp;' as it
		/// stands. param[0] must therefore already be a query fragment and must exist whenever
		/// param is non-null. For example, comment with page 2, 45 records and {id=7} gives
		/// comment.aspx?page=2&amp;recordCount=45&amp;id=7.
		/// </summary>
		public static string GetCommetHtmlUrl(string targetPage, int pageIndex, int recordCount, string[] param, bool IsHTML)
		{

			System.Text.StringBuilder sbUrl = new System.Text.StringBuilder();
			//如果是静态页面
			if (IsHTML)
			{
				sbUrl.Append(targetPage);
				if (param != null)
				{
					for (int i = 0; i < param.Length; i++)
					{
						sbUrl.Append("-");					
                        sbUrl.Append(param[i]);
					}
				}
				sbUrl.Append("-" + pageIndex);
				sbUrl.Append("-" + recordCount);
				sbUrl.Append(".html");
			}
			else
			{
				sbUrl.Append(targetPage);
				sbUrl.Append(".aspx?");
		
				sbUrl.Append("page=");
				sbUrl.Append(pageIndex);

				sbUrl.Append("&recordCount=");
				sbUrl.Append(recordCount);

				//说明参数组存在，拼写参数字符
				if (param != null)
				{
					sbUrl.Append("&");
					sbUrl.Append(param[0]);
				}
			}

			return sbUrl.ToString();
		}

		/// <summary>
		/// 调用支持商品评论的html化分页（手册）
		/// </summary>
		/// <param name="targetPage"></param>
		/// <param name="pageIndex"></param>
		/// <param name="recordCount"></param>
		/// <param name="pageSize"></param>
		/// <param name="param"></param>
		/// <returns></returns>
		public static string CommentMultipage(string targetPage, int pageIndex, int recordCount, int pageSize, string[] param)
		{
			// This overload fixes IsHTML to true, so all links use the dashed .html form.
			return CommentMultipage(targetPage, pageIndex, recordCount, pageSize, param, true);
		}

		/// <summary>
		/// 支持商品评论的html化分页
		/// </summary>
		/// <param name="targetPage">目标页</param>
		/// <param name="pageIndex">当前页数</param>
		/// <param name="recordCount">记录总数</param>
		/// <param name="pageSize">每页产品数</param>
		/// <param name="param">参数数组</param>
		/// <param name="IsHTML">是否是静态页面</param>
		/// <returns></returns>
		public static string CommentMultipage(string targetPage, int pageIndex, int recordCount, int pageSize, string[] param, bool IsHTML)
		{			
			
			// Lists pages 1 to 4, the last four pages and the current page, and hides the rest.
			// "..." is written after page 4 when pageIndex is above 5, and before page pageCount-3
			// when pageIndex is below pageCount-4. For example, pageCount 20 and pageIndex 10 give
			// 1 2 3 4 ... [10] ... 17 18 19 20.
			StringBuilder multipageStr = new StringBuilder();
			//总页数
			int pageCount = PageCount(recordCount, pageSize);
			int pageNumber = 1;
			int s = 1;
			int e = 1;
			// With no records pageIndex becomes 0: no number is highlighted, no previous or next
			// image is written, and only the total remains.
			if (pageCount == 0)
				pageIndex = 0;

			if (pageIndex > 1)
			{
				multipageStr.Append("<a href=\"" + GetCommetHtmlUrl(targetPage, pageIndex - 1, recordCount, param, IsHTML) + "\">");
				multipageStr.Append("<img src=\"http://images.shop.example/NewStore/ProductComment/zfxj.jpg\" />");
				multipageStr.Append("</a>&nbsp;");
			}
			// The order of the tests matters: the current page comes first, then i<5, then
			// i>pageCount-4. Any other page produces nothing.
			for (int i = 1; i < pageCount + 1; i++)
			{
				if (pageIndex == i)
				{
                    multipageStr.Append("<strong style=\"color:red\">");
					multipageStr.Append(i.ToString());
					multipageStr.Append("</strong>&nbsp;");
				}
				else if (i < 5)
				{
					multipageStr.Append("<a href=\"" + GetCommetHtmlUrl(targetPage, i, recordCount, param, IsHTML) + "\">");
					multipageStr.Append(i.ToString());
					multipageStr.Append("</a>&nbsp;");
					if (pageIndex > 5 && i == 4)
						multipageStr.Append("...&nbsp;");
				}
				else if (i > pageCount - 4)
				{
					// With pageCount 20 this ellipsis sits before 17 and appears for pageIndex 15
					// or lower; at 16 the current page itself is written right before 17.
					if (pageIndex < pageCount- 4  && i == pageCount- 3)
						multipageStr.Append("...&nbsp;");
					multipageStr.Append("<a href=\"" + GetCommetHtmlUrl(targetPage, i, recordCount, param, IsHTML) + "\">");
					multipageStr.Append(i.ToString());
					multipageStr.Append("</a>&nbsp;");
				}
			}
			if (pageIndex < pageCount)
			{
				multipageStr.Append(" <a href=\"" + GetCommetHtmlUrl(targetPage, pageIndex + 1, recordCount, param, IsHTML) + "\">");
                multipageStr.Append("<img src=\"http://images.shop.example/NewStore/ProductComment/yfxj.jpg\" /> ");
				multipageStr.Append("</a> ");
			}
			multipageStr.Append("共<span id=\"TotleRecordCount\">" + recordCount + "</span>条");
			return multipageStr.ToString();
		}

		/// <summary>
		/// 调用支持商品评论的html化分页（手册）
		/// </summary>
		/// <param name="targetPage"></param>
		/// <param name="pageIndex"></param>
		/// <param name="recordCount"></param>
		/// <param name="pageSize"></param>
		/// <param name="param"></param>
		/// <returns></returns>
		public static string CommentMultipage(string targetPage, int pageIndex, int recordCount, int pageSize, string pinyinName, string[] param)
		{
			// This overload fixes IsHTML to true for the pinyinName form.
			return CommentMultipage(targetPage, pageIndex, recordCount, pageSize, pinyinName, param, true);
		}
		/// <summary>
		/// 支持商品评论的html化分页
		/// </summary>
		/// <param name="targetPage">目标页</param>
		/// <param name="pageIndex">当前页数</param>
		/// <param name="recordCount">记录总数</param>
		/// <param name="pageSize">每页产品数</param>
		/// <param name="pinyinName">商品拼音名称</param>
		/// <param name="param">参数数组</param>
		/// <param name="IsHTML">是否是静态页面</param>
		/// <returns></returns>
		public static string CommentMultipage(string targetPage, int pageIndex, int recordCount, int pageSize, string pinyinName, string[] param, bool IsHTML)
		{

			// Applies the same page selection and ellipsis rules as the overload without
			// pinyinName; every link goes through the GetCommetHtmlUrl overload that adds
			// pinyinName.
			StringBuilder multipageStr = new StringBuilder();
			//总页数
			int pageCount = PageCount(recordCount, pageSize);
			int pageNumber = 1;
			int s = 1;
			int e = 1;
			if (pageCount == 0)
				pageIndex = 0;

			if (pageIndex > 1)
			{
				multipageStr.Append("<a href=\"" + GetCommetHtmlUrl(targetPage, pageIndex - 1, recordCount, pinyinName, param, IsHTML) + "\">");
				multipageStr.Append("<img src=\"http://images.shop.example/NewStore/ProductComment/zfxj.jpg\" />");
				multipageStr.Append("</a>&nbsp;");
			}
			for (int i = 1; i < pageCount + 1; i++)
			{
				if (pageIndex == i)
				{
					multipageStr.Append("<strong style=\"color:red\">");
					multipageStr.Append(i.ToString());
					multipageStr.Append("</strong>&nbsp;");
				}
				else if (i < 5)
				{
					multipageStr.Append("<a href=\"" + GetCommetHtmlUrl(targetPage, i, recordCount, pinyinName, param, IsHTML) + "\">");
					multipageStr.Append(i.ToString());
					multipageStr.Append("</a>&nbsp;");
					if (pageIndex > 5 && i == 4)
						multipageStr.Append("...&nbsp;");
				}
				else if (i > pageCount - 4)
				{
					if (pageIndex < pageCount - 4 && i == pageCount - 3)
						multipageStr.Append("...&nbsp;");
					multipageStr.Append("<a href=\"" + GetCommetHtmlUrl(targetPage, i, recordCount, pinyinName, param, IsHTML) + "\">");
					multipageStr.Append(i.ToString());
					multipageStr.Append("</a>&nbsp;");
				}
			}
			if (pageIndex < pageCount)
			{
				multipageStr.Append(" <a href=\"" + GetCommetHtmlUrl(targetPage, pageIndex + 1, recordCount, pinyinName, param, IsHTML) + "\">");
				multipageStr.Append("<img src=\"http://images.shop.example/NewStore/ProductComment/yfxj.jpg\" /> ");
				multipageStr.Append("</a> ");
			}
			multipageStr.Append("共<span id=\"TotleRecordCount\">" + recordCount + "</span>条");
			return multipageStr.ToString();
		}

		/// <summary>
		/// 获得URL地址
		/// </summary>
		/// <param name="targetPage"></param>
		/// <param name="pageIndex"></param>
		/// <param name="recordCount"></param>
		/// <param name="param"></param>
		/// <param name="IsHTML"></param>
		/// <returns></returns>
		public static string GetCommetHtmlUrl(string targetPage, int pageIndex, int recordCount, string pinyinName, string[] param, bool IsHTML)
		{
			// In .html mode the dashed path gets /pinyinName before the extension, or /pinyin when
			// pinyinName is empty. For example, comment with {7}, page 2, 45 records and abc gives
			// comment-7-2-45/abc.html. The .aspx form ignores pinyinName and otherwise matches the
			// other GetCommetHtmlUrl.
			System.Text.StringBuilder sbUrl = new System.Text.StringBuilder();
			//如果是静态页面
			if (IsHTML)
			{
				sbUrl.Append(targetPage);
				if (param != null)
				{
					for (int i = 0; i < param.Length; i++)
					{
						sbUrl.Append("-");
						sbUrl.Append(param[i]);
					}
				}
				sbUrl.Append("-" + pageIndex);
				sbUrl.Append("-" + recordCount);
				// A null pinyinName is not equal to "", so only "/" is added before .html.
				if (pinyinName != "")
				{
					sbUrl.Append("/" + pinyinName);
				}
				else
				{
					sbUrl.Append("/pinyin");
				}
				sbUrl.Append(".html");
			}
			else
			{
				sbUrl.Append(targetPage);
				sbUrl.Append(".aspx?");

				sbUrl.Append("page=");
				sbUrl.Append(pageIndex);

				sbUrl.Append("&recordCount=");
				sbUrl.Append(recordCount);

				//说明参数组存在，拼写参数字符
				if (param != null)
				{
					sbUrl.Append("&");
					sbUrl.Append(param[0]);
				}
			}

			return sbUrl.ToString();
		}		
	}
}
