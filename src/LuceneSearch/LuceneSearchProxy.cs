using System.ServiceModel;
using Selnotec.www.Rules.SearchWCFService;

namespace Selnotec.www.Rules.LuceneSearch
{
    /// <summary>
    /// 搜索服务（WCF，basicHttpBinding）的客户端；地址取自设置 Selnotec_www_Rules_SearchWCFService_SearchService
    /// </summary>
    public class LuceneSearchProxy
    {
        /// <summary>
        /// 把搜索请求发给搜索服务，返回它的结果；连不上或服务出错时抛出异常
        /// </summary>
        public static SearchResultInfo SearchResult(SearchRequestInfo request)
        {
            BasicHttpBinding binding = new BasicHttpBinding { MaxReceivedMessageSize = 16 * 1024 * 1024 };
            binding.ReaderQuotas.MaxStringContentLength = binding.ReaderQuotas.MaxArrayLength = 16 * 1024 * 1024;
            ChannelFactory<ISearchService> factory = new ChannelFactory<ISearchService>(binding, new EndpointAddress(Properties.Settings.Default.Selnotec_www_Rules_SearchWCFService_SearchService));
            try
            {
                SearchResultInfo result = factory.CreateChannel().SearchResult(request);
                factory.Close();
                return result;
            }
            catch
            {
                factory.Abort();
                throw;
            }
        }
    }
}
