using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
namespace Selnotec.www.Rules.SelnotecXml.AsyncMsgWeb {

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="MsgWebSoap", Namespace="http://www.selnotec.com/MsgWeb/")]
    public class MsgWeb : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback AddMsgOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;

        /// <remarks/>
        public MsgWeb() {
            this.Url = Selnotec.www.Rules.Properties.Settings.Default.Selnotec_www_Rules_SelnotecXml_AsyncMsgWeb_MsgWeb;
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
        public event AddMsgCompletedEventHandler AddMsgCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.selnotec.com/MsgWeb/AddMsg", RequestNamespace="http://www.selnotec.com/MsgWeb/", ResponseNamespace="http://www.selnotec.com/MsgWeb/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AddMsg(string MsgName, string MsgParams, int MsgSrc) {
            this.Invoke("AddMsg", new object[] {
                        MsgName,
                        MsgParams,
                        MsgSrc});
        }
        
        /// <remarks/>
        public void AddMsgAsync(string MsgName, string MsgParams, int MsgSrc) {
            this.AddMsgAsync(MsgName, MsgParams, MsgSrc, null);
        }
        
        /// <remarks/>
        public void AddMsgAsync(string MsgName, string MsgParams, int MsgSrc, object userState) {
            if ((this.AddMsgOperationCompleted == null)) {
                this.AddMsgOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddMsgOperationCompleted);
            }
            this.InvokeAsync("AddMsg", new object[] {
                        MsgName,
                        MsgParams,
                        MsgSrc}, this.AddMsgOperationCompleted, userState);
        }
        
        private void OnAddMsgOperationCompleted(object arg) {
            if ((this.AddMsgCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.AddMsgCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
    [GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    public delegate void AddMsgCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
}
