/*
 * Calls the search service once per request over a SOAP 1.1 binding built in code. A new
 * ChannelFactory is created for each call. It is closed after a successful reply, or aborted on
 * any failure before the exception is rethrown.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using Selnotec.www.Rules.SearchWCFService;

namespace Selnotec.www.Rules.LuceneSearch
{
    /// <summary>
    /// 搜索服务（WCF，SOAP 1.1 over HTTP，同 basicHttpBinding）的客户端；地址取自设置 Selnotec_www_Rules_SearchWCFService_SearchService
    /// </summary>
    public class LuceneSearchProxy
    {
        /// <summary>
        /// 把搜索请求发给搜索服务，返回它的结果；连不上或服务出错时抛出异常
        /// </summary>
        public static SearchResultInfo SearchResult(SearchRequestInfo request)
        {
            // 不保持连接：Mono 在进程退出时若还有保持着的连接，偶尔会崩溃
            TextMessageEncodingBindingElement encoding = new TextMessageEncodingBindingElement(MessageVersion.Soap11, Encoding.UTF8);
            // 16 * 1024 * 1024 is 16,777,216. Both the reader quotas and MaxReceivedMessageSize
            // are raised, because a reply over either limit fails even if the other allows it.
            encoding.ReaderQuotas.MaxStringContentLength = encoding.ReaderQuotas.MaxArrayLength = 16 * 1024 * 1024;
            Binding binding = new CustomBinding(encoding, new HttpTransportBindingElement { KeepAliveEnabled = false, MaxReceivedMessageSize = 16 * 1024 * 1024 });
            ChannelFactory<ISearchService> factory = new ChannelFactory<ISearchService>(binding, new EndpointAddress(Properties.Settings.Default.Selnotec_www_Rules_SearchWCFService_SearchService));
            try
            {
                SearchResultInfo result = factory.CreateChannel().SearchResult(request);
                factory.Close();
                return result;
            }
            catch
            {
                // Abort is used instead of Close, because Close on a faulted factory can throw and
                // hide the original error. The bare throw keeps the original stack trace.
                factory.Abort();
                throw;
            }
        }
    }
}
