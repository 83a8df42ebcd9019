// 
// 此源代码是由 Microsoft.VSDesigner 4.0.30319.1 版自动生成。
// 
#pragma warning disable 1591

namespace Selnotec.www.Rules.SelnotecXml.CNCVIPCard {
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
    [System.Web.Services.WebServiceBindingAttribute(Name="CNCVIPCardSoap", Namespace="http://tempuri.org/")]
    public partial class CNCVIPCard : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback CheckCNCVIPCardOperationCompleted;
        
        private System.Threading.SendOrPostCallback UserCNCVIPCardOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public CNCVIPCard() {
            this.Url = global::Selnotec.www.Rules.Properties.Settings.Default.www_Rules_SelnotecXml_CNCVIPCard_CNCVIPCard;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        public event CheckCNCVIPCardCompletedEventHandler CheckCNCVIPCardCompleted;
        
        /// <remarks/>
        public event UserCNCVIPCardCompletedEventHandler UserCNCVIPCardCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CheckCNCVIPCard", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int CheckCNCVIPCard(string CardID) {
            object[] results = this.Invoke("CheckCNCVIPCard", new object[] {
                        CardID});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void CheckCNCVIPCardAsync(string CardID) {
            this.CheckCNCVIPCardAsync(CardID, null);
        }
        
        /// <remarks/>
        public void CheckCNCVIPCardAsync(string CardID, object userState) {
            if ((this.CheckCNCVIPCardOperationCompleted == null)) {
                this.CheckCNCVIPCardOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckCNCVIPCardOperationCompleted);
            }
            this.InvokeAsync("CheckCNCVIPCard", new object[] {
                        CardID}, this.CheckCNCVIPCardOperationCompleted, userState);
        }
        
        private void OnCheckCNCVIPCardOperationCompleted(object arg) {
            if ((this.CheckCNCVIPCardCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CheckCNCVIPCardCompleted(this, new CheckCNCVIPCardCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UserCNCVIPCard", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool UserCNCVIPCard(string CardID, int UserID) {
            object[] results = this.Invoke("UserCNCVIPCard", new object[] {
                        CardID,
                        UserID});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void UserCNCVIPCardAsync(string CardID, int UserID) {
            this.UserCNCVIPCardAsync(CardID, UserID, null);
        }
        
        /// <remarks/>
        public void UserCNCVIPCardAsync(string CardID, int UserID, object userState) {
            if ((this.UserCNCVIPCardOperationCompleted == null)) {
                this.UserCNCVIPCardOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUserCNCVIPCardOperationCompleted);
            }
            this.InvokeAsync("UserCNCVIPCard", new object[] {
                        CardID,
                        UserID}, this.UserCNCVIPCardOperationCompleted, userState);
        }
        
        private void OnUserCNCVIPCardOperationCompleted(object arg) {
            if ((this.UserCNCVIPCardCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UserCNCVIPCardCompleted(this, new UserCNCVIPCardCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CheckCNCVIPCardCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CheckCNCVIPCardCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UserCNCVIPCardCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal UserCNCVIPCardCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void CheckCNCVIPCardCompletedEventHandler(object sender, CheckCNCVIPCardCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void UserCNCVIPCardCompletedEventHandler(object sender, UserCNCVIPCardCompletedEventArgs e);
}

#pragma warning restore 1591
