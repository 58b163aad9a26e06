#pragma warning disable 1591

namespace jp.co.lordario.Dratanor.App.Core.ws.InfoSeekUrlService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="InfoSeekServiceSoap", Namespace="http://www.lordario.co.jp/WebService/InfoSeekService")]
    public class InfoSeekService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <remarks/>
        public InfoSeekService() {
            // Each new instance starts at this default endpoint, so a caller that needs another
            // host reassigns Url after construction.
            this.Url = "http://www.stockweb.example/WebService/StockService/InfoSeekService.asmx";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/WebService/InfoSeekService/GetQuoteSearchUrl", RequestNamespace="http://www.lordario.co.jp/WebService/InfoSeekService", ResponseNamespace="http://www.lordario.co.jp/WebService/InfoSeekService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetQuoteSearchUrl(string code) {
            // Invoke finds this method by the given name and reads its SOAP attribute for the
            // action and namespaces, so the string must match the method name exactly. A SOAP
            // fault from the server is thrown as an exception here.
            object[] results = this.Invoke("GetQuoteSearchUrl", new object[] {
                        code});
            // Index 0 of the response array holds the operation's return value.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetQuoteSearchUrl(string code, System.AsyncCallback callback, object asyncState) {
            // Starts the call and returns at once. The returned IAsyncResult must later be passed
            // to EndGetQuoteSearchUrl, and callback, when not null, runs once the response has
            // arrived.
            return this.BeginInvoke("GetQuoteSearchUrl", new object[] {
                        code}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetQuoteSearchUrl(System.IAsyncResult asyncResult) {
            // EndInvoke waits if the call has not finished and rethrows any error it raised, so
            // failures of the asynchronous call show up here rather than in the Begin method.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/WebService/InfoSeekService/GetCompanyInfoSearchUrl" +
            "", RequestNamespace="http://www.lordario.co.jp/WebService/InfoSeekService", ResponseNamespace="http://www.lordario.co.jp/WebService/InfoSeekService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetCompanyInfoSearchUrl(string code) {
            // Same pattern as GetQuoteSearchUrl, with one code argument sent and one string
            // returned; only the operation name and SOAP action differ.
            object[] results = this.Invoke("GetCompanyInfoSearchUrl", new object[] {
                        code});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetCompanyInfoSearchUrl(string code, System.AsyncCallback callback, object asyncState) {
            // The result must go to EndGetCompanyInfoSearchUrl, not to the End method of another
            // operation.
            return this.BeginInvoke("GetCompanyInfoSearchUrl", new object[] {
                        code}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetCompanyInfoSearchUrl(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/WebService/InfoSeekService/GetEpsSearchUrl", RequestNamespace="http://www.lordario.co.jp/WebService/InfoSeekService", ResponseNamespace="http://www.lordario.co.jp/WebService/InfoSeekService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetEpsSearchUrl(string code) {
            // Same one-argument, one-string shape as the other lookups, under its own SOAP action.
            object[] results = this.Invoke("GetEpsSearchUrl", new object[] {
                        code});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetEpsSearchUrl(string code, System.AsyncCallback callback, object asyncState) {
            // Pair this only with EndGetEpsSearchUrl.
            return this.BeginInvoke("GetEpsSearchUrl", new object[] {
                        code}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetEpsSearchUrl(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/WebService/InfoSeekService/GetFinanceSearchUrl", RequestNamespace="http://www.lordario.co.jp/WebService/InfoSeekService", ResponseNamespace="http://www.lordario.co.jp/WebService/InfoSeekService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetFinanceSearchUrl(string code) {
            // Same shape again; the operation name string is what selects the server method.
            object[] results = this.Invoke("GetFinanceSearchUrl", new object[] {
                        code});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetFinanceSearchUrl(string code, System.AsyncCallback callback, object asyncState) {
            // Pair this only with EndGetFinanceSearchUrl.
            return this.BeginInvoke("GetFinanceSearchUrl", new object[] {
                        code}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetFinanceSearchUrl(System.IAsyncResult asyncResult) {
            // Blocks until the finance lookup completes and rethrows any error it raised.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}
