// Client proxy of the outside stock-quote service (no WSDL in the tree): only the method and type the client
// calls. Service namespace chosen here; the URL comes from the appSetting stockQuoteServiceUrl.
namespace jp.co.lordario.Dratanor.App.Core.ws.StockQuoteService {
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="StockQuoteServiceSoap", Namespace="http://www.lordario.co.jp/WebService/StockQuoteService/")]
    public class StockQuoteService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public StockQuoteService() {
            string url = System.Configuration.ConfigurationManager.AppSettings["stockQuoteServiceUrl"];
            if ((url != null)) {
                this.Url = url;
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/WebService/StockQuoteService/GetQuote", RequestNamespace="http://www.lordario.co.jp/WebService/StockQuoteService/", ResponseNamespace="http://www.lordario.co.jp/WebService/StockQuoteService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public StockQuote GetQuote(string code) {
            object[] results = this.Invoke("GetQuote", new object[] {
                        code});
            return ((StockQuote)(results[0]));
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lordario.co.jp/WebService/StockQuoteService/")]
    public class StockQuote {
        
        /// <remarks/>
        public string Code;
        
        /// <remarks/>
        public string BrandName;
        
        /// <remarks/>
        public string MarketName;
        
        /// <remarks/>
        public System.DateTime MarketDate;
        
        /// <remarks/>
        public double OpenPrice;
        
        /// <remarks/>
        public double HighPrice;
        
        /// <remarks/>
        public double LowPrice;
        
        /// <remarks/>
        public double ClosePrice;
        
        /// <remarks/>
        public double Change;
        
        /// <remarks/>
        public double Volume;
    }
}
