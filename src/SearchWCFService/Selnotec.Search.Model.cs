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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SearchResultInfo", Namespace="http://schemas.datacontract.org/2004/07/Selnotec.Search.Model")]
    [System.SerializableAttribute()]
    public partial class SearchResultInfo : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<Selnotec.www.Rules.SearchWCFService.FilterInfo> FilterResultField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<Selnotec.www.Rules.SearchWCFService.ProductStyleInfo> ProductStyleResultField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Selnotec.www.Rules.SearchWCFService.SolrSearchResultExtension SolrResultField;
        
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
        public System.Collections.Generic.List<Selnotec.www.Rules.SearchWCFService.FilterInfo> FilterResult {
            get {
                return this.FilterResultField;
            }
            set {
                this.FilterResultField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<Selnotec.www.Rules.SearchWCFService.ProductStyleInfo> ProductStyleResult {
            get {
                return this.ProductStyleResultField;
            }
            set {
                this.ProductStyleResultField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Selnotec.www.Rules.SearchWCFService.SolrSearchResultExtension SolrResult {
            get {
                return this.SolrResultField;
            }
            set {
                this.SolrResultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductStyleInfo", Namespace="http://schemas.datacontract.org/2004/07/Selnotec.Search.Model")]
    [System.SerializableAttribute()]
    public partial class ProductStyleInfo : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Selnotec.www.Rules.SearchWCFService.ProductInfo ProductField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Selnotec.www.Rules.SearchWCFService.StyleInfo StyleField;
        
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
        public Selnotec.www.Rules.SearchWCFService.ProductInfo Product {
            get {
                return this.ProductField;
            }
            set {
                this.ProductField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Selnotec.www.Rules.SearchWCFService.StyleInfo Style {
            get {
                return this.StyleField;
            }
            set {
                this.StyleField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductInfo", Namespace="http://schemas.datacontract.org/2004/07/Selnotec.Search.Model")]
    [System.SerializableAttribute()]
    public partial class ProductInfo : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime AddTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BrandField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CommendField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<Selnotec.www.Rules.SearchWCFService.ProductImageInfo> ImagesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsDisplayVIPField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsDuanMaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsOffField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsSpecialField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal MarketPriceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PointField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PointPriceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProductIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProductNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ProductTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SalesFlagField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SameCateLinkField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal SellPriceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<Selnotec.www.Rules.SearchWCFService.ProductSizeInfo> SizesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal SpecialPriceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int StyleIdField;
        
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
        public System.DateTime AddTime {
            get {
                return this.AddTimeField;
            }
            set {
                this.AddTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Brand {
            get {
                return this.BrandField;
            }
            set {
                this.BrandField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Commend {
            get {
                return this.CommendField;
            }
            set {
                this.CommendField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<Selnotec.www.Rules.SearchWCFService.ProductImageInfo> Images {
            get {
                return this.ImagesField;
            }
            set {
                this.ImagesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDisplayVIP {
            get {
                return this.IsDisplayVIPField;
            }
            set {
                this.IsDisplayVIPField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDuanMa {
            get {
                return this.IsDuanMaField;
            }
            set {
                this.IsDuanMaField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsOff {
            get {
                return this.IsOffField;
            }
            set {
                this.IsOffField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsSpecial {
            get {
                return this.IsSpecialField;
            }
            set {
                this.IsSpecialField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal MarketPrice {
            get {
                return this.MarketPriceField;
            }
            set {
                this.MarketPriceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Point {
            get {
                return this.PointField;
            }
            set {
                this.PointField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PointPrice {
            get {
                return this.PointPriceField;
            }
            set {
                this.PointPriceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductId {
            get {
                return this.ProductIdField;
            }
            set {
                this.ProductIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductName {
            get {
                return this.ProductNameField;
            }
            set {
                this.ProductNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ProductType {
            get {
                return this.ProductTypeField;
            }
            set {
                this.ProductTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SalesFlag {
            get {
                return this.SalesFlagField;
            }
            set {
                this.SalesFlagField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SameCateLink {
            get {
                return this.SameCateLinkField;
            }
            set {
                this.SameCateLinkField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal SellPrice {
            get {
                return this.SellPriceField;
            }
            set {
                this.SellPriceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<Selnotec.www.Rules.SearchWCFService.ProductSizeInfo> Sizes {
            get {
                return this.SizesField;
            }
            set {
                this.SizesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal SpecialPrice {
            get {
                return this.SpecialPriceField;
            }
            set {
                this.SpecialPriceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int StyleId {
            get {
                return this.StyleIdField;
            }
            set {
                this.StyleIdField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductSizeInfo", Namespace="http://schemas.datacontract.org/2004/07/Selnotec.Search.Model")]
    [System.SerializableAttribute()]
    public partial class ProductSizeInfo : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int OptionalAmountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SKUField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SortValueField;
        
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
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int OptionalAmount {
            get {
                return this.OptionalAmountField;
            }
            set {
                this.OptionalAmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SKU {
            get {
                return this.SKUField;
            }
            set {
                this.SKUField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SortValue {
            get {
                return this.SortValueField;
            }
            set {
                this.SortValueField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductImageInfo", Namespace="http://schemas.datacontract.org/2004/07/Selnotec.Search.Model")]
    [System.SerializableAttribute()]
    public partial class ProductImageInfo : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ImageNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int TypeField;
        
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
        public string ImageName {
            get {
                return this.ImageNameField;
            }
            set {
                this.ImageNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Type {
            get {
                return this.TypeField;
            }
            set {
                this.TypeField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="StyleInfo", Namespace="http://schemas.datacontract.org/2004/07/Selnotec.Search.Model")]
    [System.SerializableAttribute()]
    public partial class StyleInfo : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Selnotec.www.Rules.SearchWCFService.AverageAssessInfo AssessStatisticsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HtmlInfoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ImageDirectionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SizeDescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SizeDescriptionUrlField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<Selnotec.www.Rules.SearchWCFService.StyleAttributeInfo> StyleAttributesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<Selnotec.www.Rules.SearchWCFService.StyleColorInfo> StyleColorsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TemperatureField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ThicknessField;
        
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
        public Selnotec.www.Rules.SearchWCFService.AverageAssessInfo AssessStatistics {
            get {
                return this.AssessStatisticsField;
            }
            set {
                this.AssessStatisticsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                this.DescriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HtmlInfo {
            get {
                return this.HtmlInfoField;
            }
            set {
                this.HtmlInfoField = value;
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
        public int ImageDirection {
            get {
                return this.ImageDirectionField;
            }
            set {
                this.ImageDirectionField = value;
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SizeDescription {
            get {
                return this.SizeDescriptionField;
            }
            set {
                this.SizeDescriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SizeDescriptionUrl {
            get {
                return this.SizeDescriptionUrlField;
            }
            set {
                this.SizeDescriptionUrlField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<Selnotec.www.Rules.SearchWCFService.StyleAttributeInfo> StyleAttributes {
            get {
                return this.StyleAttributesField;
            }
            set {
                this.StyleAttributesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<Selnotec.www.Rules.SearchWCFService.StyleColorInfo> StyleColors {
            get {
                return this.StyleColorsField;
            }
            set {
                this.StyleColorsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Temperature {
            get {
                return this.TemperatureField;
            }
            set {
                this.TemperatureField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Thickness {
            get {
                return this.ThicknessField;
            }
            set {
                this.ThicknessField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AverageAssessInfo", Namespace="http://schemas.datacontract.org/2004/07/Selnotec.Search.Model")]
    [System.SerializableAttribute()]
    public partial class AverageAssessInfo : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double AppearanceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int AssessCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double ColligationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double ComfortField;
        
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
        public double Appearance {
            get {
                return this.AppearanceField;
            }
            set {
                this.AppearanceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AssessCount {
            get {
                return this.AssessCountField;
            }
            set {
                this.AssessCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Colligation {
            get {
                return this.ColligationField;
            }
            set {
                this.ColligationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Comfort {
            get {
                return this.ComfortField;
            }
            set {
                this.ComfortField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="StyleAttributeInfo", Namespace="http://schemas.datacontract.org/2004/07/Selnotec.Search.Model")]
    [System.SerializableAttribute()]
    public partial class StyleAttributeInfo : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<Selnotec.www.Rules.SearchWCFService.AttributeValueDTO> AttributeValuesField;
        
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
        public System.Collections.Generic.List<Selnotec.www.Rules.SearchWCFService.AttributeValueDTO> AttributeValues {
            get {
                return this.AttributeValuesField;
            }
            set {
                this.AttributeValuesField = value;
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="StyleColorInfo", Namespace="http://schemas.datacontract.org/2004/07/Selnotec.Search.Model")]
    [System.SerializableAttribute()]
    public partial class StyleColorInfo : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ColorPicField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProductIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SortValField;
        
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
        public string ColorPic {
            get {
                return this.ColorPicField;
            }
            set {
                this.ColorPicField = value;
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductId {
            get {
                return this.ProductIdField;
            }
            set {
                this.ProductIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SortVal {
            get {
                return this.SortValField;
            }
            set {
                this.SortValField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FilterInfo", Namespace="http://schemas.datacontract.org/2004/07/Selnotec.Search.Model")]
    [System.SerializableAttribute()]
    public partial class FilterInfo : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CategoryIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<Selnotec.www.Rules.SearchWCFService.FilterItemInfo> FilterItemInfoListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FliterIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FliterNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Selnotec.www.Rules.SearchWCFService.FilterEnum FliterTypeField;
        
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
        public string CategoryId {
            get {
                return this.CategoryIdField;
            }
            set {
                this.CategoryIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<Selnotec.www.Rules.SearchWCFService.FilterItemInfo> FilterItemInfoList {
            get {
                return this.FilterItemInfoListField;
            }
            set {
                this.FilterItemInfoListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FliterId {
            get {
                return this.FliterIdField;
            }
            set {
                this.FliterIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FliterName {
            get {
                return this.FliterNameField;
            }
            set {
                this.FliterNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Selnotec.www.Rules.SearchWCFService.FilterEnum FliterType {
            get {
                return this.FliterTypeField;
            }
            set {
                this.FliterTypeField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FilterItemInfo", Namespace="http://schemas.datacontract.org/2004/07/Selnotec.Search.Model")]
    [System.SerializableAttribute()]
    public partial class FilterItemInfo : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FliterItemNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FliterItemValueField;
        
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
        public int Count {
            get {
                return this.CountField;
            }
            set {
                this.CountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FliterItemName {
            get {
                return this.FliterItemNameField;
            }
            set {
                this.FliterItemNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FliterItemValue {
            get {
                return this.FliterItemValueField;
            }
            set {
                this.FliterItemValueField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SolrSearchResultExtension", Namespace="http://schemas.datacontract.org/2004/07/Selnotec.Search.Model")]
    [System.SerializableAttribute()]
    public partial class SolrSearchResultExtension : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Selnotec.www.Rules.SearchWCFService.SolrProductResults ProductResultsField;
        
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
        public Selnotec.www.Rules.SearchWCFService.SolrProductResults ProductResults {
            get {
                return this.ProductResultsField;
            }
            set {
                this.ProductResultsField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SolrProductResults", Namespace="http://schemas.datacontract.org/2004/07/Selnotec.Search.Model")]
    [System.SerializableAttribute()]
    public partial class SolrProductResults : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<Selnotec.www.Rules.SearchWCFService.SolrSearchRecord> SearchRecordsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int TotalResultsField;
        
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
        public System.Collections.Generic.List<Selnotec.www.Rules.SearchWCFService.SolrSearchRecord> SearchRecords {
            get {
                return this.SearchRecordsField;
            }
            set {
                this.SearchRecordsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TotalResults {
            get {
                return this.TotalResultsField;
            }
            set {
                this.TotalResultsField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SolrSearchRecord", Namespace="http://schemas.datacontract.org/2004/07/Selnotec.Search.Model")]
    [System.SerializableAttribute()]
    public partial class SolrSearchRecord : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProductCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProductNameField;
        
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
        public string ProductCode {
            get {
                return this.ProductCodeField;
            }
            set {
                this.ProductCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductName {
            get {
                return this.ProductNameField;
            }
            set {
                this.ProductNameField = value;
            }
        }
    }
}
