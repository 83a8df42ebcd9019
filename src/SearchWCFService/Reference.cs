#pragma warning disable 1591

namespace Selnotec.www.Rules.SearchWCFService {
    
    
    /// <summary>
    /// SearchRequestInfo
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="SearchRequestInfo", Namespace="http://schemas.datacontract.org/2004/07/Selnotec.Search.Model")]
    [global::System.SerializableAttribute()]
    public class SearchRequestInfo : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Holds members that DataContractSerializer read but that match no data member here, so
        /// they survive a read-then-write round trip; NonSerialized keeps this field out of the
        /// binary serialization that the Serializable attribute enables.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// OptionalField lets a deserialized object lack this member, and the same holds for every
        /// field below; a missing member keeps its CLR default, e.g. 0 for Page and RowsCount,
        /// false for FacetOpen, and null for the strings, the dictionary and the lists.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private Selnotec.www.Rules.SearchWCFService.BrowseEnum BrowseTypeField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CategoryIdField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private Selnotec.www.Rules.SearchWCFService.DisplayEnum DisplayTypeField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool FacetOpenField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private global::System.Collections.Generic.Dictionary<string, string> FilterQueryField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private global::System.Collections.Generic.List<string> HighlightFieldListField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string KeyWordField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PageField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int RowsCountField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private global::System.Collections.Generic.List<Selnotec.www.Rules.SearchWCFService.SortInfo> SortInfoListField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            // Unlike the data members, assigning ExtensionData raises no PropertyChanged.
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// DataMember with no Name uses the property name on the wire, so renaming any of these
        /// properties changes the serialized element name and no longer matches the other side of
        /// the contract.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Selnotec.www.Rules.SearchWCFService.BrowseEnum BrowseType {
            get {
                return this.BrowseTypeField;
            }
            set {
                // Value-typed members compare with Equals, so assigning the current value again is
                // a no-op; e.g. setting Page to 2 when it is already 2 raises no event.
                if ((this.BrowseTypeField.Equals(value) != true)) {
                    this.BrowseTypeField = value;
                    // The literal must match the property name exactly, because listeners identify
                    // the changed property by this string; rename both together.
                    this.RaisePropertyChanged("BrowseType");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CategoryId {
            get {
                return this.CategoryIdField;
            }
            set {
                // Reference-typed members compare by identity, not content: assigning a different
                // string instance with equal text still raises the event, while assigning null
                // over null does not.
                if ((object.ReferenceEquals(this.CategoryIdField, value) != true)) {
                    this.CategoryIdField = value;
                    this.RaisePropertyChanged("CategoryId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Selnotec.www.Rules.SearchWCFService.DisplayEnum DisplayType {
            get {
                return this.DisplayTypeField;
            }
            set {
                if ((this.DisplayTypeField.Equals(value) != true)) {
                    this.DisplayTypeField = value;
                    this.RaisePropertyChanged("DisplayType");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool FacetOpen {
            get {
                return this.FacetOpenField;
            }
            set {
                if ((this.FacetOpenField.Equals(value) != true)) {
                    this.FacetOpenField = value;
                    this.RaisePropertyChanged("FacetOpen");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Collections.Generic.Dictionary<string, string> FilterQuery {
            get {
                return this.FilterQueryField;
            }
            set {
                // Because only the reference is compared, adding, removing or changing entries in
                // the dictionary already held here raises no PropertyChanged; only assigning
                // another dictionary instance does.
                if ((object.ReferenceEquals(this.FilterQueryField, value) != true)) {
                    this.FilterQueryField = value;
                    this.RaisePropertyChanged("FilterQuery");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Collections.Generic.List<string> HighlightFieldList {
            get {
                return this.HighlightFieldListField;
            }
            set {
                // Same identity rule as FilterQuery: changing the contents of the list already
                // held here goes unnoticed by listeners.
                if ((object.ReferenceEquals(this.HighlightFieldListField, value) != true)) {
                    this.HighlightFieldListField = value;
                    this.RaisePropertyChanged("HighlightFieldList");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string KeyWord {
            get {
                return this.KeyWordField;
            }
            set {
                if ((object.ReferenceEquals(this.KeyWordField, value) != true)) {
                    this.KeyWordField = value;
                    this.RaisePropertyChanged("KeyWord");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Page {
            get {
                return this.PageField;
            }
            set {
                // No range check is made here, so zero or negative page numbers are stored and
                // serialized as given.
                if ((this.PageField.Equals(value) != true)) {
                    this.PageField = value;
                    this.RaisePropertyChanged("Page");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int RowsCount {
            get {
                return this.RowsCountField;
            }
            set {
                // RowsCount is likewise stored unchecked; any limit on it has to be enforced by
                // callers.
                if ((this.RowsCountField.Equals(value) != true)) {
                    this.RowsCountField = value;
                    this.RaisePropertyChanged("RowsCount");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Collections.Generic.List<Selnotec.www.Rules.SearchWCFService.SortInfo> SortInfoList {
            get {
                return this.SortInfoListField;
            }
            set {
                // Only replacing the list raises the event; adding or reordering SortInfo items in
                // place does not, although the list's order is kept when it is serialized.
                if ((object.ReferenceEquals(this.SortInfoListField, value) != true)) {
                    this.SortInfoListField = value;
                    this.RaisePropertyChanged("SortInfoList");
                }
            }
        }
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Copies the handler to a local before the null check, so a subscriber that removes itself
        /// on another thread between the check and the call cannot cause a NullReferenceException;
        /// with no subscribers nothing happens.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <summary>
    /// SortInfo
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="SortInfo", Namespace="http://schemas.datacontract.org/2004/07/Selnotec.Search.Model")]
    [global::System.SerializableAttribute()]
    public class SortInfo : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Keeps unrecognised members of each sort entry for round-tripping, and like the request's
        /// field it is excluded from binary serialization.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SortFieldField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private Selnotec.www.Rules.SearchWCFService.SortEnum SortTypeField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// SortField is a free string; nothing here checks that it names a field the search side
        /// knows, and a null value is serialized as is.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string SortField {
            get {
                return this.SortFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.SortFieldField, value) != true)) {
                    this.SortFieldField = value;
                    this.RaisePropertyChanged("SortField");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Selnotec.www.Rules.SearchWCFService.SortEnum SortType {
            get {
                return this.SortTypeField;
            }
            set {
                // Reassigning the same SortEnum value raises no event, because Equals finds it
                // unchanged.
                if ((this.SortTypeField.Equals(value) != true)) {
                    this.SortTypeField = value;
                    this.RaisePropertyChanged("SortType");
                }
            }
        }
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Same local-copy pattern as in SearchRequestInfo, so each class raises only its own
        /// PropertyChanged event.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

#pragma warning restore 1591
