namespace Selnotec.www.Rules.SearchWCFService {
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="DisplayEnum", Namespace="http://schemas.datacontract.org/2004/07/Selnotec.Search.Model")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public enum DisplayEnum {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PicWord = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        List = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Picture = 2,
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="FilterEnum", Namespace="http://schemas.datacontract.org/2004/07/Selnotec.Search.Model")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public enum FilterEnum {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Value = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Picture = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DropDown = 2,
    }
}
