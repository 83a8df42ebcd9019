#pragma warning disable 1591

namespace Selnotec.www.Rules.SelnotecXml.Member {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="MemberServiceSoap", Namespace="http://www.selnotec.com/")]
    public class MemberService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback GetMemberInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GivePointsSimpleOperationCompleted;
        
        private System.Threading.SendOrPostCallback GivePointsWithOperOperationCompleted;
        
        private System.Threading.SendOrPostCallback GivePointsWithConsumeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPointIOOperationCompleted;
        
        private System.Threading.SendOrPostCallback ExchangeAwardWithOperOperationCompleted;
        
        private System.Threading.SendOrPostCallback ExchangeAwardOperationCompleted;
        
        private System.Threading.SendOrPostCallback ExchangeCancelOperationCompleted;
        
        private System.Threading.SendOrPostCallback ExchangeCancelWithOperOperationCompleted;
        
        private System.Threading.SendOrPostCallback AwardFollowOrderOperationCompleted;
        
        private System.Threading.SendOrPostCallback AwardFollowCancelOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public MemberService() {
            this.Url = global::Selnotec.www.Rules.Properties.Settings.Default.Selnotec_www_Rules_SelnotecXml_Member_MemberService;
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
        
        public event GetMemberInfoCompletedEventHandler GetMemberInfoCompleted;
        
        public event GivePointsSimpleCompletedEventHandler GivePointsSimpleCompleted;
        
        public event GivePointsWithOperCompletedEventHandler GivePointsWithOperCompleted;
        
        public event GivePointsWithConsumeCompletedEventHandler GivePointsWithConsumeCompleted;
        
        public event GetPointIOCompletedEventHandler GetPointIOCompleted;
        
        public event ExchangeAwardWithOperCompletedEventHandler ExchangeAwardWithOperCompleted;
        
        public event ExchangeAwardCompletedEventHandler ExchangeAwardCompleted;
        
        public event ExchangeCancelCompletedEventHandler ExchangeCancelCompleted;
        
        public event ExchangeCancelWithOperCompletedEventHandler ExchangeCancelWithOperCompleted;
        
        public event AwardFollowOrderCompletedEventHandler AwardFollowOrderCompleted;
        
        public event AwardFollowCancelCompletedEventHandler AwardFollowCancelCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.selnotec.com/GetMemberInfo", RequestNamespace="http://www.selnotec.com/", ResponseNamespace="http://www.selnotec.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MemberInfo GetMemberInfo(int userID, string key) {
            object[] results = this.Invoke("GetMemberInfo", new object[] {
                        userID,
                        key});
            return ((MemberInfo)(results[0]));
        }
        
        public void GetMemberInfoAsync(int userID, string key) {
            this.GetMemberInfoAsync(userID, key, null);
        }
        
        public void GetMemberInfoAsync(int userID, string key, object userState) {
            if ((this.GetMemberInfoOperationCompleted == null)) {
                this.GetMemberInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMemberInfoOperationCompleted);
            }
            this.InvokeAsync("GetMemberInfo", new object[] {
                        userID,
                        key}, this.GetMemberInfoOperationCompleted, userState);
        }
        
        private void OnGetMemberInfoOperationCompleted(object arg) {
            if ((this.GetMemberInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMemberInfoCompleted(this, new GetMemberInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.selnotec.com/GivePointsSimple", RequestNamespace="http://www.selnotec.com/", ResponseNamespace="http://www.selnotec.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GivePointsSimple(int userID, int points, string remark, string key) {
            object[] results = this.Invoke("GivePointsSimple", new object[] {
                        userID,
                        points,
                        remark,
                        key});
            return ((int)(results[0]));
        }
        
        public void GivePointsSimpleAsync(int userID, int points, string remark, string key) {
            this.GivePointsSimpleAsync(userID, points, remark, key, null);
        }
        
        public void GivePointsSimpleAsync(int userID, int points, string remark, string key, object userState) {
            if ((this.GivePointsSimpleOperationCompleted == null)) {
                this.GivePointsSimpleOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGivePointsSimpleOperationCompleted);
            }
            this.InvokeAsync("GivePointsSimple", new object[] {
                        userID,
                        points,
                        remark,
                        key}, this.GivePointsSimpleOperationCompleted, userState);
        }
        
        private void OnGivePointsSimpleOperationCompleted(object arg) {
            if ((this.GivePointsSimpleCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GivePointsSimpleCompleted(this, new GivePointsSimpleCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.selnotec.com/GivePointsWithOper", RequestNamespace="http://www.selnotec.com/", ResponseNamespace="http://www.selnotec.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GivePointsWithOper(int userID, int points, string remark, string inputMan, string byPeople, string ip, string key) {
            object[] results = this.Invoke("GivePointsWithOper", new object[] {
                        userID,
                        points,
                        remark,
                        inputMan,
                        byPeople,
                        ip,
                        key});
            return ((int)(results[0]));
        }
        
        public void GivePointsWithOperAsync(int userID, int points, string remark, string inputMan, string byPeople, string ip, string key) {
            this.GivePointsWithOperAsync(userID, points, remark, inputMan, byPeople, ip, key, null);
        }
        
        public void GivePointsWithOperAsync(int userID, int points, string remark, string inputMan, string byPeople, string ip, string key, object userState) {
            if ((this.GivePointsWithOperOperationCompleted == null)) {
                this.GivePointsWithOperOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGivePointsWithOperOperationCompleted);
            }
            this.InvokeAsync("GivePointsWithOper", new object[] {
                        userID,
                        points,
                        remark,
                        inputMan,
                        byPeople,
                        ip,
                        key}, this.GivePointsWithOperOperationCompleted, userState);
        }
        
        private void OnGivePointsWithOperOperationCompleted(object arg) {
            if ((this.GivePointsWithOperCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GivePointsWithOperCompleted(this, new GivePointsWithOperCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.selnotec.com/GivePointsWithConsume", RequestNamespace="http://www.selnotec.com/", ResponseNamespace="http://www.selnotec.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GivePointsWithConsume(int userID, int points, string remark, string inputMan, string byPeople, string ip, decimal consume, string key) {
            object[] results = this.Invoke("GivePointsWithConsume", new object[] {
                        userID,
                        points,
                        remark,
                        inputMan,
                        byPeople,
                        ip,
                        consume,
                        key});
            return ((int)(results[0]));
        }
        
        public void GivePointsWithConsumeAsync(int userID, int points, string remark, string inputMan, string byPeople, string ip, decimal consume, string key) {
            this.GivePointsWithConsumeAsync(userID, points, remark, inputMan, byPeople, ip, consume, key, null);
        }
        
        public void GivePointsWithConsumeAsync(int userID, int points, string remark, string inputMan, string byPeople, string ip, decimal consume, string key, object userState) {
            if ((this.GivePointsWithConsumeOperationCompleted == null)) {
                this.GivePointsWithConsumeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGivePointsWithConsumeOperationCompleted);
            }
            this.InvokeAsync("GivePointsWithConsume", new object[] {
                        userID,
                        points,
                        remark,
                        inputMan,
                        byPeople,
                        ip,
                        consume,
                        key}, this.GivePointsWithConsumeOperationCompleted, userState);
        }
        
        private void OnGivePointsWithConsumeOperationCompleted(object arg) {
            if ((this.GivePointsWithConsumeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GivePointsWithConsumeCompleted(this, new GivePointsWithConsumeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.selnotec.com/GetPointIO", RequestNamespace="http://www.selnotec.com/", ResponseNamespace="http://www.selnotec.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PointsIOInfo[] GetPointIO(int userID, int pageSize, int pageNo, string key, out int records, out int pages) {
            object[] results = this.Invoke("GetPointIO", new object[] {
                        userID,
                        pageSize,
                        pageNo,
                        key});
            records = ((int)(results[1]));
            pages = ((int)(results[2]));
            return ((PointsIOInfo[])(results[0]));
        }
        
        public void GetPointIOAsync(int userID, int pageSize, int pageNo, string key) {
            this.GetPointIOAsync(userID, pageSize, pageNo, key, null);
        }
        
        public void GetPointIOAsync(int userID, int pageSize, int pageNo, string key, object userState) {
            if ((this.GetPointIOOperationCompleted == null)) {
                this.GetPointIOOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPointIOOperationCompleted);
            }
            this.InvokeAsync("GetPointIO", new object[] {
                        userID,
                        pageSize,
                        pageNo,
                        key}, this.GetPointIOOperationCompleted, userState);
        }
        
        private void OnGetPointIOOperationCompleted(object arg) {
            if ((this.GetPointIOCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPointIOCompleted(this, new GetPointIOCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.selnotec.com/ExchangeAwardWithOper", RequestNamespace="http://www.selnotec.com/", ResponseNamespace="http://www.selnotec.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ExchangeResultEnum ExchangeAwardWithOper(int userID, string productCode, int amount, string oper, string ip, string key) {
            object[] results = this.Invoke("ExchangeAwardWithOper", new object[] {
                        userID,
                        productCode,
                        amount,
                        oper,
                        ip,
                        key});
            return ((ExchangeResultEnum)(results[0]));
        }
        
        public void ExchangeAwardWithOperAsync(int userID, string productCode, int amount, string oper, string ip, string key) {
            this.ExchangeAwardWithOperAsync(userID, productCode, amount, oper, ip, key, null);
        }
        
        public void ExchangeAwardWithOperAsync(int userID, string productCode, int amount, string oper, string ip, string key, object userState) {
            if ((this.ExchangeAwardWithOperOperationCompleted == null)) {
                this.ExchangeAwardWithOperOperationCompleted = new System.Threading.SendOrPostCallback(this.OnExchangeAwardWithOperOperationCompleted);
            }
            this.InvokeAsync("ExchangeAwardWithOper", new object[] {
                        userID,
                        productCode,
                        amount,
                        oper,
                        ip,
                        key}, this.ExchangeAwardWithOperOperationCompleted, userState);
        }
        
        private void OnExchangeAwardWithOperOperationCompleted(object arg) {
            if ((this.ExchangeAwardWithOperCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ExchangeAwardWithOperCompleted(this, new ExchangeAwardWithOperCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.selnotec.com/ExchangeAward", RequestNamespace="http://www.selnotec.com/", ResponseNamespace="http://www.selnotec.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ExchangeResultEnum ExchangeAward(int userID, string productCode, int amount, string key) {
            object[] results = this.Invoke("ExchangeAward", new object[] {
                        userID,
                        productCode,
                        amount,
                        key});
            return ((ExchangeResultEnum)(results[0]));
        }
        
        public void ExchangeAwardAsync(int userID, string productCode, int amount, string key) {
            this.ExchangeAwardAsync(userID, productCode, amount, key, null);
        }
        
        public void ExchangeAwardAsync(int userID, string productCode, int amount, string key, object userState) {
            if ((this.ExchangeAwardOperationCompleted == null)) {
                this.ExchangeAwardOperationCompleted = new System.Threading.SendOrPostCallback(this.OnExchangeAwardOperationCompleted);
            }
            this.InvokeAsync("ExchangeAward", new object[] {
                        userID,
                        productCode,
                        amount,
                        key}, this.ExchangeAwardOperationCompleted, userState);
        }
        
        private void OnExchangeAwardOperationCompleted(object arg) {
            if ((this.ExchangeAwardCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ExchangeAwardCompleted(this, new ExchangeAwardCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.selnotec.com/ExchangeCancel", RequestNamespace="http://www.selnotec.com/", ResponseNamespace="http://www.selnotec.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ExchangeCancel(int autoID, string key) {
            object[] results = this.Invoke("ExchangeCancel", new object[] {
                        autoID,
                        key});
            return ((bool)(results[0]));
        }
        
        public void ExchangeCancelAsync(int autoID, string key) {
            this.ExchangeCancelAsync(autoID, key, null);
        }
        
        public void ExchangeCancelAsync(int autoID, string key, object userState) {
            if ((this.ExchangeCancelOperationCompleted == null)) {
                this.ExchangeCancelOperationCompleted = new System.Threading.SendOrPostCallback(this.OnExchangeCancelOperationCompleted);
            }
            this.InvokeAsync("ExchangeCancel", new object[] {
                        autoID,
                        key}, this.ExchangeCancelOperationCompleted, userState);
        }
        
        private void OnExchangeCancelOperationCompleted(object arg) {
            if ((this.ExchangeCancelCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ExchangeCancelCompleted(this, new ExchangeCancelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.selnotec.com/ExchangeCancelWithOper", RequestNamespace="http://www.selnotec.com/", ResponseNamespace="http://www.selnotec.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ExchangeCancelWithOper(int autoID, string oper, string ip, string key) {
            object[] results = this.Invoke("ExchangeCancelWithOper", new object[] {
                        autoID,
                        oper,
                        ip,
                        key});
            return ((bool)(results[0]));
        }
        
        public void ExchangeCancelWithOperAsync(int autoID, string oper, string ip, string key) {
            this.ExchangeCancelWithOperAsync(autoID, oper, ip, key, null);
        }
        
        public void ExchangeCancelWithOperAsync(int autoID, string oper, string ip, string key, object userState) {
            if ((this.ExchangeCancelWithOperOperationCompleted == null)) {
                this.ExchangeCancelWithOperOperationCompleted = new System.Threading.SendOrPostCallback(this.OnExchangeCancelWithOperOperationCompleted);
            }
            this.InvokeAsync("ExchangeCancelWithOper", new object[] {
                        autoID,
                        oper,
                        ip,
                        key}, this.ExchangeCancelWithOperOperationCompleted, userState);
        }
        
        private void OnExchangeCancelWithOperOperationCompleted(object arg) {
            if ((this.ExchangeCancelWithOperCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ExchangeCancelWithOperCompleted(this, new ExchangeCancelWithOperCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.selnotec.com/AwardFollowOrder", RequestNamespace="http://www.selnotec.com/", ResponseNamespace="http://www.selnotec.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public FollowOrderEnum AwardFollowOrder(string productCode, long formCode, string key) {
            object[] results = this.Invoke("AwardFollowOrder", new object[] {
                        productCode,
                        formCode,
                        key});
            return ((FollowOrderEnum)(results[0]));
        }
        
        public void AwardFollowOrderAsync(string productCode, long formCode, string key) {
            this.AwardFollowOrderAsync(productCode, formCode, key, null);
        }
        
        public void AwardFollowOrderAsync(string productCode, long formCode, string key, object userState) {
            if ((this.AwardFollowOrderOperationCompleted == null)) {
                this.AwardFollowOrderOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAwardFollowOrderOperationCompleted);
            }
            this.InvokeAsync("AwardFollowOrder", new object[] {
                        productCode,
                        formCode,
                        key}, this.AwardFollowOrderOperationCompleted, userState);
        }
        
        private void OnAwardFollowOrderOperationCompleted(object arg) {
            if ((this.AwardFollowOrderCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AwardFollowOrderCompleted(this, new AwardFollowOrderCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.selnotec.com/AwardFollowCancel", RequestNamespace="http://www.selnotec.com/", ResponseNamespace="http://www.selnotec.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AwardFollowCancel(long formCode, string key) {
            this.Invoke("AwardFollowCancel", new object[] {
                        formCode,
                        key});
        }
        
        public void AwardFollowCancelAsync(long formCode, string key) {
            this.AwardFollowCancelAsync(formCode, key, null);
        }
        
        public void AwardFollowCancelAsync(long formCode, string key, object userState) {
            if ((this.AwardFollowCancelOperationCompleted == null)) {
                this.AwardFollowCancelOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAwardFollowCancelOperationCompleted);
            }
            this.InvokeAsync("AwardFollowCancel", new object[] {
                        formCode,
                        key}, this.AwardFollowCancelOperationCompleted, userState);
        }
        
        private void OnAwardFollowCancelOperationCompleted(object arg) {
            if ((this.AwardFollowCancelCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AwardFollowCancelCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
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
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.selnotec.com/")]
    public class MemberInfo {
        
        private int userIDField;
        
        private int pointsField;
        
        private System.DateTime pointsExpireTimeField;
        
        private LevelsEnum levelField;
        
        private string levelNameField;
        
        private int usefulLifeField;
        
        private System.DateTime beginTimeField;
        
        private System.DateTime endTimeField;
        
        private decimal discountField;
        
        private decimal pointRateField;
        
        private decimal consumeSumField;
        
        private int consumeTimesField;
        
        private decimal levelSumField;
        
        private int levelTimesField;
        
        private decimal toNextNeedSumField;
        
        private string nextLevelNameField;
        
        private decimal once01Field;
        
        private decimal once02Field;
        
        private decimal once12Field;
        
        private decimal leiji01Field;
        
        private decimal leiji12Field;
        
        private decimal shunyan1Field;
        
        private decimal shunyan2Field;
        
        private decimal shunyan21Field;
        
        private int daysField;
        
        private decimal shunyanNeedSumField;
        
        public int UserID {
            get {
                return this.userIDField;
            }
            set {
                this.userIDField = value;
            }
        }
        
        public int Points {
            get {
                return this.pointsField;
            }
            set {
                this.pointsField = value;
            }
        }
        
        public System.DateTime PointsExpireTime {
            get {
                return this.pointsExpireTimeField;
            }
            set {
                this.pointsExpireTimeField = value;
            }
        }
        
        public LevelsEnum Level {
            get {
                return this.levelField;
            }
            set {
                this.levelField = value;
            }
        }
        
        public string LevelName {
            get {
                return this.levelNameField;
            }
            set {
                this.levelNameField = value;
            }
        }
        
        public int UsefulLife {
            get {
                return this.usefulLifeField;
            }
            set {
                this.usefulLifeField = value;
            }
        }
        
        public System.DateTime BeginTime {
            get {
                return this.beginTimeField;
            }
            set {
                this.beginTimeField = value;
            }
        }
        
        public System.DateTime EndTime {
            get {
                return this.endTimeField;
            }
            set {
                this.endTimeField = value;
            }
        }
        
        public decimal Discount {
            get {
                return this.discountField;
            }
            set {
                this.discountField = value;
            }
        }
        
        public decimal PointRate {
            get {
                return this.pointRateField;
            }
            set {
                this.pointRateField = value;
            }
        }
        
        public decimal ConsumeSum {
            get {
                return this.consumeSumField;
            }
            set {
                this.consumeSumField = value;
            }
        }
        
        public int ConsumeTimes {
            get {
                return this.consumeTimesField;
            }
            set {
                this.consumeTimesField = value;
            }
        }
        
        public decimal LevelSum {
            get {
                return this.levelSumField;
            }
            set {
                this.levelSumField = value;
            }
        }
        
        public int LevelTimes {
            get {
                return this.levelTimesField;
            }
            set {
                this.levelTimesField = value;
            }
        }
        
        public decimal ToNextNeedSum {
            get {
                return this.toNextNeedSumField;
            }
            set {
                this.toNextNeedSumField = value;
            }
        }
        
        public string NextLevelName {
            get {
                return this.nextLevelNameField;
            }
            set {
                this.nextLevelNameField = value;
            }
        }
        
        public decimal Once01 {
            get {
                return this.once01Field;
            }
            set {
                this.once01Field = value;
            }
        }
        
        public decimal Once02 {
            get {
                return this.once02Field;
            }
            set {
                this.once02Field = value;
            }
        }
        
        public decimal Once12 {
            get {
                return this.once12Field;
            }
            set {
                this.once12Field = value;
            }
        }
        
        public decimal Leiji01 {
            get {
                return this.leiji01Field;
            }
            set {
                this.leiji01Field = value;
            }
        }
        
        public decimal Leiji12 {
            get {
                return this.leiji12Field;
            }
            set {
                this.leiji12Field = value;
            }
        }
        
        public decimal Shunyan1 {
            get {
                return this.shunyan1Field;
            }
            set {
                this.shunyan1Field = value;
            }
        }
        
        public decimal Shunyan2 {
            get {
                return this.shunyan2Field;
            }
            set {
                this.shunyan2Field = value;
            }
        }
        
        public decimal Shunyan21 {
            get {
                return this.shunyan21Field;
            }
            set {
                this.shunyan21Field = value;
            }
        }
        
        public int Days {
            get {
                return this.daysField;
            }
            set {
                this.daysField = value;
            }
        }
        
        public decimal ShunyanNeedSum {
            get {
                return this.shunyanNeedSumField;
            }
            set {
                this.shunyanNeedSumField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.selnotec.com/")]
    public enum LevelsEnum {
        
        Normal,
        
        VIP,
        
        SVIP,
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.selnotec.com/")]
    public enum FollowOrderEnum {
        
        Succ,
        
        KeyError,
        
        NoAward,
        
        Failed,
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.selnotec.com/")]
    public enum ExchangeResultEnum {
        
        Succ,
        
        KeyError,
        
        NoMember,
        
        NoAward,
        
        PointsNotEnough,
        
        Failed,
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.selnotec.com/")]
    public class PointsIOInfo {
        
        private int autoIDField;
        
        private int userIDField;
        
        private int pointsField;
        
        private string remarkField;
        
        private string inputManField;
        
        private string byPeopleField;
        
        private string iPField;
        
        private decimal consumeField;
        
        private System.DateTime inputTimeField;
        
        public int AutoID {
            get {
                return this.autoIDField;
            }
            set {
                this.autoIDField = value;
            }
        }
        
        public int UserID {
            get {
                return this.userIDField;
            }
            set {
                this.userIDField = value;
            }
        }
        
        public int Points {
            get {
                return this.pointsField;
            }
            set {
                this.pointsField = value;
            }
        }
        
        public string Remark {
            get {
                return this.remarkField;
            }
            set {
                this.remarkField = value;
            }
        }
        
        public string InputMan {
            get {
                return this.inputManField;
            }
            set {
                this.inputManField = value;
            }
        }
        
        public string ByPeople {
            get {
                return this.byPeopleField;
            }
            set {
                this.byPeopleField = value;
            }
        }
        
        public string IP {
            get {
                return this.iPField;
            }
            set {
                this.iPField = value;
            }
        }
        
        public decimal Consume {
            get {
                return this.consumeField;
            }
            set {
                this.consumeField = value;
            }
        }
        
        public System.DateTime InputTime {
            get {
                return this.inputTimeField;
            }
            set {
                this.inputTimeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetMemberInfoCompletedEventHandler(object sender, GetMemberInfoCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetMemberInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetMemberInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public MemberInfo Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((MemberInfo)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GivePointsSimpleCompletedEventHandler(object sender, GivePointsSimpleCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GivePointsSimpleCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GivePointsSimpleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GivePointsWithOperCompletedEventHandler(object sender, GivePointsWithOperCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GivePointsWithOperCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GivePointsWithOperCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GivePointsWithConsumeCompletedEventHandler(object sender, GivePointsWithConsumeCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GivePointsWithConsumeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GivePointsWithConsumeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetPointIOCompletedEventHandler(object sender, GetPointIOCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetPointIOCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetPointIOCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public PointsIOInfo[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((PointsIOInfo[])(this.results[0]));
            }
        }
        
        public int records {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[1]));
            }
        }
        
        public int pages {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[2]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void ExchangeAwardWithOperCompletedEventHandler(object sender, ExchangeAwardWithOperCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ExchangeAwardWithOperCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ExchangeAwardWithOperCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public ExchangeResultEnum Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ExchangeResultEnum)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void ExchangeAwardCompletedEventHandler(object sender, ExchangeAwardCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ExchangeAwardCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ExchangeAwardCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public ExchangeResultEnum Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ExchangeResultEnum)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void ExchangeCancelCompletedEventHandler(object sender, ExchangeCancelCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ExchangeCancelCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ExchangeCancelCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void ExchangeCancelWithOperCompletedEventHandler(object sender, ExchangeCancelWithOperCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ExchangeCancelWithOperCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ExchangeCancelWithOperCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void AwardFollowOrderCompletedEventHandler(object sender, AwardFollowOrderCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AwardFollowOrderCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal AwardFollowOrderCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public FollowOrderEnum Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((FollowOrderEnum)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void AwardFollowCancelCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}

#pragma warning restore 1591
