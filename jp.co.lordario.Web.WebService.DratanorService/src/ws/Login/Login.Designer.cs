namespace jp.co.lordario.Web.WebService.DratanorService.ws.Login {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="Login_v10Soap", Namespace="http://www.lordario.co.jp")]
    public partial class Login_v10 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        public Login_v10() {
            this.Url = "http://login.example/WebService/DownloadService/Login_v10.asmx";
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/Login", RequestNamespace="http://www.lordario.co.jp", ResponseNamespace="http://www.lordario.co.jp", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool Login(string userID, string password, out string errMsg) {
            object[] results = this.Invoke("Login", new object[] {
                        userID,
                        password});
            errMsg = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginLogin(string userID, string password, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Login", new object[] {
                        userID,
                        password}, callback, asyncState);
        }
        
        public bool EndLogin(System.IAsyncResult asyncResult, out string errMsg) {
            object[] results = this.EndInvoke(asyncResult);
            errMsg = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/LoginByProduct", RequestElementName="LoginByProduct", RequestNamespace="http://www.lordario.co.jp", ResponseElementName="LoginByProductResponse", ResponseNamespace="http://www.lordario.co.jp", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.WebMethodAttribute(MessageName="Login1")]
        [return: System.Xml.Serialization.XmlElementAttribute("LoginByProductResult")]
        public bool Login(string user, string pswd, EnumProductType pt, out string msg) {
            object[] results = this.Invoke("Login1", new object[] {
                        user,
                        pswd,
                        pt});
            msg = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginLogin1(string user, string pswd, EnumProductType pt, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Login1", new object[] {
                        user,
                        pswd,
                        pt}, callback, asyncState);
        }
        
        public bool EndLogin1(System.IAsyncResult asyncResult, out string msg) {
            object[] results = this.EndInvoke(asyncResult);
            msg = ((string)(results[1]));
            return ((bool)(results[0]));
        }

        [System.Web.Services.WebMethodAttribute(MessageName="Login2")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/Login_v20", RequestElementName="Login_v20", RequestNamespace="http://www.lordario.co.jp", ResponseElementName="Login_v20Response", ResponseNamespace="http://www.lordario.co.jp", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("Login_v20Result")]
        public LoginResultInfo Login(string userName, string pswd, EnumProductType pt) {
            object[] results = this.Invoke("Login2", new object[] {
                        userName,
                        pswd,
                        pt});
            return ((LoginResultInfo)(results[0]));
        }

        public System.IAsyncResult BeginLogin2(string userName, string pswd, EnumProductType pt, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Login2", new object[] {
                        userName,
                        pswd,
                        pt}, callback, asyncState);
        }

        public LoginResultInfo EndLogin2(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LoginResultInfo)(results[0]));
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lordario.co.jp")]
    [System.FlagsAttribute()]
    public enum EnumProductType {
        
        HadoNet = 1,
        
        HadoMoji = 2,
        
        SeizaiNet = 4,
        
        SeizaiMoji = 8,
        
        JoushouNet = 16,
        
        JoushouMoji = 32,
        
        DratanorNet = 64,
        
        DratanorMoji = 128,
        
        ShihyoNet = 256,
        
        ShihyoMoji = 512,
        
        Takarakabu = 1024,

        KyutoInet = 2048,
        KyutoNet = 4096,
        KyutoMoji = 8192,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lordario.co.jp")]
    public partial class LoginResultInfo {
        public LoginResultType Result;
        
        public string Message;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lordario.co.jp")]
    public enum LoginResultType {
        
        Success = 0,
        
        InvalidUserName = 1,
        
        AlreadyExpired = 2,
        
        InvalidProduct = 3,
        
        TechnicalTrouble = 4,
        
        Other = 5,
    }
}
