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
}
