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
    
    [System.Runtime.Serialization.DataContractAttribute(Name="SortEnum", Namespace="http://schemas.datacontract.org/2004/07/Selnotec.Search.Model")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public enum SortEnum {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ascending = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Descending = 1,
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="BrowseEnum", Namespace="http://schemas.datacontract.org/2004/07/Selnotec.Search.Model")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public enum BrowseEnum {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Color = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Style = 1,
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AttributeValueDTO", Namespace="http://schemas.datacontract.org/2004/07/Selnotec.Search.Model")]
    [System.SerializableAttribute()]
    public partial class AttributeValueDTO : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Id {
            get {
                return this.IdField;
            }
            set {
                this.IdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
    }
}
