// Client proxy of the outside company-information service (no WSDL in the tree): only the methods and types
// the client calls. Service namespace chosen here; the URL comes from the appSetting companyInfoServiceUrl.
namespace jp.co.lordario.Dratanor.App.Core.ws.CompanyInfoService {
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="CompanyInfoServiceSoap", Namespace="http://www.lordario.co.jp/WebService/CompanyInfoService/")]
    public class CompanyInfoService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public CompanyInfoService() {
            // When the key is absent, Url is left as the base class set it.
            string url = System.Configuration.ConfigurationManager.AppSettings["companyInfoServiceUrl"];
            if ((url != null)) {
                this.Url = url;
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/WebService/CompanyInfoService/GetAvalableServiceInfoList", RequestNamespace="http://www.lordario.co.jp/WebService/CompanyInfoService/", ResponseNamespace="http://www.lordario.co.jp/WebService/CompanyInfoService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CompanyInfoServiceConfig[] GetAvalableServiceInfoList() {
            // Invoke sends the SOAP request under this operation name and returns the reply parts
            // as an array whose first item is the return value.
            object[] results = this.Invoke("GetAvalableServiceInfoList", new object[0]);
            // The cast fails if the reply's first part is not an array of
            // CompanyInfoServiceConfig.
            return ((CompanyInfoServiceConfig[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/WebService/CompanyInfoService/GetUrl", RequestNamespace="http://www.lordario.co.jp/WebService/CompanyInfoService/", ResponseNamespace="http://www.lordario.co.jp/WebService/CompanyInfoService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetUrl(string code, FinanceWebSiteType webSite, CompanyInfoType infoType) {
            // Arguments are packed in declaration order, which must match the operation's
            // parameters; XmlSerializer sends both enums as member names, so renaming a member
            // changes what the service receives.
            object[] results = this.Invoke("GetUrl", new object[] {
                        code,
                        webSite,
                        infoType});
            // A nil reply gives null here rather than an exception, since casting null to string
            // succeeds.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/WebService/CompanyInfoService/GetRecommendedUrlDocument", RequestNamespace="http://www.lordario.co.jp/WebService/CompanyInfoService/", ResponseNamespace="http://www.lordario.co.jp/WebService/CompanyInfoService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetRecommendedUrlDocument() {
            // Takes no arguments and returns the service's string reply unchanged.
            object[] results = this.Invoke("GetRecommendedUrlDocument", new object[0]);
            return ((string)(results[0]));
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lordario.co.jp/WebService/CompanyInfoService/")]
    public class CompanyInfoServiceConfig {
        
        /// <summary>
        /// Backing fields for the public properties below; XmlSerializer reads and writes the
        /// properties, not these private fields.
        /// </summary>
        private string serviceNameField;
        
        private FinanceWebSiteType webSiteField;
        
        /// <summary>
        /// Not initialised here, so it stays null until a value is assigned or deserialised.
        /// </summary>
        private CompanyInfoType[] infoTypesField;
        
        /// <remarks/>
        public string ServiceName {
            get { return this.serviceNameField; }
            set { this.serviceNameField = value; }
        }
        
        /// <remarks/>
        public FinanceWebSiteType WebSite {
            // XmlSerializer needs both public accessors to read and write the value.
            get { return this.webSiteField; }
            set { this.webSiteField = value; }
        }
        
        /// <remarks/>
        public CompanyInfoType[] InfoTypes {
            get { return this.infoTypesField; }
            set { this.infoTypesField = value; }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lordario.co.jp/WebService/CompanyInfoService/")]
    public enum FinanceWebSiteType {
        
        /// <remarks/>
        SiteA,
        
        /// <remarks/>
        SiteB,
        
        /// <remarks/>
        SiteC,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lordario.co.jp/WebService/CompanyInfoService/")]
    public enum CompanyInfoType {
        
        /// <remarks/>
        Basic,
        
        /// <remarks/>
        Company,
        
        /// <remarks/>
        Estimate,
        
        /// <remarks/>
        Finance,
        
        /// <remarks/>
        Performance,
        
        /// <remarks/>
        Rating,
        
        /// <remarks/>
        News,
        
        /// <remarks/>
        Other,
    }
}
