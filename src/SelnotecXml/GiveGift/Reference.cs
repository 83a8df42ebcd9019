namespace Selnotec.www.Rules.SelnotecXml.GiveGift {

using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System;

    /// <remarks/>
[GeneratedCode("System.Web.Services", "4.0.30319.1")]
[DebuggerStepThrough()]
[DesignerCategory("code")]
public class SendMsgNoElseCompletedEventArgs : AsyncCompletedEventArgs {
    
    private object[] results;
    
    internal SendMsgNoElseCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : 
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
[GeneratedCode("System.Web.Services", "4.0.30319.1")]
[DebuggerStepThrough()]
[DesignerCategory("code")]
public class NewSendMsgNoElseCompletedEventArgs : AsyncCompletedEventArgs {
    
    private object[] results;
    
    internal NewSendMsgNoElseCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : 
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
[GeneratedCode("System.Web.Services", "4.0.30319.1")]
[DebuggerStepThrough()]
[DesignerCategory("code")]
public class GetGCPwdCompletedEventArgs : AsyncCompletedEventArgs {
    
    private object[] results;
    
    internal GetGCPwdCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : 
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
[GeneratedCode("System.Web.Services", "4.0.30319.1")]
[DebuggerStepThrough()]
[DesignerCategory("code")]
public class GetGCPwdNoEncryptCompletedEventArgs : AsyncCompletedEventArgs {
    
    private object[] results;
    
    internal GetGCPwdNoEncryptCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : 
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
[GeneratedCode("System.Web.Services", "4.0.30319.1")]
[DebuggerStepThrough()]
[DesignerCategory("code")]
public class GetCardAndPwdCompletedEventArgs : AsyncCompletedEventArgs {
    
    private object[] results;
    
    internal GetCardAndPwdCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }
    
    /// <remarks/>
    public GCardPwd Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((GCardPwd)(this.results[0]));
        }
    }
}

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="GiveGiftSoap", Namespace="http://tempuri.org/")]
    public partial class GiveGift : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback SendMessageOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCardAndPwdOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public GiveGift() {
            this.Url = global::Selnotec.www.Rules.Properties.Settings.Default.Selnotec_www_Rules_SelnotecXml_GiveGift_GiveGift;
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
        public event SendMessageCompletedEventHandler SendMessageCompleted;
        
        /// <remarks/>
        public event GetCardAndPwdCompletedEventHandler GetCardAndPwdCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendMessage", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int SendMessage(int ActiveID, string Mobile, int UserID, string MsgContent, int MsgType, string Key, int IsResend) {
            object[] results = this.Invoke("SendMessage", new object[] {
                        ActiveID,
                        Mobile,
                        UserID,
                        MsgContent,
                        MsgType,
                        Key,
                        IsResend});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void SendMessageAsync(int ActiveID, string Mobile, int UserID, string MsgContent, int MsgType, string Key, int IsResend) {
            this.SendMessageAsync(ActiveID, Mobile, UserID, MsgContent, MsgType, Key, IsResend, null);
        }
        
        /// <remarks/>
        public void SendMessageAsync(int ActiveID, string Mobile, int UserID, string MsgContent, int MsgType, string Key, int IsResend, object userState) {
            if ((this.SendMessageOperationCompleted == null)) {
                this.SendMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendMessageOperationCompleted);
            }
            this.InvokeAsync("SendMessage", new object[] {
                        ActiveID,
                        Mobile,
                        UserID,
                        MsgContent,
                        MsgType,
                        Key,
                        IsResend}, this.SendMessageOperationCompleted, userState);
        }
        
        private void OnSendMessageOperationCompleted(object arg) {
            if ((this.SendMessageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendMessageCompleted(this, new SendMessageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetCardAndPwd", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GCardPwd GetCardAndPwd(int MarkNum, string Key) {
            object[] results = this.Invoke("GetCardAndPwd", new object[] {
                        MarkNum,
                        Key});
            return ((GCardPwd)(results[0]));
        }
        
        /// <remarks/>
        public void GetCardAndPwdAsync(int MarkNum, string Key) {
            this.GetCardAndPwdAsync(MarkNum, Key, null);
        }
        
        /// <remarks/>
        public void GetCardAndPwdAsync(int MarkNum, string Key, object userState) {
            if ((this.GetCardAndPwdOperationCompleted == null)) {
                this.GetCardAndPwdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCardAndPwdOperationCompleted);
            }
            this.InvokeAsync("GetCardAndPwd", new object[] {
                        MarkNum,
                        Key}, this.GetCardAndPwdOperationCompleted, userState);
        }
        
        private void OnGetCardAndPwdOperationCompleted(object arg) {
            if ((this.GetCardAndPwdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCardAndPwdCompleted(this, new GetCardAndPwdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class GCardPwd {
        
        private string cardNoField;
        
        private string cardPwdField;
        
        /// <remarks/>
        public string CardNo {
            get {
                return this.cardNoField;
            }
            set {
                this.cardNoField = value;
            }
        }
        
        /// <remarks/>
        public string CardPwd {
            get {
                return this.cardPwdField;
            }
            set {
                this.cardPwdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void SendMessageCompletedEventHandler(object sender, SendMessageCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SendMessageCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SendMessageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public delegate void GetCardAndPwdCompletedEventHandler(object sender, GetCardAndPwdCompletedEventArgs e);
}
