namespace Selnotec.www.Rules.WebReference {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ExchangeServiceSoap", Namespace="Score.Web.ExchangeScore")]
    public class ExchangeService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback checkUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback addSNDAScoreOperationCompleted;
        
        private System.Threading.SendOrPostCallback consumeSNDAScoreOperationCompleted;
        
        private System.Threading.SendOrPostCallback querySNDAScoreOperationCompleted;
        
        private System.Threading.SendOrPostCallback querySNDAScore2OperationCompleted;
        
        private System.Threading.SendOrPostCallback BeginSNDAScoreTradeOperationCompleted;
        
        private System.Threading.SendOrPostCallback CancelSNDAScoreTradeOperationCompleted;
        
        private System.Threading.SendOrPostCallback SuccessSNDAScoreTradeOperationCompleted;
        
        private System.Threading.SendOrPostCallback BatCancelTradeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSNDAScoreProductListOperationCompleted;
        
        private System.Threading.SendOrPostCallback BuySNDAScoreEntityProductOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertMerchantUserRegisterOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertMerchantOrderOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertMerchantOrderScoreOperationCompleted;
        
        private System.Threading.SendOrPostCallback ChangeMerchantOrderStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertSalesProductOrderOperationCompleted;
        
        private System.Threading.SendOrPostCallback CancelSalesOrderOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateSalesOrderTransStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendTitleBarMsgOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDrawTicketOperationCompleted;
        
        private System.Threading.SendOrPostCallback CompleteTaskOperationCompleted;
        
        private System.Threading.SendOrPostCallback PrincessAddTicketsOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckExchangeScoreBindUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertExchangeScoreBindUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckExchangeScoreOrderOperationCompleted;
        
        private System.Threading.SendOrPostCallback SNDAScoreDepositAndConsumeOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendProductToUserHouseOperationCompleted;
        
        private System.Threading.SendOrPostCallback AttendScoreRealDrawOperationCompleted;

        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public ExchangeService() {
            this.Url = global::Selnotec.www.Rules.Properties.Settings.Default.Selnotec_www_Rules_WebReference_ExchangeService;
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
        public event checkUserCompletedEventHandler checkUserCompleted;
        
        /// <remarks/>
        public event addSNDAScoreCompletedEventHandler addSNDAScoreCompleted;
        
        /// <remarks/>
        public event consumeSNDAScoreCompletedEventHandler consumeSNDAScoreCompleted;
        
        /// <remarks/>
        public event querySNDAScoreCompletedEventHandler querySNDAScoreCompleted;
        
        /// <remarks/>
        public event querySNDAScore2CompletedEventHandler querySNDAScore2Completed;
        
        /// <remarks/>
        public event BeginSNDAScoreTradeCompletedEventHandler BeginSNDAScoreTradeCompleted;
        
        /// <remarks/>
        public event CancelSNDAScoreTradeCompletedEventHandler CancelSNDAScoreTradeCompleted;
        
        /// <remarks/>
        public event SuccessSNDAScoreTradeCompletedEventHandler SuccessSNDAScoreTradeCompleted;
        
        /// <remarks/>
        public event BatCancelTradeCompletedEventHandler BatCancelTradeCompleted;
        
        /// <remarks/>
        public event GetSNDAScoreProductListCompletedEventHandler GetSNDAScoreProductListCompleted;
        
        /// <remarks/>
        public event BuySNDAScoreEntityProductCompletedEventHandler BuySNDAScoreEntityProductCompleted;
        
        /// <remarks/>
        public event InsertMerchantUserRegisterCompletedEventHandler InsertMerchantUserRegisterCompleted;
        
        /// <remarks/>
        public event InsertMerchantOrderCompletedEventHandler InsertMerchantOrderCompleted;
        
        /// <remarks/>
        public event InsertMerchantOrderScoreCompletedEventHandler InsertMerchantOrderScoreCompleted;
        
        /// <remarks/>
        public event ChangeMerchantOrderStatusCompletedEventHandler ChangeMerchantOrderStatusCompleted;
        
        /// <remarks/>
        public event InsertSalesProductOrderCompletedEventHandler InsertSalesProductOrderCompleted;
        
        /// <remarks/>
        public event CancelSalesOrderCompletedEventHandler CancelSalesOrderCompleted;
        
        /// <remarks/>
        public event UpdateSalesOrderTransStatusCompletedEventHandler UpdateSalesOrderTransStatusCompleted;
        
        /// <remarks/>
        public event SendTitleBarMsgCompletedEventHandler SendTitleBarMsgCompleted;
        
        /// <remarks/>
        public event GetDrawTicketCompletedEventHandler GetDrawTicketCompleted;
        
        /// <remarks/>
        public event CompleteTaskCompletedEventHandler CompleteTaskCompleted;
        
        /// <remarks/>
        public event PrincessAddTicketsCompletedEventHandler PrincessAddTicketsCompleted;
        
        /// <remarks/>
        public event CheckExchangeScoreBindUserCompletedEventHandler CheckExchangeScoreBindUserCompleted;
        
        /// <remarks/>
        public event InsertExchangeScoreBindUserCompletedEventHandler InsertExchangeScoreBindUserCompleted;
        
        /// <remarks/>
        public event CheckExchangeScoreOrderCompletedEventHandler CheckExchangeScoreOrderCompleted;
        
        /// <remarks/>
        public event SNDAScoreDepositAndConsumeCompletedEventHandler SNDAScoreDepositAndConsumeCompleted;
        
        /// <remarks/>
        public event SendProductToUserHouseCompletedEventHandler SendProductToUserHouseCompleted;
        
        /// <remarks/>
        public event AttendScoreRealDrawCompletedEventHandler AttendScoreRealDrawCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Score.Web.ExchangeScore/checkUser", RequestNamespace="Score.Web.ExchangeScore", ResponseNamespace="Score.Web.ExchangeScore", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string checkUser(string userID, string merchantID) {
            object[] results = this.Invoke("checkUser", new object[] {
                        userID,
                        merchantID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void checkUserAsync(string userID, string merchantID) {
            this.checkUserAsync(userID, merchantID, null);
        }
        
        /// <remarks/>
        public void checkUserAsync(string userID, string merchantID, object userState) {
            if ((this.checkUserOperationCompleted == null)) {
                this.checkUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OncheckUserOperationCompleted);
            }
            this.InvokeAsync("checkUser", new object[] {
                        userID,
                        merchantID}, this.checkUserOperationCompleted, userState);
        }
        
        private void OncheckUserOperationCompleted(object arg) {
            if ((this.checkUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.checkUserCompleted(this, new checkUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Score.Web.ExchangeScore/addSNDAScore", RequestNamespace="Score.Web.ExchangeScore", ResponseNamespace="Score.Web.ExchangeScore", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string addSNDAScore(string userID, string merchantID, string orderID, int addScores, string insertTime, string encryptCode, string remark0, string remark1) {
            object[] results = this.Invoke("addSNDAScore", new object[] {
                        userID,
                        merchantID,
                        orderID,
                        addScores,
                        insertTime,
                        encryptCode,
                        remark0,
                        remark1});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void addSNDAScoreAsync(string userID, string merchantID, string orderID, int addScores, string insertTime, string encryptCode, string remark0, string remark1) {
            this.addSNDAScoreAsync(userID, merchantID, orderID, addScores, insertTime, encryptCode, remark0, remark1, null);
        }
        
        /// <remarks/>
        public void addSNDAScoreAsync(string userID, string merchantID, string orderID, int addScores, string insertTime, string encryptCode, string remark0, string remark1, object userState) {
            if ((this.addSNDAScoreOperationCompleted == null)) {
                this.addSNDAScoreOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddSNDAScoreOperationCompleted);
            }
            this.InvokeAsync("addSNDAScore", new object[] {
                        userID,
                        merchantID,
                        orderID,
                        addScores,
                        insertTime,
                        encryptCode,
                        remark0,
                        remark1}, this.addSNDAScoreOperationCompleted, userState);
        }
        
        private void OnaddSNDAScoreOperationCompleted(object arg) {
            if ((this.addSNDAScoreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addSNDAScoreCompleted(this, new addSNDAScoreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Score.Web.ExchangeScore/consumeSNDAScore", RequestNamespace="Score.Web.ExchangeScore", ResponseNamespace="Score.Web.ExchangeScore", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ReturnInfo consumeSNDAScore(string userID, int userType, string merchantID, string proudctId, int productNum, string insertTime, string userIp, string encryptCode, string remark) {
            object[] results = this.Invoke("consumeSNDAScore", new object[] {
                        userID,
                        userType,
                        merchantID,
                        proudctId,
                        productNum,
                        insertTime,
                        userIp,
                        encryptCode,
                        remark});
            return ((ReturnInfo)(results[0]));
        }
        
        /// <remarks/>
        public void consumeSNDAScoreAsync(string userID, int userType, string merchantID, string proudctId, int productNum, string insertTime, string userIp, string encryptCode, string remark) {
            this.consumeSNDAScoreAsync(userID, userType, merchantID, proudctId, productNum, insertTime, userIp, encryptCode, remark, null);
        }
        
        /// <remarks/>
        public void consumeSNDAScoreAsync(string userID, int userType, string merchantID, string proudctId, int productNum, string insertTime, string userIp, string encryptCode, string remark, object userState) {
            if ((this.consumeSNDAScoreOperationCompleted == null)) {
                this.consumeSNDAScoreOperationCompleted = new System.Threading.SendOrPostCallback(this.OnconsumeSNDAScoreOperationCompleted);
            }
            this.InvokeAsync("consumeSNDAScore", new object[] {
                        userID,
                        userType,
                        merchantID,
                        proudctId,
                        productNum,
                        insertTime,
                        userIp,
                        encryptCode,
                        remark}, this.consumeSNDAScoreOperationCompleted, userState);
        }
        
        private void OnconsumeSNDAScoreOperationCompleted(object arg) {
            if ((this.consumeSNDAScoreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.consumeSNDAScoreCompleted(this, new consumeSNDAScoreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Score.Web.ExchangeScore/querySNDAScore", RequestNamespace="Score.Web.ExchangeScore", ResponseNamespace="Score.Web.ExchangeScore", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ReturnInfo querySNDAScore(string userID, string merchantID, string queryTime, string encryptCode) {
            object[] results = this.Invoke("querySNDAScore", new object[] {
                        userID,
                        merchantID,
                        queryTime,
                        encryptCode});
            return ((ReturnInfo)(results[0]));
        }
        
        /// <remarks/>
        public void querySNDAScoreAsync(string userID, string merchantID, string queryTime, string encryptCode) {
            this.querySNDAScoreAsync(userID, merchantID, queryTime, encryptCode, null);
        }
        
        /// <remarks/>
        public void querySNDAScoreAsync(string userID, string merchantID, string queryTime, string encryptCode, object userState) {
            if ((this.querySNDAScoreOperationCompleted == null)) {
                this.querySNDAScoreOperationCompleted = new System.Threading.SendOrPostCallback(this.OnquerySNDAScoreOperationCompleted);
            }
            this.InvokeAsync("querySNDAScore", new object[] {
                        userID,
                        merchantID,
                        queryTime,
                        encryptCode}, this.querySNDAScoreOperationCompleted, userState);
        }
        
        private void OnquerySNDAScoreOperationCompleted(object arg) {
            if ((this.querySNDAScoreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.querySNDAScoreCompleted(this, new querySNDAScoreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Score.Web.ExchangeScore/querySNDAScore2", RequestNamespace="Score.Web.ExchangeScore", ResponseNamespace="Score.Web.ExchangeScore", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ReturnInfo querySNDAScore2(string userID, int userType, string merchantID, string queryTime, string encryptCode) {
            object[] results = this.Invoke("querySNDAScore2", new object[] {
                        userID,
                        userType,
                        merchantID,
                        queryTime,
                        encryptCode});
            return ((ReturnInfo)(results[0]));
        }
        
        /// <remarks/>
        public void querySNDAScore2Async(string userID, int userType, string merchantID, string queryTime, string encryptCode) {
            this.querySNDAScore2Async(userID, userType, merchantID, queryTime, encryptCode, null);
        }
        
        /// <remarks/>
        public void querySNDAScore2Async(string userID, int userType, string merchantID, string queryTime, string encryptCode, object userState) {
            if ((this.querySNDAScore2OperationCompleted == null)) {
                this.querySNDAScore2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnquerySNDAScore2OperationCompleted);
            }
            this.InvokeAsync("querySNDAScore2", new object[] {
                        userID,
                        userType,
                        merchantID,
                        queryTime,
                        encryptCode}, this.querySNDAScore2OperationCompleted, userState);
        }
        
        private void OnquerySNDAScore2OperationCompleted(object arg) {
            if ((this.querySNDAScore2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.querySNDAScore2Completed(this, new querySNDAScore2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Score.Web.ExchangeScore/BeginSNDAScoreTrade", RequestNamespace="Score.Web.ExchangeScore", ResponseNamespace="Score.Web.ExchangeScore", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ReturnInfo BeginSNDAScoreTrade(string merchantID, string sndauserid, string merchantorderid, int userType, int score, string insertTime, string remark, string encryptCode) {
            object[] results = this.Invoke("BeginSNDAScoreTrade", new object[] {
                        merchantID,
                        sndauserid,
                        merchantorderid,
                        userType,
                        score,
                        insertTime,
                        remark,
                        encryptCode});
            return ((ReturnInfo)(results[0]));
        }
        
        /// <remarks/>
        public void BeginSNDAScoreTradeAsync(string merchantID, string sndauserid, string merchantorderid, int userType, int score, string insertTime, string remark, string encryptCode) {
            this.BeginSNDAScoreTradeAsync(merchantID, sndauserid, merchantorderid, userType, score, insertTime, remark, encryptCode, null);
        }
        
        /// <remarks/>
        public void BeginSNDAScoreTradeAsync(string merchantID, string sndauserid, string merchantorderid, int userType, int score, string insertTime, string remark, string encryptCode, object userState) {
            if ((this.BeginSNDAScoreTradeOperationCompleted == null)) {
                this.BeginSNDAScoreTradeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBeginSNDAScoreTradeOperationCompleted);
            }
            this.InvokeAsync("BeginSNDAScoreTrade", new object[] {
                        merchantID,
                        sndauserid,
                        merchantorderid,
                        userType,
                        score,
                        insertTime,
                        remark,
                        encryptCode}, this.BeginSNDAScoreTradeOperationCompleted, userState);
        }
        
        private void OnBeginSNDAScoreTradeOperationCompleted(object arg) {
            if ((this.BeginSNDAScoreTradeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BeginSNDAScoreTradeCompleted(this, new BeginSNDAScoreTradeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Score.Web.ExchangeScore/SuccessSNDAScoreTrade", RequestNamespace="Score.Web.ExchangeScore", ResponseNamespace="Score.Web.ExchangeScore", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ReturnInfo SuccessSNDAScoreTrade(string merchantID, string sndaConsumeOrderId, int toUserType, string toUserId, int score, string addTime, string encryptCode) {
            object[] results = this.Invoke("SuccessSNDAScoreTrade", new object[] {
                        merchantID,
                        sndaConsumeOrderId,
                        toUserType,
                        toUserId,
                        score,
                        addTime,
                        encryptCode});
            return ((ReturnInfo)(results[0]));
        }
        
        /// <remarks/>
        public void SuccessSNDAScoreTradeAsync(string merchantID, string sndaConsumeOrderId, int toUserType, string toUserId, int score, string addTime, string encryptCode) {
            this.SuccessSNDAScoreTradeAsync(merchantID, sndaConsumeOrderId, toUserType, toUserId, score, addTime, encryptCode, null);
        }
        
        /// <remarks/>
        public void SuccessSNDAScoreTradeAsync(string merchantID, string sndaConsumeOrderId, int toUserType, string toUserId, int score, string addTime, string encryptCode, object userState) {
            if ((this.SuccessSNDAScoreTradeOperationCompleted == null)) {
                this.SuccessSNDAScoreTradeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSuccessSNDAScoreTradeOperationCompleted);
            }
            this.InvokeAsync("SuccessSNDAScoreTrade", new object[] {
                        merchantID,
                        sndaConsumeOrderId,
                        toUserType,
                        toUserId,
                        score,
                        addTime,
                        encryptCode}, this.SuccessSNDAScoreTradeOperationCompleted, userState);
        }
        
        private void OnSuccessSNDAScoreTradeOperationCompleted(object arg) {
            if ((this.SuccessSNDAScoreTradeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SuccessSNDAScoreTradeCompleted(this, new SuccessSNDAScoreTradeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Score.Web.ExchangeScore/BatCancelTrade", RequestNamespace="Score.Web.ExchangeScore", ResponseNamespace="Score.Web.ExchangeScore", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ReturnInfo BatCancelTrade(string merchantID, string queryTime, string encryptCode) {
            object[] results = this.Invoke("BatCancelTrade", new object[] {
                        merchantID,
                        queryTime,
                        encryptCode});
            return ((ReturnInfo)(results[0]));
        }
        
        /// <remarks/>
        public void BatCancelTradeAsync(string merchantID, string queryTime, string encryptCode) {
            this.BatCancelTradeAsync(merchantID, queryTime, encryptCode, null);
        }
        
        /// <remarks/>
        public void BatCancelTradeAsync(string merchantID, string queryTime, string encryptCode, object userState) {
            if ((this.BatCancelTradeOperationCompleted == null)) {
                this.BatCancelTradeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBatCancelTradeOperationCompleted);
            }
            this.InvokeAsync("BatCancelTrade", new object[] {
                        merchantID,
                        queryTime,
                        encryptCode}, this.BatCancelTradeOperationCompleted, userState);
        }
        
        private void OnBatCancelTradeOperationCompleted(object arg) {
            if ((this.BatCancelTradeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BatCancelTradeCompleted(this, new BatCancelTradeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Score.Web.ExchangeScore/GetSNDAScoreProductList", RequestNamespace="Score.Web.ExchangeScore", ResponseNamespace="Score.Web.ExchangeScore", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetSNDAScoreProductList(string merchantID, string queryType, string queryTime, string encryptCode) {
            object[] results = this.Invoke("GetSNDAScoreProductList", new object[] {
                        merchantID,
                        queryType,
                        queryTime,
                        encryptCode});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetSNDAScoreProductListAsync(string merchantID, string queryType, string queryTime, string encryptCode) {
            this.GetSNDAScoreProductListAsync(merchantID, queryType, queryTime, encryptCode, null);
        }
        
        /// <remarks/>
        public void GetSNDAScoreProductListAsync(string merchantID, string queryType, string queryTime, string encryptCode, object userState) {
            if ((this.GetSNDAScoreProductListOperationCompleted == null)) {
                this.GetSNDAScoreProductListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSNDAScoreProductListOperationCompleted);
            }
            this.InvokeAsync("GetSNDAScoreProductList", new object[] {
                        merchantID,
                        queryType,
                        queryTime,
                        encryptCode}, this.GetSNDAScoreProductListOperationCompleted, userState);
        }
        
        private void OnGetSNDAScoreProductListOperationCompleted(object arg) {
            if ((this.GetSNDAScoreProductListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSNDAScoreProductListCompleted(this, new GetSNDAScoreProductListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Score.Web.ExchangeScore/BuySNDAScoreEntityProduct", RequestNamespace="Score.Web.ExchangeScore", ResponseNamespace="Score.Web.ExchangeScore", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ReturnInfo BuySNDAScoreEntityProduct(string buyTime, int buyType, string mail, string merchantId, string mobile, string postAddr, string postUserName, string productId, int productNum, string remark, string userId, int userType, string userIp, string zipcode, string encryptCode) {
            object[] results = this.Invoke("BuySNDAScoreEntityProduct", new object[] {
                        buyTime,
                        buyType,
                        mail,
                        merchantId,
                        mobile,
                        postAddr,
                        postUserName,
                        productId,
                        productNum,
                        remark,
                        userId,
                        userType,
                        userIp,
                        zipcode,
                        encryptCode});
            return ((ReturnInfo)(results[0]));
        }
        
        /// <remarks/>
        public void BuySNDAScoreEntityProductAsync(string buyTime, int buyType, string mail, string merchantId, string mobile, string postAddr, string postUserName, string productId, int productNum, string remark, string userId, int userType, string userIp, string zipcode, string encryptCode) {
            this.BuySNDAScoreEntityProductAsync(buyTime, buyType, mail, merchantId, mobile, postAddr, postUserName, productId, productNum, remark, userId, userType, userIp, zipcode, encryptCode, null);
        }
        
        /// <remarks/>
        public void BuySNDAScoreEntityProductAsync(string buyTime, int buyType, string mail, string merchantId, string mobile, string postAddr, string postUserName, string productId, int productNum, string remark, string userId, int userType, string userIp, string zipcode, string encryptCode, object userState) {
            if ((this.BuySNDAScoreEntityProductOperationCompleted == null)) {
                this.BuySNDAScoreEntityProductOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBuySNDAScoreEntityProductOperationCompleted);
            }
            this.InvokeAsync("BuySNDAScoreEntityProduct", new object[] {
                        buyTime,
                        buyType,
                        mail,
                        merchantId,
                        mobile,
                        postAddr,
                        postUserName,
                        productId,
                        productNum,
                        remark,
                        userId,
                        userType,
                        userIp,
                        zipcode,
                        encryptCode}, this.BuySNDAScoreEntityProductOperationCompleted, userState);
        }
        
        private void OnBuySNDAScoreEntityProductOperationCompleted(object arg) {
            if ((this.BuySNDAScoreEntityProductCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BuySNDAScoreEntityProductCompleted(this, new BuySNDAScoreEntityProductCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Score.Web.ExchangeScore/InsertMerchantUserRegister", RequestNamespace="Score.Web.ExchangeScore", ResponseNamespace="Score.Web.ExchangeScore", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ReturnInfo InsertMerchantUserRegister(string merchantId, string promotionID, string userId, string insertTime, string remark, string encryptCode) {
            object[] results = this.Invoke("InsertMerchantUserRegister", new object[] {
                        merchantId,
                        promotionID,
                        userId,
                        insertTime,
                        remark,
                        encryptCode});
            return ((ReturnInfo)(results[0]));
        }
        
        /// <remarks/>
        public void InsertMerchantUserRegisterAsync(string merchantId, string promotionID, string userId, string insertTime, string remark, string encryptCode) {
            this.InsertMerchantUserRegisterAsync(merchantId, promotionID, userId, insertTime, remark, encryptCode, null);
        }
        
        /// <remarks/>
        public void InsertMerchantUserRegisterAsync(string merchantId, string promotionID, string userId, string insertTime, string remark, string encryptCode, object userState) {
            if ((this.InsertMerchantUserRegisterOperationCompleted == null)) {
                this.InsertMerchantUserRegisterOperationCompleted = new System.Threading.SendOrPostCallback(this.OnInsertMerchantUserRegisterOperationCompleted);
            }
            this.InvokeAsync("InsertMerchantUserRegister", new object[] {
                        merchantId,
                        promotionID,
                        userId,
                        insertTime,
                        remark,
                        encryptCode}, this.InsertMerchantUserRegisterOperationCompleted, userState);
        }
        
        private void OnInsertMerchantUserRegisterOperationCompleted(object arg) {
            if ((this.InsertMerchantUserRegisterCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.InsertMerchantUserRegisterCompleted(this, new InsertMerchantUserRegisterCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Score.Web.ExchangeScore/InsertMerchantOrder", RequestNamespace="Score.Web.ExchangeScore", ResponseNamespace="Score.Web.ExchangeScore", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ReturnInfo InsertMerchantOrder(string merchantId, string promotionID, string userId, string merchantOrderId, decimal amount, int status, string insertTime, string remark, string encryptCode) {
            object[] results = this.Invoke("InsertMerchantOrder", new object[] {
                        merchantId,
                        promotionID,
                        userId,
                        merchantOrderId,
                        amount,
                        status,
                        insertTime,
                        remark,
                        encryptCode});
            return ((ReturnInfo)(results[0]));
        }
        
        /// <remarks/>
        public void InsertMerchantOrderAsync(string merchantId, string promotionID, string userId, string merchantOrderId, decimal amount, int status, string insertTime, string remark, string encryptCode) {
            this.InsertMerchantOrderAsync(merchantId, promotionID, userId, merchantOrderId, amount, status, insertTime, remark, encryptCode, null);
        }
        
        /// <remarks/>
        public void InsertMerchantOrderAsync(string merchantId, string promotionID, string userId, string merchantOrderId, decimal amount, int status, string insertTime, string remark, string encryptCode, object userState) {
            if ((this.InsertMerchantOrderOperationCompleted == null)) {
                this.InsertMerchantOrderOperationCompleted = new System.Threading.SendOrPostCallback(this.OnInsertMerchantOrderOperationCompleted);
            }
            this.InvokeAsync("InsertMerchantOrder", new object[] {
                        merchantId,
                        promotionID,
                        userId,
                        merchantOrderId,
                        amount,
                        status,
                        insertTime,
                        remark,
                        encryptCode}, this.InsertMerchantOrderOperationCompleted, userState);
        }
        
        private void OnInsertMerchantOrderOperationCompleted(object arg) {
            if ((this.InsertMerchantOrderCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.InsertMerchantOrderCompleted(this, new InsertMerchantOrderCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Score.Web.ExchangeScore/InsertMerchantOrderScore", RequestNamespace="Score.Web.ExchangeScore", ResponseNamespace="Score.Web.ExchangeScore", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string InsertMerchantOrderScore(string merchantId, string promotionID, string userId, string merchantOrderId, decimal amount, int status, string insertTime, string remark, string encryptCode) {
            object[] results = this.Invoke("InsertMerchantOrderScore", new object[] {
                        merchantId,
                        promotionID,
                        userId,
                        merchantOrderId,
                        amount,
                        status,
                        insertTime,
                        remark,
                        encryptCode});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void InsertMerchantOrderScoreAsync(string merchantId, string promotionID, string userId, string merchantOrderId, decimal amount, int status, string insertTime, string remark, string encryptCode) {
            this.InsertMerchantOrderScoreAsync(merchantId, promotionID, userId, merchantOrderId, amount, status, insertTime, remark, encryptCode, null);
        }
        
        /// <remarks/>
        public void InsertMerchantOrderScoreAsync(string merchantId, string promotionID, string userId, string merchantOrderId, decimal amount, int status, string insertTime, string remark, string encryptCode, object userState) {
            if ((this.InsertMerchantOrderScoreOperationCompleted == null)) {
                this.InsertMerchantOrderScoreOperationCompleted = new System.Threading.SendOrPostCallback(this.OnInsertMerchantOrderScoreOperationCompleted);
            }
            this.InvokeAsync("InsertMerchantOrderScore", new object[] {
                        merchantId,
                        promotionID,
                        userId,
                        merchantOrderId,
                        amount,
                        status,
                        insertTime,
                        remark,
                        encryptCode}, this.InsertMerchantOrderScoreOperationCompleted, userState);
        }
        
        private void OnInsertMerchantOrderScoreOperationCompleted(object arg) {
            if ((this.InsertMerchantOrderScoreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.InsertMerchantOrderScoreCompleted(this, new InsertMerchantOrderScoreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Score.Web.ExchangeScore/ChangeMerchantOrderStatus", RequestNamespace="Score.Web.ExchangeScore", ResponseNamespace="Score.Web.ExchangeScore", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ReturnInfo ChangeMerchantOrderStatus(string merchantId, string merchantOrderId, string promotionID, int status, decimal balanceAmount, string remark, string encryptCode) {
            object[] results = this.Invoke("ChangeMerchantOrderStatus", new object[] {
                        merchantId,
                        merchantOrderId,
                        promotionID,
                        status,
                        balanceAmount,
                        remark,
                        encryptCode});
            return ((ReturnInfo)(results[0]));
        }
        
        /// <remarks/>
        public void ChangeMerchantOrderStatusAsync(string merchantId, string merchantOrderId, string promotionID, int status, decimal balanceAmount, string remark, string encryptCode) {
            this.ChangeMerchantOrderStatusAsync(merchantId, merchantOrderId, promotionID, status, balanceAmount, remark, encryptCode, null);
        }
        
        /// <remarks/>
        public void ChangeMerchantOrderStatusAsync(string merchantId, string merchantOrderId, string promotionID, int status, decimal balanceAmount, string remark, string encryptCode, object userState) {
            if ((this.ChangeMerchantOrderStatusOperationCompleted == null)) {
                this.ChangeMerchantOrderStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnChangeMerchantOrderStatusOperationCompleted);
            }
            this.InvokeAsync("ChangeMerchantOrderStatus", new object[] {
                        merchantId,
                        merchantOrderId,
                        promotionID,
                        status,
                        balanceAmount,
                        remark,
                        encryptCode}, this.ChangeMerchantOrderStatusOperationCompleted, userState);
        }
        
        private void OnChangeMerchantOrderStatusOperationCompleted(object arg) {
            if ((this.ChangeMerchantOrderStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ChangeMerchantOrderStatusCompleted(this, new ChangeMerchantOrderStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Score.Web.ExchangeScore/InsertSalesProductOrder", RequestNamespace="Score.Web.ExchangeScore", ResponseNamespace="Score.Web.ExchangeScore", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ReturnInfo InsertSalesProductOrder(string merchantId, string merchantOrderId, string productID, int productNum, string userId, string remark, string insertTime, string encryptCode) {
            object[] results = this.Invoke("InsertSalesProductOrder", new object[] {
                        merchantId,
                        merchantOrderId,
                        productID,
                        productNum,
                        userId,
                        remark,
                        insertTime,
                        encryptCode});
            return ((ReturnInfo)(results[0]));
        }
        
        /// <remarks/>
        public void InsertSalesProductOrderAsync(string merchantId, string merchantOrderId, string productID, int productNum, string userId, string remark, string insertTime, string encryptCode) {
            this.InsertSalesProductOrderAsync(merchantId, merchantOrderId, productID, productNum, userId, remark, insertTime, encryptCode, null);
        }
        
        /// <remarks/>
        public void InsertSalesProductOrderAsync(string merchantId, string merchantOrderId, string productID, int productNum, string userId, string remark, string insertTime, string encryptCode, object userState) {
            if ((this.InsertSalesProductOrderOperationCompleted == null)) {
                this.InsertSalesProductOrderOperationCompleted = new System.Threading.SendOrPostCallback(this.OnInsertSalesProductOrderOperationCompleted);
            }
            this.InvokeAsync("InsertSalesProductOrder", new object[] {
                        merchantId,
                        merchantOrderId,
                        productID,
                        productNum,
                        userId,
                        remark,
                        insertTime,
                        encryptCode}, this.InsertSalesProductOrderOperationCompleted, userState);
        }
        
        private void OnInsertSalesProductOrderOperationCompleted(object arg) {
            if ((this.InsertSalesProductOrderCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.InsertSalesProductOrderCompleted(this, new InsertSalesProductOrderCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Score.Web.ExchangeScore/CancelSalesOrder", RequestNamespace="Score.Web.ExchangeScore", ResponseNamespace="Score.Web.ExchangeScore", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ReturnInfo CancelSalesOrder(string merchantId, string orderId, string merchantOrderId, string encryptCode) {
            object[] results = this.Invoke("CancelSalesOrder", new object[] {
                        merchantId,
                        orderId,
                        merchantOrderId,
                        encryptCode});
            return ((ReturnInfo)(results[0]));
        }
        
        /// <remarks/>
        public void CancelSalesOrderAsync(string merchantId, string orderId, string merchantOrderId, string encryptCode) {
            this.CancelSalesOrderAsync(merchantId, orderId, merchantOrderId, encryptCode, null);
        }
        
        /// <remarks/>
        public void CancelSalesOrderAsync(string merchantId, string orderId, string merchantOrderId, string encryptCode, object userState) {
            if ((this.CancelSalesOrderOperationCompleted == null)) {
                this.CancelSalesOrderOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCancelSalesOrderOperationCompleted);
            }
            this.InvokeAsync("CancelSalesOrder", new object[] {
                        merchantId,
                        orderId,
                        merchantOrderId,
                        encryptCode}, this.CancelSalesOrderOperationCompleted, userState);
        }
        
        private void OnCancelSalesOrderOperationCompleted(object arg) {
            if ((this.CancelSalesOrderCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CancelSalesOrderCompleted(this, new CancelSalesOrderCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Score.Web.ExchangeScore/UpdateSalesOrderTransStatus", RequestNamespace="Score.Web.ExchangeScore", ResponseNamespace="Score.Web.ExchangeScore", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ReturnInfo UpdateSalesOrderTransStatus(string merchantId, string orderId, int status, string encryptCode) {
            object[] results = this.Invoke("UpdateSalesOrderTransStatus", new object[] {
                        merchantId,
                        orderId,
                        status,
                        encryptCode});
            return ((ReturnInfo)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateSalesOrderTransStatusAsync(string merchantId, string orderId, int status, string encryptCode) {
            this.UpdateSalesOrderTransStatusAsync(merchantId, orderId, status, encryptCode, null);
        }
        
        /// <remarks/>
        public void UpdateSalesOrderTransStatusAsync(string merchantId, string orderId, int status, string encryptCode, object userState) {
            if ((this.UpdateSalesOrderTransStatusOperationCompleted == null)) {
                this.UpdateSalesOrderTransStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateSalesOrderTransStatusOperationCompleted);
            }
            this.InvokeAsync("UpdateSalesOrderTransStatus", new object[] {
                        merchantId,
                        orderId,
                        status,
                        encryptCode}, this.UpdateSalesOrderTransStatusOperationCompleted, userState);
        }
        
        private void OnUpdateSalesOrderTransStatusOperationCompleted(object arg) {
            if ((this.UpdateSalesOrderTransStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateSalesOrderTransStatusCompleted(this, new UpdateSalesOrderTransStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Score.Web.ExchangeScore/SendTitleBarMsg", RequestNamespace="Score.Web.ExchangeScore", ResponseNamespace="Score.Web.ExchangeScore", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SendTitleBarMsg(string msg) {
            this.Invoke("SendTitleBarMsg", new object[] {
                        msg});
        }
        
        /// <remarks/>
        public void SendTitleBarMsgAsync(string msg) {
            this.SendTitleBarMsgAsync(msg, null);
        }
        
        /// <remarks/>
        public void SendTitleBarMsgAsync(string msg, object userState) {
            if ((this.SendTitleBarMsgOperationCompleted == null)) {
                this.SendTitleBarMsgOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendTitleBarMsgOperationCompleted);
            }
            this.InvokeAsync("SendTitleBarMsg", new object[] {
                        msg}, this.SendTitleBarMsgOperationCompleted, userState);
        }
        
        private void OnSendTitleBarMsgOperationCompleted(object arg) {
            if ((this.SendTitleBarMsgCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendTitleBarMsgCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Score.Web.ExchangeScore/GetDrawTicket", RequestNamespace="Score.Web.ExchangeScore", ResponseNamespace="Score.Web.ExchangeScore", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ReturnInfo GetDrawTicket(string merchantID, string userID, string queryTime, string encryptCode) {
            object[] results = this.Invoke("GetDrawTicket", new object[] {
                        merchantID,
                        userID,
                        queryTime,
                        encryptCode});
            return ((ReturnInfo)(results[0]));
        }
        
        /// <remarks/>
        public void GetDrawTicketAsync(string merchantID, string userID, string queryTime, string encryptCode) {
            this.GetDrawTicketAsync(merchantID, userID, queryTime, encryptCode, null);
        }
        
        /// <remarks/>
        public void GetDrawTicketAsync(string merchantID, string userID, string queryTime, string encryptCode, object userState) {
            if ((this.GetDrawTicketOperationCompleted == null)) {
                this.GetDrawTicketOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDrawTicketOperationCompleted);
            }
            this.InvokeAsync("GetDrawTicket", new object[] {
                        merchantID,
                        userID,
                        queryTime,
                        encryptCode}, this.GetDrawTicketOperationCompleted, userState);
        }
        
        private void OnGetDrawTicketOperationCompleted(object arg) {
            if ((this.GetDrawTicketCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDrawTicketCompleted(this, new GetDrawTicketCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Score.Web.ExchangeScore/CompleteTask", RequestNamespace="Score.Web.ExchangeScore", ResponseNamespace="Score.Web.ExchangeScore", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ReturnInfo CompleteTask(string merchantID, string productID, string userID, string encryptCode) {
            object[] results = this.Invoke("CompleteTask", new object[] {
                        merchantID,
                        productID,
                        userID,
                        encryptCode});
            return ((ReturnInfo)(results[0]));
        }
        
        /// <remarks/>
        public void CompleteTaskAsync(string merchantID, string productID, string userID, string encryptCode) {
            this.CompleteTaskAsync(merchantID, productID, userID, encryptCode, null);
        }
        
        /// <remarks/>
        public void CompleteTaskAsync(string merchantID, string productID, string userID, string encryptCode, object userState) {
            if ((this.CompleteTaskOperationCompleted == null)) {
                this.CompleteTaskOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCompleteTaskOperationCompleted);
            }
            this.InvokeAsync("CompleteTask", new object[] {
                        merchantID,
                        productID,
                        userID,
                        encryptCode}, this.CompleteTaskOperationCompleted, userState);
        }
        
        private void OnCompleteTaskOperationCompleted(object arg) {
            if ((this.CompleteTaskCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CompleteTaskCompleted(this, new CompleteTaskCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Score.Web.ExchangeScore/PrincessAddTickets", RequestNamespace="Score.Web.ExchangeScore", ResponseNamespace="Score.Web.ExchangeScore", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ReturnInfo PrincessAddTickets(string merchantID, string mobileNumber, int toRowID, int tickets, string encryptCode) {
            object[] results = this.Invoke("PrincessAddTickets", new object[] {
                        merchantID,
                        mobileNumber,
                        toRowID,
                        tickets,
                        encryptCode});
            return ((ReturnInfo)(results[0]));
        }
        
        /// <remarks/>
        public void PrincessAddTicketsAsync(string merchantID, string mobileNumber, int toRowID, int tickets, string encryptCode) {
            this.PrincessAddTicketsAsync(merchantID, mobileNumber, toRowID, tickets, encryptCode, null);
        }
        
        /// <remarks/>
        public void PrincessAddTicketsAsync(string merchantID, string mobileNumber, int toRowID, int tickets, string encryptCode, object userState) {
            if ((this.PrincessAddTicketsOperationCompleted == null)) {
                this.PrincessAddTicketsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPrincessAddTicketsOperationCompleted);
            }
            this.InvokeAsync("PrincessAddTickets", new object[] {
                        merchantID,
                        mobileNumber,
                        toRowID,
                        tickets,
                        encryptCode}, this.PrincessAddTicketsOperationCompleted, userState);
        }
        
        private void OnPrincessAddTicketsOperationCompleted(object arg) {
            if ((this.PrincessAddTicketsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PrincessAddTicketsCompleted(this, new PrincessAddTicketsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Score.Web.ExchangeScore/CheckExchangeScoreBindUser", RequestNamespace="Score.Web.ExchangeScore", ResponseNamespace="Score.Web.ExchangeScore", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ReturnInfo CheckExchangeScoreBindUser(string merchantID, string merchantUserID, string encryptCode) {
            object[] results = this.Invoke("CheckExchangeScoreBindUser", new object[] {
                        merchantID,
                        merchantUserID,
                        encryptCode});
            return ((ReturnInfo)(results[0]));
        }
        
        /// <remarks/>
        public void CheckExchangeScoreBindUserAsync(string merchantID, string merchantUserID, string encryptCode) {
            this.CheckExchangeScoreBindUserAsync(merchantID, merchantUserID, encryptCode, null);
        }
        
        /// <remarks/>
        public void CheckExchangeScoreBindUserAsync(string merchantID, string merchantUserID, string encryptCode, object userState) {
            if ((this.CheckExchangeScoreBindUserOperationCompleted == null)) {
                this.CheckExchangeScoreBindUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckExchangeScoreBindUserOperationCompleted);
            }
            this.InvokeAsync("CheckExchangeScoreBindUser", new object[] {
                        merchantID,
                        merchantUserID,
                        encryptCode}, this.CheckExchangeScoreBindUserOperationCompleted, userState);
        }
        
        private void OnCheckExchangeScoreBindUserOperationCompleted(object arg) {
            if ((this.CheckExchangeScoreBindUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CheckExchangeScoreBindUserCompleted(this, new CheckExchangeScoreBindUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Score.Web.ExchangeScore/InsertExchangeScoreBindUser", RequestNamespace="Score.Web.ExchangeScore", ResponseNamespace="Score.Web.ExchangeScore", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ReturnInfo InsertExchangeScoreBindUser(string merchantID, string merchantUserID, string sndaUserID, string encryptCode) {
            object[] results = this.Invoke("InsertExchangeScoreBindUser", new object[] {
                        merchantID,
                        merchantUserID,
                        sndaUserID,
                        encryptCode});
            return ((ReturnInfo)(results[0]));
        }
        
        /// <remarks/>
        public void InsertExchangeScoreBindUserAsync(string merchantID, string merchantUserID, string sndaUserID, string encryptCode) {
            this.InsertExchangeScoreBindUserAsync(merchantID, merchantUserID, sndaUserID, encryptCode, null);
        }
        
        /// <remarks/>
        public void InsertExchangeScoreBindUserAsync(string merchantID, string merchantUserID, string sndaUserID, string encryptCode, object userState) {
            if ((this.InsertExchangeScoreBindUserOperationCompleted == null)) {
                this.InsertExchangeScoreBindUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnInsertExchangeScoreBindUserOperationCompleted);
            }
            this.InvokeAsync("InsertExchangeScoreBindUser", new object[] {
                        merchantID,
                        merchantUserID,
                        sndaUserID,
                        encryptCode}, this.InsertExchangeScoreBindUserOperationCompleted, userState);
        }
        
        private void OnInsertExchangeScoreBindUserOperationCompleted(object arg) {
            if ((this.InsertExchangeScoreBindUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.InsertExchangeScoreBindUserCompleted(this, new InsertExchangeScoreBindUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Score.Web.ExchangeScore/CheckExchangeScoreOrder", RequestNamespace="Score.Web.ExchangeScore", ResponseNamespace="Score.Web.ExchangeScore", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ReturnInfo CheckExchangeScoreOrder(string merchantID, string merchantOrderID, int score, string encryptCode) {
            object[] results = this.Invoke("CheckExchangeScoreOrder", new object[] {
                        merchantID,
                        merchantOrderID,
                        score,
                        encryptCode});
            return ((ReturnInfo)(results[0]));
        }
        
        /// <remarks/>
        public void CheckExchangeScoreOrderAsync(string merchantID, string merchantOrderID, int score, string encryptCode) {
            this.CheckExchangeScoreOrderAsync(merchantID, merchantOrderID, score, encryptCode, null);
        }
        
        /// <remarks/>
        public void CheckExchangeScoreOrderAsync(string merchantID, string merchantOrderID, int score, string encryptCode, object userState) {
            if ((this.CheckExchangeScoreOrderOperationCompleted == null)) {
                this.CheckExchangeScoreOrderOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckExchangeScoreOrderOperationCompleted);
            }
            this.InvokeAsync("CheckExchangeScoreOrder", new object[] {
                        merchantID,
                        merchantOrderID,
                        score,
                        encryptCode}, this.CheckExchangeScoreOrderOperationCompleted, userState);
        }
        
        private void OnCheckExchangeScoreOrderOperationCompleted(object arg) {
            if ((this.CheckExchangeScoreOrderCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CheckExchangeScoreOrderCompleted(this, new CheckExchangeScoreOrderCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Score.Web.ExchangeScore/SNDAScoreDepositAndConsume", RequestNamespace="Score.Web.ExchangeScore", ResponseNamespace="Score.Web.ExchangeScore", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ReturnInfo SNDAScoreDepositAndConsume(string userId, string merchantId, string encryptCode) {
            object[] results = this.Invoke("SNDAScoreDepositAndConsume", new object[] {
                        userId,
                        merchantId,
                        encryptCode});
            return ((ReturnInfo)(results[0]));
        }
        
        /// <remarks/>
        public void SNDAScoreDepositAndConsumeAsync(string userId, string merchantId, string encryptCode) {
            this.SNDAScoreDepositAndConsumeAsync(userId, merchantId, encryptCode, null);
        }
        
        /// <remarks/>
        public void SNDAScoreDepositAndConsumeAsync(string userId, string merchantId, string encryptCode, object userState) {
            if ((this.SNDAScoreDepositAndConsumeOperationCompleted == null)) {
                this.SNDAScoreDepositAndConsumeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSNDAScoreDepositAndConsumeOperationCompleted);
            }
            this.InvokeAsync("SNDAScoreDepositAndConsume", new object[] {
                        userId,
                        merchantId,
                        encryptCode}, this.SNDAScoreDepositAndConsumeOperationCompleted, userState);
        }
        
        private void OnSNDAScoreDepositAndConsumeOperationCompleted(object arg) {
            if ((this.SNDAScoreDepositAndConsumeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SNDAScoreDepositAndConsumeCompleted(this, new SNDAScoreDepositAndConsumeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Score.Web.ExchangeScore/SendProductToUserHouse", RequestNamespace="Score.Web.ExchangeScore", ResponseNamespace="Score.Web.ExchangeScore", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int SendProductToUserHouse(string merchantId, string userId, string productId, string callTime, string encryptText) {
            object[] results = this.Invoke("SendProductToUserHouse", new object[] {
                        merchantId,
                        userId,
                        productId,
                        callTime,
                        encryptText});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void SendProductToUserHouseAsync(string merchantId, string userId, string productId, string callTime, string encryptText) {
            this.SendProductToUserHouseAsync(merchantId, userId, productId, callTime, encryptText, null);
        }
        
        /// <remarks/>
        public void SendProductToUserHouseAsync(string merchantId, string userId, string productId, string callTime, string encryptText, object userState) {
            if ((this.SendProductToUserHouseOperationCompleted == null)) {
                this.SendProductToUserHouseOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendProductToUserHouseOperationCompleted);
            }
            this.InvokeAsync("SendProductToUserHouse", new object[] {
                        merchantId,
                        userId,
                        productId,
                        callTime,
                        encryptText}, this.SendProductToUserHouseOperationCompleted, userState);
        }
        
        private void OnSendProductToUserHouseOperationCompleted(object arg) {
            if ((this.SendProductToUserHouseCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendProductToUserHouseCompleted(this, new SendProductToUserHouseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Score.Web.ExchangeScore/AttendScoreRealDraw", RequestNamespace="Score.Web.ExchangeScore", ResponseNamespace="Score.Web.ExchangeScore", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ReturnInfo AttendScoreRealDraw(string merchantId, string userId, string productId, string insertTime, string encryptText) {
            object[] results = this.Invoke("AttendScoreRealDraw", new object[] {
                        merchantId,
                        userId,
                        productId,
                        insertTime,
                        encryptText});
            return ((ReturnInfo)(results[0]));
        }
        
        /// <remarks/>
        public void AttendScoreRealDrawAsync(string merchantId, string userId, string productId, string insertTime, string encryptText) {
            this.AttendScoreRealDrawAsync(merchantId, userId, productId, insertTime, encryptText, null);
        }
        
        /// <remarks/>
        public void AttendScoreRealDrawAsync(string merchantId, string userId, string productId, string insertTime, string encryptText, object userState) {
            if ((this.AttendScoreRealDrawOperationCompleted == null)) {
                this.AttendScoreRealDrawOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAttendScoreRealDrawOperationCompleted);
            }
            this.InvokeAsync("AttendScoreRealDraw", new object[] {
                        merchantId,
                        userId,
                        productId,
                        insertTime,
                        encryptText}, this.AttendScoreRealDrawOperationCompleted, userState);
        }
        
        private void OnAttendScoreRealDrawOperationCompleted(object arg) {
            if ((this.AttendScoreRealDrawCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AttendScoreRealDrawCompleted(this, new AttendScoreRealDrawCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if ((url == null) 
                        || (url == string.Empty)) {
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3053")]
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    public delegate void checkUserCompletedEventHandler(object sender, checkUserCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class checkUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal checkUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    public delegate void addSNDAScoreCompletedEventHandler(object sender, addSNDAScoreCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class addSNDAScoreCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal addSNDAScoreCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    public delegate void consumeSNDAScoreCompletedEventHandler(object sender, consumeSNDAScoreCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class consumeSNDAScoreCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal consumeSNDAScoreCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public delegate void querySNDAScoreCompletedEventHandler(object sender, querySNDAScoreCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class querySNDAScoreCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal querySNDAScoreCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public delegate void querySNDAScore2CompletedEventHandler(object sender, querySNDAScore2CompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class querySNDAScore2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal querySNDAScore2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public delegate void BeginSNDAScoreTradeCompletedEventHandler(object sender, BeginSNDAScoreTradeCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class BeginSNDAScoreTradeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal BeginSNDAScoreTradeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public delegate void CancelSNDAScoreTradeCompletedEventHandler(object sender, CancelSNDAScoreTradeCompletedEventArgs e);
    
    /// <remarks/>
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
    public delegate void SuccessSNDAScoreTradeCompletedEventHandler(object sender, SuccessSNDAScoreTradeCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SuccessSNDAScoreTradeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SuccessSNDAScoreTradeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public delegate void BatCancelTradeCompletedEventHandler(object sender, BatCancelTradeCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class BatCancelTradeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal BatCancelTradeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public delegate void GetSNDAScoreProductListCompletedEventHandler(object sender, GetSNDAScoreProductListCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetSNDAScoreProductListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetSNDAScoreProductListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    public delegate void BuySNDAScoreEntityProductCompletedEventHandler(object sender, BuySNDAScoreEntityProductCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class BuySNDAScoreEntityProductCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal BuySNDAScoreEntityProductCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public delegate void InsertMerchantUserRegisterCompletedEventHandler(object sender, InsertMerchantUserRegisterCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class InsertMerchantUserRegisterCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal InsertMerchantUserRegisterCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public delegate void InsertMerchantOrderCompletedEventHandler(object sender, InsertMerchantOrderCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class InsertMerchantOrderCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal InsertMerchantOrderCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public delegate void InsertMerchantOrderScoreCompletedEventHandler(object sender, InsertMerchantOrderScoreCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class InsertMerchantOrderScoreCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal InsertMerchantOrderScoreCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    public delegate void ChangeMerchantOrderStatusCompletedEventHandler(object sender, ChangeMerchantOrderStatusCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ChangeMerchantOrderStatusCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ChangeMerchantOrderStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public delegate void InsertSalesProductOrderCompletedEventHandler(object sender, InsertSalesProductOrderCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class InsertSalesProductOrderCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal InsertSalesProductOrderCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public delegate void CancelSalesOrderCompletedEventHandler(object sender, CancelSalesOrderCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CancelSalesOrderCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CancelSalesOrderCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public delegate void UpdateSalesOrderTransStatusCompletedEventHandler(object sender, UpdateSalesOrderTransStatusCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UpdateSalesOrderTransStatusCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal UpdateSalesOrderTransStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public delegate void SendTitleBarMsgCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    public delegate void GetDrawTicketCompletedEventHandler(object sender, GetDrawTicketCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetDrawTicketCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetDrawTicketCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public delegate void CompleteTaskCompletedEventHandler(object sender, CompleteTaskCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CompleteTaskCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CompleteTaskCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public delegate void PrincessAddTicketsCompletedEventHandler(object sender, PrincessAddTicketsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PrincessAddTicketsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal PrincessAddTicketsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public delegate void CheckExchangeScoreBindUserCompletedEventHandler(object sender, CheckExchangeScoreBindUserCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CheckExchangeScoreBindUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CheckExchangeScoreBindUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public delegate void InsertExchangeScoreBindUserCompletedEventHandler(object sender, InsertExchangeScoreBindUserCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class InsertExchangeScoreBindUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal InsertExchangeScoreBindUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public delegate void CheckExchangeScoreOrderCompletedEventHandler(object sender, CheckExchangeScoreOrderCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CheckExchangeScoreOrderCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CheckExchangeScoreOrderCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public delegate void SNDAScoreDepositAndConsumeCompletedEventHandler(object sender, SNDAScoreDepositAndConsumeCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SNDAScoreDepositAndConsumeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SNDAScoreDepositAndConsumeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public delegate void SendProductToUserHouseCompletedEventHandler(object sender, SendProductToUserHouseCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SendProductToUserHouseCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SendProductToUserHouseCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    public delegate void AttendScoreRealDrawCompletedEventHandler(object sender, AttendScoreRealDrawCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AttendScoreRealDrawCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal AttendScoreRealDrawCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
}
