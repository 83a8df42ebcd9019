namespace Selnotec.www.Rules.SelnotecXml.CommonMail
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using Selnotec.www.Rules.Properties;

    [Serializable, XmlType(Namespace="http://www.shop.example/"), DebuggerStepThrough, DesignerCategory("code"), GeneratedCode("System.Xml", "4.0.30319.1")]
    public class MailModel
    {
        private string subjectField;
        private string contentField;
        private string replyAddrField;
        private string showAddrField;
        private string aimAddrField;
        private bool isHtmlField;
        private string sendDateField;
        private int statusField;

        public string Subject
        {
            get
            {
                return this.subjectField;
            }
            set
            {
                this.subjectField = value;
            }
        }

        public string Content
        {
            get
            {
                return this.contentField;
            }
            set
            {
                this.contentField = value;
            }
        }

        public string ReplyAddr
        {
            get
            {
                return this.replyAddrField;
            }
            set
            {
                this.replyAddrField = value;
            }
        }

        public string ShowAddr
        {
            get
            {
                return this.showAddrField;
            }
            set
            {
                this.showAddrField = value;
            }
        }

        public string AimAddr
        {
            get
            {
                return this.aimAddrField;
            }
            set
            {
                this.aimAddrField = value;
            }
        }

        public bool IsHtml
        {
            get
            {
                return this.isHtmlField;
            }
            set
            {
                this.isHtmlField = value;
            }
        }

        public string SendDate
        {
            get
            {
                return this.sendDateField;
            }
            set
            {
                this.sendDateField = value;
            }
        }

        public int Status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                this.statusField = value;
            }
        }
    }

    [GeneratedCode("System.Web.Services", "4.0.30319.1"), DesignerCategory("code"), DebuggerStepThrough, WebServiceBinding(Name="CommonMailSoap", Namespace="http://www.shop.example/")]
    public class CommonMail : SoapHttpClientProtocol
    {
        private SendOrPostCallback AddMailOperationCompleted;
        private SendOrPostCallback AddMailListOperationCompleted;
        private bool useDefaultCredentialsSetExplicitly;

        public CommonMail()
        {
            this.Url = Settings.Default.Selnotec_www_Rules_SelnotecXml_CommonMail_CommonMail;
            if (this.IsLocalFileSystemWebService(this.Url))
            {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else
            {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        public event AddMailCompletedEventHandler AddMailCompleted;

        public event AddMailListCompletedEventHandler AddMailListCompleted;

        [SoapDocumentMethod("http://www.shop.example/AddMail", RequestNamespace="http://www.shop.example/", ResponseNamespace="http://www.shop.example/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void AddMail(MailModel MailObj, string ValidateKey)
        {
            this.Invoke("AddMail", new object[] { MailObj, ValidateKey });
        }

        public void AddMailAsync(MailModel MailObj, string ValidateKey)
        {
            this.AddMailAsync(MailObj, ValidateKey, null);
        }

        public void AddMailAsync(MailModel MailObj, string ValidateKey, object userState)
        {
            if (this.AddMailOperationCompleted == null)
            {
                this.AddMailOperationCompleted = new SendOrPostCallback(this.OnAddMailOperationCompleted);
            }
            this.InvokeAsync("AddMail", new object[] { MailObj, ValidateKey }, this.AddMailOperationCompleted, userState);
        }

        [SoapDocumentMethod("http://www.shop.example/AddMailList", RequestNamespace="http://www.shop.example/", ResponseNamespace="http://www.shop.example/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void AddMailList(MailModel MailObj, string ValidateKey)
        {
            this.Invoke("AddMailList", new object[] { MailObj, ValidateKey });
        }

        public void AddMailListAsync(MailModel MailObj, string ValidateKey)
        {
            this.AddMailListAsync(MailObj, ValidateKey, null);
        }

        public void AddMailListAsync(MailModel MailObj, string ValidateKey, object userState)
        {
            if (this.AddMailListOperationCompleted == null)
            {
                this.AddMailListOperationCompleted = new SendOrPostCallback(this.OnAddMailListOperationCompleted);
            }
            this.InvokeAsync("AddMailList", new object[] { MailObj, ValidateKey }, this.AddMailListOperationCompleted, userState);
        }

        public new void CancelAsync(object userState)
        {
            base.CancelAsync(userState);
        }

        private bool IsLocalFileSystemWebService(string url)
        {
            if ((url == null) || (url == string.Empty))
            {
                return false;
            }
            Uri uri = new Uri(url);
            return ((uri.Port >= 0x400) && (string.Compare(uri.Host, "localHost", StringComparison.OrdinalIgnoreCase) == 0));
        }

        private void OnAddMailListOperationCompleted(object arg)
        {
            if (this.AddMailListCompleted != null)
            {
                InvokeCompletedEventArgs args = (InvokeCompletedEventArgs) arg;
                this.AddMailListCompleted(this, new AsyncCompletedEventArgs(args.Error, args.Cancelled, args.UserState));
            }
        }

        private void OnAddMailOperationCompleted(object arg)
        {
            if (this.AddMailCompleted != null)
            {
                InvokeCompletedEventArgs args = (InvokeCompletedEventArgs) arg;
                this.AddMailCompleted(this, new AsyncCompletedEventArgs(args.Error, args.Cancelled, args.UserState));
            }
        }

        public string Url
        {
            get
            {
                return base.Url;
            }
            set
            {
                if ((this.IsLocalFileSystemWebService(base.Url) && !this.useDefaultCredentialsSetExplicitly) && !this.IsLocalFileSystemWebService(value))
                {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }

        public new bool UseDefaultCredentials
        {
            get
            {
                return base.UseDefaultCredentials;
            }
            set
            {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
    }

    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void AddMailCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void AddMailListCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
}
