// Client proxy of the outside mail-magazine information service (no WSDL in the tree): only the method and
// type the client calls. Service namespace chosen here; the URL comes from the appSetting mailInfoServiceUrl.
namespace jp.co.lordario.Dratanor.App.Core.ws.MailService {
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="MailServiceSoap", Namespace="http://www.lordario.co.jp/WebService/MailService/")]
    public class MailService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public MailService() {
            string url = System.Configuration.ConfigurationManager.AppSettings["mailInfoServiceUrl"];
            if ((url != null)) {
                this.Url = url;
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/WebService/MailService/GetLatestMailInfo", RequestNamespace="http://www.lordario.co.jp/WebService/MailService/", ResponseNamespace="http://www.lordario.co.jp/WebService/MailService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MailInfo GetLatestMailInfo() {
            object[] results = this.Invoke("GetLatestMailInfo", new object[0]);
            return ((MailInfo)(results[0]));
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lordario.co.jp/WebService/MailService/")]
    public class MailInfo {
        
        /// <remarks/>
        public int No;
        
        /// <remarks/>
        public string Title;
    }
}
