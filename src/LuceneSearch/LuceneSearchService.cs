/*
 * Runs a search by converting the site's search parameters into a WCF request, sending it through
 * LuceneSearchProxy and converting the reply back into a SearchResultDTO.
 */
using System;
using System.Web;
using Selnotec.Services.LuceneSearch;
using Selnotec.www.DatasInfo.DataLayer.DataClasses;

namespace Selnotec.www.Rules.LuceneSearch
{
    public class LuceneSearchService : ILuceneSearchService
    {
        public Selnotec.Services.LuceneSearch.SearchResultDTO SearchResult(SearchParaInfo RequestInfo)
        {
            try
            {

                Selnotec.www.Rules.SearchWCFService.SearchRequestInfo SearchRequest = SearchConvert.ConvertWCFSearchRequestInfo(RequestInfo); 
                Selnotec.Services.LuceneSearch.SearchResultDTO SearchResult = SearchConvert.ConvertSearchDTO(LuceneSearchProxy.SearchResult(SearchRequest));

                return SearchResult;
            }
            catch (Exception)
            {
                // Any exception in either conversion or in the remote call yields null, so null
                // means the search failed.
                return null;
            }
            
        }
        

    }
}
