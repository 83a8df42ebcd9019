#pragma warning disable 1591

namespace Selnotec.www.Rules.SelnotecXml.Cards {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="CardSoap", Namespace="http://tempuri.org/")]
    public partial class Card : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback Check_Paid_CardOperationCompleted;
        
        private System.Threading.SendOrPostCallback Select_Card_WebSourceOperationCompleted;
        
        private System.Threading.SendOrPostCallback Select_CardIOOperationCompleted;
        
        private System.Threading.SendOrPostCallback Insert_CardIOOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public Card() {
            this.Url = global::Selnotec.www.Rules.Properties.Settings.Default.www_Rules_SelnotecXml_Cards_Card;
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
        public event Check_Paid_CardCompletedEventHandler Check_Paid_CardCompleted;
        
        /// <remarks/>
        public event Select_Card_WebSourceCompletedEventHandler Select_Card_WebSourceCompleted;
        
        /// <remarks/>
        public event Select_CardIOCompletedEventHandler Select_CardIOCompleted;
        
        /// <remarks/>
        public event Insert_CardIOCompletedEventHandler Insert_CardIOCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Check_Paid_Card", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public double Check_Paid_Card(string CardID, string CardPass, double Nab) {
            object[] results = this.Invoke("Check_Paid_Card", new object[] {
                        CardID,
                        CardPass,
                        Nab});
            return ((double)(results[0]));
        }
        
        /// <remarks/>
        public void Check_Paid_CardAsync(string CardID, string CardPass, double Nab) {
            this.Check_Paid_CardAsync(CardID, CardPass, Nab, null);
        }
        
        /// <remarks/>
        public void Check_Paid_CardAsync(string CardID, string CardPass, double Nab, object userState) {
            if ((this.Check_Paid_CardOperationCompleted == null)) {
                this.Check_Paid_CardOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheck_Paid_CardOperationCompleted);
            }
            this.InvokeAsync("Check_Paid_Card", new object[] {
                        CardID,
                        CardPass,
                        Nab}, this.Check_Paid_CardOperationCompleted, userState);
        }
        
        private void OnCheck_Paid_CardOperationCompleted(object arg) {
            if ((this.Check_Paid_CardCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.Check_Paid_CardCompleted(this, new Check_Paid_CardCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Select_Card_WebSource", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string Select_Card_WebSource(string CardID) {
            object[] results = this.Invoke("Select_Card_WebSource", new object[] {
                        CardID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void Select_Card_WebSourceAsync(string CardID) {
            this.Select_Card_WebSourceAsync(CardID, null);
        }
        
        /// <remarks/>
        public void Select_Card_WebSourceAsync(string CardID, object userState) {
            if ((this.Select_Card_WebSourceOperationCompleted == null)) {
                this.Select_Card_WebSourceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSelect_Card_WebSourceOperationCompleted);
            }
            this.InvokeAsync("Select_Card_WebSource", new object[] {
                        CardID}, this.Select_Card_WebSourceOperationCompleted, userState);
        }
        
        private void OnSelect_Card_WebSourceOperationCompleted(object arg) {
            if ((this.Select_Card_WebSourceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.Select_Card_WebSourceCompleted(this, new Select_Card_WebSourceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Select_CardIO", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string Select_CardIO(string CardID, string PassWord) {
            object[] results = this.Invoke("Select_CardIO", new object[] {
                        CardID,
                        PassWord});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void Select_CardIOAsync(string CardID, string PassWord) {
            this.Select_CardIOAsync(CardID, PassWord, null);
        }
        
        /// <remarks/>
        public void Select_CardIOAsync(string CardID, string PassWord, object userState) {
            if ((this.Select_CardIOOperationCompleted == null)) {
                this.Select_CardIOOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSelect_CardIOOperationCompleted);
            }
            this.InvokeAsync("Select_CardIO", new object[] {
                        CardID,
                        PassWord}, this.Select_CardIOOperationCompleted, userState);
        }
        
        private void OnSelect_CardIOOperationCompleted(object arg) {
            if ((this.Select_CardIOCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.Select_CardIOCompleted(this, new Select_CardIOCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Insert_CardIO", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool Insert_CardIO(string CardID, int UserID, long FormCode, double Money, int Types, System.DateTime Times) {
            object[] results = this.Invoke("Insert_CardIO", new object[] {
                        CardID,
                        UserID,
                        FormCode,
                        Money,
                        Types,
                        Times});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void Insert_CardIOAsync(string CardID, int UserID, long FormCode, double Money, int Types, System.DateTime Times) {
            this.Insert_CardIOAsync(CardID, UserID, FormCode, Money, Types, Times, null);
        }
        
        /// <remarks/>
        public void Insert_CardIOAsync(string CardID, int UserID, long FormCode, double Money, int Types, System.DateTime Times, object userState) {
            if ((this.Insert_CardIOOperationCompleted == null)) {
                this.Insert_CardIOOperationCompleted = new System.Threading.SendOrPostCallback(this.OnInsert_CardIOOperationCompleted);
            }
            this.InvokeAsync("Insert_CardIO", new object[] {
                        CardID,
                        UserID,
                        FormCode,
                        Money,
                        Types,
                        Times}, this.Insert_CardIOOperationCompleted, userState);
        }
        
        private void OnInsert_CardIOOperationCompleted(object arg) {
            if ((this.Insert_CardIOCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.Insert_CardIOCompleted(this, new Insert_CardIOCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
    public delegate void Check_Paid_CardCompletedEventHandler(object sender, Check_Paid_CardCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Check_Paid_CardCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal Check_Paid_CardCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public double Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((double)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void Select_Card_WebSourceCompletedEventHandler(object sender, Select_Card_WebSourceCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Select_Card_WebSourceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal Select_Card_WebSourceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void Select_CardIOCompletedEventHandler(object sender, Select_CardIOCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Select_CardIOCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal Select_CardIOCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void Insert_CardIOCompletedEventHandler(object sender, Insert_CardIOCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Insert_CardIOCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal Insert_CardIOCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
}

#pragma warning restore 1591
