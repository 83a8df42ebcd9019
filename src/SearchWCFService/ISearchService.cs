namespace Selnotec.www.Rules.SearchWCFService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="SearchWCFService.ISearchService")]
    public interface ISearchService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISearchService/SearchResult", ReplyAction="http://tempuri.org/ISearchService/SearchResultResponse")]
        Selnotec.www.Rules.SearchWCFService.SearchResultInfo SearchResult(Selnotec.www.Rules.SearchWCFService.SearchRequestInfo request);
    }
}
