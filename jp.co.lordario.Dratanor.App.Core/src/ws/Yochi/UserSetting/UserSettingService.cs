/*
 * Disables compiler warning CS1591 (missing XML comment on a public member) for the rest of the
 * file, then declares a SOAP client whose operations are each a thin wrapper over
 * SoapHttpClientProtocol.Invoke. The name given to Invoke and the SoapDocumentMethod action must
 * name the same operation, arguments go in declared order, and the reply array holds the return
 * value first and then any out parameters. The endpoint comes from the generated application
 * settings, and the result types are serialised in the namespaces named on their XmlType
 * attributes.
 */
#pragma warning disable 1591

// Client proxy of the project's own web service Web.WebService.DratanorService YochiWebService (UserSettingService.asmx), written to match
// its WSDL; only the methods the client calls.
namespace jp.co.lordario.Dratanor.App.Core.ws.Yochi.UserSetting {
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="YochiWebServiceSoap", Namespace="http://www.lordario.co.jp/Yochi/WebService/")]
    public class UserSettingService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public UserSettingService() {
            // Set unconditionally from the generated Settings property, so changing the endpoint
            // means changing that setting, not an appSettings key.
            this.Url = global::jp.co.lordario.Dratanor.App.Core.Properties.Settings.Default.jp_co_lordario_Dratanor_App_Core_ws_Yochi_UserSetting_UserSettingService;
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/Yochi/WebService/GetConditionText", RequestNamespace="http://www.lordario.co.jp/Yochi/WebService/", ResponseNamespace="http://www.lordario.co.jp/Yochi/WebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetConditionText() {
            // Operations with no parameters pass an empty array; the single string reply is cast
            // straight to string.
            object[] results = this.Invoke("GetConditionText", new object[0]);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/Yochi/WebService/GetExtractedDataXslt", RequestNamespace="http://www.lordario.co.jp/Yochi/WebService/", ResponseNamespace="http://www.lordario.co.jp/Yochi/WebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetExtractedDataXslt() {
            // Returns the XSLT text exactly as the service sends it; nothing here parses or checks
            // it.
            object[] results = this.Invoke("GetExtractedDataXslt", new object[0]);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/Yochi/WebService/GetValidatedDataXslt", RequestNamespace="http://www.lordario.co.jp/Yochi/WebService/", ResponseNamespace="http://www.lordario.co.jp/Yochi/WebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetValidatedDataXslt() {
            object[] results = this.Invoke("GetValidatedDataXslt", new object[0]);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/Yochi/WebService/Login", RequestNamespace="http://www.lordario.co.jp/Yochi/WebService/", ResponseNamespace="http://www.lordario.co.jp/Yochi/WebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public LoginResultInfo Login(string userName, string pswd, string version) {
            // The three values become the request's userName, pswd and version elements in this
            // order; the outcome comes back as a LoginResultInfo whose Result holds a
            // LoginResultType.
            object[] results = this.Invoke("Login", new object[] {
                        userName,
                        pswd,
                        version});
            return ((LoginResultInfo)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/Yochi/WebService/GetRequisiteConfig", RequestNamespace="http://www.lordario.co.jp/Yochi/WebService/", ResponseNamespace="http://www.lordario.co.jp/Yochi/WebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetRequisiteConfig(string userName, out string[] analyzerList, out string appConfig) {
            // Only userName is sent; out parameters are not part of the request and come back
            // after the return value in the reply array.
            object[] results = this.Invoke("GetRequisiteConfig", new object[] {
                        userName});
            // Indexes 1 and 2 follow the declared order of the out parameters, so reordering them
            // in the signature would swap what each one receives.
            analyzerList = ((string[])(results[1]));
            appConfig = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/Yochi/WebService/UpdateUserConfig", RequestNamespace="http://www.lordario.co.jp/Yochi/WebService/", ResponseNamespace="http://www.lordario.co.jp/Yochi/WebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateUserConfig(string userName, string dataConfig, string appConfig, ConditionDictonary[] userConditions) {
            // Void operation: the reply array is ignored, and userConditions is serialised as an
            // array of ConditionDictonary name/data pairs.
            this.Invoke("UpdateUserConfig", new object[] {
                        userName,
                        dataConfig,
                        appConfig,
                        userConditions});
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lordario.co.jp")]
    public class LoginResultInfo {
        
        /// <remarks/>
        public LoginResultType Result;
        
        /// <remarks/>
        public string Message;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lordario.co.jp")]
    public enum LoginResultType {
        
        /// <remarks/>
        Success,
        
        /// <remarks/>
        InvalidUserName,
        
        /// <remarks/>
        AlreadyExpired,
        
        /// <remarks/>
        InvalidProduct,
        
        /// <remarks/>
        TechnicalTrouble,
        
        /// <remarks/>
        Other,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lordario.co.jp/Yochi/WebService/")]
    public class ConditionDictonary {
        
        /// <remarks/>
        public string Name;
        
        /// <remarks/>
        public string Data;
    }
}
