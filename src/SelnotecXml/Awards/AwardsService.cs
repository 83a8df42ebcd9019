using System.Diagnostics;
using System.Web.Services;
using System.ComponentModel;
using System.Web.Services.Protocols;
using System;
using System.Xml.Serialization;
namespace Selnotec.www.Rules.SelnotecXml.Awards {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="AwardsServiceSoap", Namespace="http://www.selnotec.com/")]
    public class AwardsService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback GetAwardsListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAwardsListWEBOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetChangeListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetNoFormOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;

        /// <remarks/>
        public AwardsService() {
            this.Url = global::Selnotec.www.Rules.Properties.Settings.Default.Selnotec_www_Rules_SelnotecXml_Awards_AwardsService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        /// <remarks/>
        public event GetAwardsListCompletedEventHandler GetAwardsListCompleted;

        /// <remarks/>
        public event GetAwardsListWEBCompletedEventHandler GetAwardsListWEBCompleted;

        /// <remarks/>
        public event GetChangeListCompletedEventHandler GetChangeListCompleted;

        /// <remarks/>
        public event GetNoFormCompletedEventHandler GetNoFormCompleted;

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.selnotec.com/GetAwardsList", RequestNamespace="http://www.selnotec.com/", ResponseNamespace="http://www.selnotec.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Awards[] GetAwardsList(int onOff, string EncryptStr, int pageSize, int indexPage, ref int recordCount) {
            object[] results = this.Invoke("GetAwardsList", new object[] {
                        onOff,
                        EncryptStr,
                        pageSize,
                        indexPage,
                        recordCount});
            recordCount = ((int)(results[1]));
            return ((Awards[])(results[0]));
        }
        
        /// <remarks/>
        public void GetAwardsListAsync(int onOff, string EncryptStr, int pageSize, int indexPage, int recordCount) {
            this.GetAwardsListAsync(onOff, EncryptStr, pageSize, indexPage, recordCount, null);
        }
        
        /// <remarks/>
        public void GetAwardsListAsync(int onOff, string EncryptStr, int pageSize, int indexPage, int recordCount, object userState) {
            if ((this.GetAwardsListOperationCompleted == null)) {
                this.GetAwardsListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAwardsListOperationCompleted);
            }
            this.InvokeAsync("GetAwardsList", new object[] {
                        onOff,
                        EncryptStr,
                        pageSize,
                        indexPage,
                        recordCount}, this.GetAwardsListOperationCompleted, userState);
        }
        
        private void OnGetAwardsListOperationCompleted(object arg) {
            if ((this.GetAwardsListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAwardsListCompleted(this, new GetAwardsListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.selnotec.com/GetAwardsListWEB", RequestNamespace="http://www.selnotec.com/", ResponseNamespace="http://www.selnotec.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Awards[] GetAwardsListWEB(string EncryptStr, int pageSize, int indexPage, ref int recordCount) {
            object[] results = this.Invoke("GetAwardsListWEB", new object[] {
                        EncryptStr,
                        pageSize,
                        indexPage,
                        recordCount});
            recordCount = ((int)(results[1]));
            return ((Awards[])(results[0]));
        }
        
        /// <remarks/>
        public void GetAwardsListWEBAsync(string EncryptStr, int pageSize, int indexPage, int recordCount) {
            this.GetAwardsListWEBAsync(EncryptStr, pageSize, indexPage, recordCount, null);
        }
        
        /// <remarks/>
        public void GetAwardsListWEBAsync(string EncryptStr, int pageSize, int indexPage, int recordCount, object userState) {
            if ((this.GetAwardsListWEBOperationCompleted == null)) {
                this.GetAwardsListWEBOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAwardsListWEBOperationCompleted);
            }
            this.InvokeAsync("GetAwardsListWEB", new object[] {
                        EncryptStr,
                        pageSize,
                        indexPage,
                        recordCount}, this.GetAwardsListWEBOperationCompleted, userState);
        }
        
        private void OnGetAwardsListWEBOperationCompleted(object arg) {
            if ((this.GetAwardsListWEBCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAwardsListWEBCompleted(this, new GetAwardsListWEBCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.selnotec.com/GetChangeList", RequestNamespace="http://www.selnotec.com/", ResponseNamespace="http://www.selnotec.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ChangedAward[] GetChangeList(int onOff, string EncryptStr, int pageSize, int indexPage, ref int recordCount, int UserID) {
            object[] results = this.Invoke("GetChangeList", new object[] {
                        onOff,
                        EncryptStr,
                        pageSize,
                        indexPage,
                        recordCount,
                        UserID});
            recordCount = ((int)(results[1]));
            return ((ChangedAward[])(results[0]));
        }
        
        /// <remarks/>
        public void GetChangeListAsync(int onOff, string EncryptStr, int pageSize, int indexPage, int recordCount, int UserID) {
            this.GetChangeListAsync(onOff, EncryptStr, pageSize, indexPage, recordCount, UserID, null);
        }
        
        /// <remarks/>
        public void GetChangeListAsync(int onOff, string EncryptStr, int pageSize, int indexPage, int recordCount, int UserID, object userState) {
            if ((this.GetChangeListOperationCompleted == null)) {
                this.GetChangeListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetChangeListOperationCompleted);
            }
            this.InvokeAsync("GetChangeList", new object[] {
                        onOff,
                        EncryptStr,
                        pageSize,
                        indexPage,
                        recordCount,
                        UserID}, this.GetChangeListOperationCompleted, userState);
        }
        
        private void OnGetChangeListOperationCompleted(object arg) {
            if ((this.GetChangeListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetChangeListCompleted(this, new GetChangeListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.selnotec.com/GetNoForm", RequestNamespace="http://www.selnotec.com/", ResponseNamespace="http://www.selnotec.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ChangedAward[] GetNoForm(int onOff, int UserID, string EncryptStr) {
            object[] results = this.Invoke("GetNoForm", new object[] {
                        onOff,
                        UserID,
                        EncryptStr});
            return ((ChangedAward[])(results[0]));
        }
        
        /// <remarks/>
        public void GetNoFormAsync(int onOff, int UserID, string EncryptStr) {
            this.GetNoFormAsync(onOff, UserID, EncryptStr, null);
        }
        
        /// <remarks/>
        public void GetNoFormAsync(int onOff, int UserID, string EncryptStr, object userState) {
            if ((this.GetNoFormOperationCompleted == null)) {
                this.GetNoFormOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetNoFormOperationCompleted);
            }
            this.InvokeAsync("GetNoForm", new object[] {
                        onOff,
                        UserID,
                        EncryptStr}, this.GetNoFormOperationCompleted, userState);
        }
        
        private void OnGetNoFormOperationCompleted(object arg) {
            if ((this.GetNoFormCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetNoFormCompleted(this, new GetNoFormCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetAwardsListCompletedEventHandler(object sender, GetAwardsListCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetAwardsListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetAwardsListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public Awards[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Awards[])(this.results[0]));
            }
        }
        
        /// <remarks/>
        public int recordCount {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[1]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetAwardsListWEBCompletedEventHandler(object sender, GetAwardsListWEBCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetAwardsListWEBCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetAwardsListWEBCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public Awards[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Awards[])(this.results[0]));
            }
        }
        
        /// <remarks/>
        public int recordCount {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[1]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetChangeListCompletedEventHandler(object sender, GetChangeListCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetChangeListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetChangeListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public ChangedAward[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ChangedAward[])(this.results[0]));
            }
        }
        
        /// <remarks/>
        public int recordCount {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[1]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetNoFormCompletedEventHandler(object sender, GetNoFormCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetNoFormCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetNoFormCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public ChangedAward[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ChangedAward[])(this.results[0]));
            }
        }
    }
}
