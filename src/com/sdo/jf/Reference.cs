#pragma warning disable 1591

namespace Selnotec.www.Rules.com.sdo.jf {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Score.Web.ExchangeScore")]
    public partial class ReturnInfo {
        
        private int retCodeField;
        
        private string retDescField;
        
        private string consumeOrderIdField;
        
        /// <remarks/>
        public int RetCode {
            get {
                return this.retCodeField;
            }
            set {
                this.retCodeField = value;
            }
        }
        
        /// <remarks/>
        public string RetDesc {
            get {
                return this.retDescField;
            }
            set {
                this.retDescField = value;
            }
        }
        
        /// <remarks/>
        public string ConsumeOrderId {
            get {
                return this.consumeOrderIdField;
            }
            set {
                this.consumeOrderIdField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CancelSNDAScoreTradeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal CancelSNDAScoreTradeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public ReturnInfo Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ReturnInfo)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ExchangeServiceSoap", Namespace="Score.Web.ExchangeScore")]
    public partial class ExchangeService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback CancelSNDAScoreTradeOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public ExchangeService() {
            this.Url = global::Selnotec.www.Rules.Properties.Settings.Default.Selnotec_www_Rules_com_sdo_jf_ExchangeService;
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
        public event CancelSNDAScoreTradeCompletedEventHandler CancelSNDAScoreTradeCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Score.Web.ExchangeScore/CancelSNDAScoreTrade", RequestNamespace="Score.Web.ExchangeScore", ResponseNamespace="Score.Web.ExchangeScore", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ReturnInfo CancelSNDAScoreTrade(string merchantID, string sndaConsumeOrderId, string cancelTime, string encryptCode) {
            object[] results = this.Invoke("CancelSNDAScoreTrade", new object[] {
                        merchantID,
                        sndaConsumeOrderId,
                        cancelTime,
                        encryptCode});
            return ((ReturnInfo)(results[0]));
        }
        
        /// <remarks/>
        public void CancelSNDAScoreTradeAsync(string merchantID, string sndaConsumeOrderId, string cancelTime, string encryptCode) {
            this.CancelSNDAScoreTradeAsync(merchantID, sndaConsumeOrderId, cancelTime, encryptCode, null);
        }
        
        /// <remarks/>
        public void CancelSNDAScoreTradeAsync(string merchantID, string sndaConsumeOrderId, string cancelTime, string encryptCode, object userState) {
            if ((this.CancelSNDAScoreTradeOperationCompleted == null)) {
                this.CancelSNDAScoreTradeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCancelSNDAScoreTradeOperationCompleted);
            }
            this.InvokeAsync("CancelSNDAScoreTrade", new object[] {
                        merchantID,
                        sndaConsumeOrderId,
                        cancelTime,
                        encryptCode}, this.CancelSNDAScoreTradeOperationCompleted, userState);
        }
        
        private void OnCancelSNDAScoreTradeOperationCompleted(object arg) {
            if ((this.CancelSNDAScoreTradeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CancelSNDAScoreTradeCompleted(this, new CancelSNDAScoreTradeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    public delegate void CancelSNDAScoreTradeCompletedEventHandler(object sender, CancelSNDAScoreTradeCompletedEventArgs e);
}

#pragma warning restore 1591
