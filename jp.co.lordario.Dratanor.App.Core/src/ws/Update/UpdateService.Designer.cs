namespace jp.co.lordario.Dratanor.App.Core.ws.Update {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="UpdateServiceSoap", Namespace="http://www.lordario.co.jp/")]
    public partial class UpdateService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback GetUpdateInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUpdateInfo1OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUpdateInfo2OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUpdateInfo3OperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public UpdateService() {
            this.Url = "http://localhost/WebService/ProductUpdateService/kyutoyochi/UpdateService.asmx";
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
        public event GetUpdateInfoCompletedEventHandler GetUpdateInfoCompleted;
        
        /// <remarks/>
        public event GetUpdateInfo1CompletedEventHandler GetUpdateInfo1Completed;
        
        /// <remarks/>
        public event GetUpdateInfo2CompletedEventHandler GetUpdateInfo2Completed;
        
        /// <remarks/>
        public event GetUpdateInfo3CompletedEventHandler GetUpdateInfo3Completed;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/GetUpdateInfo", RequestNamespace="http://www.lordario.co.jp/", ResponseNamespace="http://www.lordario.co.jp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UpdateInfo GetUpdateInfo(double currentVersion, EnumProductType product) {
            object[] results = this.Invoke("GetUpdateInfo", new object[] {
                        currentVersion,
                        product});
            return ((UpdateInfo)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetUpdateInfo(double currentVersion, EnumProductType product, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetUpdateInfo", new object[] {
                        currentVersion,
                        product}, callback, asyncState);
        }
        
        /// <remarks/>
        public UpdateInfo EndGetUpdateInfo(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UpdateInfo)(results[0]));
        }
        
        /// <remarks/>
        public void GetUpdateInfoAsync(double currentVersion, EnumProductType product) {
            this.GetUpdateInfoAsync(currentVersion, product, null);
        }
        
        /// <remarks/>
        public void GetUpdateInfoAsync(double currentVersion, EnumProductType product, object userState) {
            if ((this.GetUpdateInfoOperationCompleted == null)) {
                this.GetUpdateInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUpdateInfoOperationCompleted);
            }
            this.InvokeAsync("GetUpdateInfo", new object[] {
                        currentVersion,
                        product}, this.GetUpdateInfoOperationCompleted, userState);
        }
        
        private void OnGetUpdateInfoOperationCompleted(object arg) {
            if ((this.GetUpdateInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUpdateInfoCompleted(this, new GetUpdateInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/GetUpdateInfo_v2", RequestElementName="GetUpdateInfo_v2", RequestNamespace="http://www.lordario.co.jp/", ResponseElementName="GetUpdateInfo_v2Response", ResponseNamespace="http://www.lordario.co.jp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetUpdateInfo_v2Result")]
        [WebMethod(MessageName="GetUpdateInfo1")]
        public UpdateInfo_v2 GetUpdateInfo(string currentVersion, EnumProductType product) {
            object[] results = this.Invoke("GetUpdateInfo1", new object[] {
                        currentVersion,
                        product});
            return ((UpdateInfo_v2)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetUpdateInfo1(string currentVersion, EnumProductType product, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetUpdateInfo1", new object[] {
                        currentVersion,
                        product}, callback, asyncState);
        }
        
        /// <remarks/>
        public UpdateInfo_v2 EndGetUpdateInfo1(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UpdateInfo_v2)(results[0]));
        }
        
        /// <remarks/>
        public void GetUpdateInfo1Async(string currentVersion, EnumProductType product) {
            this.GetUpdateInfo1Async(currentVersion, product, null);
        }
        
        /// <remarks/>
        public void GetUpdateInfo1Async(string currentVersion, EnumProductType product, object userState) {
            if ((this.GetUpdateInfo1OperationCompleted == null)) {
                this.GetUpdateInfo1OperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUpdateInfo1OperationCompleted);
            }
            this.InvokeAsync("GetUpdateInfo1", new object[] {
                        currentVersion,
                        product}, this.GetUpdateInfo1OperationCompleted, userState);
        }
        
        private void OnGetUpdateInfo1OperationCompleted(object arg) {
            if ((this.GetUpdateInfo1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUpdateInfo1Completed(this, new GetUpdateInfo1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/GetUpdateInfo_v3", RequestElementName="GetUpdateInfo_v3", RequestNamespace="http://www.lordario.co.jp/", ResponseElementName="GetUpdateInfo_v3Response", ResponseNamespace="http://www.lordario.co.jp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetUpdateInfo_v3Result")]
        [WebMethod(MessageName="GetUpdateInfo2")]
        public UpdateInfo_v3 GetUpdateInfo(string currentVersion, bool debug) {
            object[] results = this.Invoke("GetUpdateInfo2", new object[] {
                        currentVersion,
                        debug});
            return ((UpdateInfo_v3)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetUpdateInfo2(string currentVersion, bool debug, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetUpdateInfo2", new object[] {
                        currentVersion,
                        debug}, callback, asyncState);
        }
        
        /// <remarks/>
        public UpdateInfo_v3 EndGetUpdateInfo2(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UpdateInfo_v3)(results[0]));
        }
        
        /// <remarks/>
        public void GetUpdateInfo2Async(string currentVersion, bool debug) {
            this.GetUpdateInfo2Async(currentVersion, debug, null);
        }
        
        /// <remarks/>
        public void GetUpdateInfo2Async(string currentVersion, bool debug, object userState) {
            if ((this.GetUpdateInfo2OperationCompleted == null)) {
                this.GetUpdateInfo2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUpdateInfo2OperationCompleted);
            }
            this.InvokeAsync("GetUpdateInfo2", new object[] {
                        currentVersion,
                        debug}, this.GetUpdateInfo2OperationCompleted, userState);
        }
        
        private void OnGetUpdateInfo2OperationCompleted(object arg) {
            if ((this.GetUpdateInfo2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUpdateInfo2Completed(this, new GetUpdateInfo2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/GetUpdateInfo_v4", RequestElementName="GetUpdateInfo_v4", RequestNamespace="http://www.lordario.co.jp/", ResponseElementName="GetUpdateInfo_v4Response", ResponseNamespace="http://www.lordario.co.jp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetUpdateInfo_v4Result")]
        [WebMethod(MessageName="GetUpdateInfo3")]
        public UpdateInfo_v3 GetUpdateInfo(string currentVersion, PlatformID pid) {
            object[] results = this.Invoke("GetUpdateInfo3", new object[] {
                        currentVersion,
                        pid});
            return ((UpdateInfo_v3)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetUpdateInfo3(string currentVersion, PlatformID pid, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetUpdateInfo3", new object[] {
                        currentVersion,
                        pid}, callback, asyncState);
        }
        
        /// <remarks/>
        public UpdateInfo_v3 EndGetUpdateInfo3(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UpdateInfo_v3)(results[0]));
        }
        
        /// <remarks/>
        public void GetUpdateInfo3Async(string currentVersion, PlatformID pid) {
            this.GetUpdateInfo3Async(currentVersion, pid, null);
        }
        
        /// <remarks/>
        public void GetUpdateInfo3Async(string currentVersion, PlatformID pid, object userState) {
            if ((this.GetUpdateInfo3OperationCompleted == null)) {
                this.GetUpdateInfo3OperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUpdateInfo3OperationCompleted);
            }
            this.InvokeAsync("GetUpdateInfo3", new object[] {
                        currentVersion,
                        pid}, this.GetUpdateInfo3OperationCompleted, userState);
        }
        
        private void OnGetUpdateInfo3OperationCompleted(object arg) {
            if ((this.GetUpdateInfo3Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUpdateInfo3Completed(this, new GetUpdateInfo3CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lordario.co.jp/")]
    public partial class UpdateInfo {
        
        private double newVersionField;
        
        private double requiredVersionField;
        
        private string detailHtmlUrlField;
        
        private string detailTextUrlField;
        
        private string downloadFileUrlField;
        
        private FileType fileTypeField;
        
        /// <remarks/>
        public double NewVersion {
            get {
                return this.newVersionField;
            }
            set {
                this.newVersionField = value;
            }
        }
        
        /// <remarks/>
        public double RequiredVersion {
            get {
                return this.requiredVersionField;
            }
            set {
                this.requiredVersionField = value;
            }
        }
        
        /// <remarks/>
        public string DetailHtmlUrl {
            get {
                return this.detailHtmlUrlField;
            }
            set {
                this.detailHtmlUrlField = value;
            }
        }
        
        /// <remarks/>
        public string DetailTextUrl {
            get {
                return this.detailTextUrlField;
            }
            set {
                this.detailTextUrlField = value;
            }
        }
        
        /// <remarks/>
        public string DownloadFileUrl {
            get {
                return this.downloadFileUrlField;
            }
            set {
                this.downloadFileUrlField = value;
            }
        }
        
        /// <remarks/>
        public FileType FileType {
            get {
                return this.fileTypeField;
            }
            set {
                this.fileTypeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lordario.co.jp/")]
    public partial class UpdateInfo_v3 {
        
        private string newVersionField;
        
        private string requiredVersionField;
        
        private string detailHtmlUrlField;
        
        private string detailTextUrlField;
        
        private string downloadFileUrlField;
        
        private FileType fileTypeField;
        
        private bool enforcementField;
        
        /// <remarks/>
        public string NewVersion {
            get {
                return this.newVersionField;
            }
            set {
                this.newVersionField = value;
            }
        }
        
        /// <remarks/>
        public string RequiredVersion {
            get {
                return this.requiredVersionField;
            }
            set {
                this.requiredVersionField = value;
            }
        }
        
        /// <remarks/>
        public string DetailHtmlUrl {
            get {
                return this.detailHtmlUrlField;
            }
            set {
                this.detailHtmlUrlField = value;
            }
        }
        
        /// <remarks/>
        public string DetailTextUrl {
            get {
                return this.detailTextUrlField;
            }
            set {
                this.detailTextUrlField = value;
            }
        }
        
        /// <remarks/>
        public string DownloadFileUrl {
            get {
                return this.downloadFileUrlField;
            }
            set {
                this.downloadFileUrlField = value;
            }
        }
        
        /// <remarks/>
        public FileType FileType {
            get {
                return this.fileTypeField;
            }
            set {
                this.fileTypeField = value;
            }
        }
        
        /// <remarks/>
        public bool Enforcement {
            get {
                return this.enforcementField;
            }
            set {
                this.enforcementField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lordario.co.jp/")]
    public partial class Version {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lordario.co.jp/")]
    public partial class UpdateInfo_v2 {
        
        private Version newVersionField;
        
        private Version requiredVersionField;
        
        private string detailHtmlUrlField;
        
        private string detailTextUrlField;
        
        private string downloadFileUrlField;
        
        private FileType fileTypeField;
        
        /// <remarks/>
        public Version NewVersion {
            get {
                return this.newVersionField;
            }
            set {
                this.newVersionField = value;
            }
        }
        
        /// <remarks/>
        public Version RequiredVersion {
            get {
                return this.requiredVersionField;
            }
            set {
                this.requiredVersionField = value;
            }
        }
        
        /// <remarks/>
        public string DetailHtmlUrl {
            get {
                return this.detailHtmlUrlField;
            }
            set {
                this.detailHtmlUrlField = value;
            }
        }
        
        /// <remarks/>
        public string DetailTextUrl {
            get {
                return this.detailTextUrlField;
            }
            set {
                this.detailTextUrlField = value;
            }
        }
        
        /// <remarks/>
        public string DownloadFileUrl {
            get {
                return this.downloadFileUrlField;
            }
            set {
                this.downloadFileUrlField = value;
            }
        }
        
        /// <remarks/>
        public FileType FileType {
            get {
                return this.fileTypeField;
            }
            set {
                this.fileTypeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetUpdateInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetUpdateInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public UpdateInfo Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((UpdateInfo)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetUpdateInfo1CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetUpdateInfo1CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public UpdateInfo_v2 Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((UpdateInfo_v2)(this.results[0]));
            }
        }
    }

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public partial class GetUpdateInfo2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		
		private object[] results;
		
		internal GetUpdateInfo2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
				base(exception, cancelled, userState)
		{
			this.results = results;
		}
		
		/// <remarks/>
		public UpdateInfo_v3 Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((UpdateInfo_v3)(this.results[0]));
			}
		}
	}
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public partial class GetUpdateInfo3CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		
		private object[] results;
		
		internal GetUpdateInfo3CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
				base(exception, cancelled, userState)
		{
			this.results = results;
		}
		
		/// <remarks/>
		public UpdateInfo_v3 Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((UpdateInfo_v3)(this.results[0]));
			}
		}
	}
}
