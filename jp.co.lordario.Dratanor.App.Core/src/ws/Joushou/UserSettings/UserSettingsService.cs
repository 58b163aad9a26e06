#pragma warning disable 1591

namespace jp.co.lordario.Dratanor.App.Core.ws.Joushou.UserSettings {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="UserSettingsServiceSoap", Namespace="http://www.lordario.co.jp/Joushou/UserSettingsService.asmx")]
    public class UserSettingsService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <remarks/>
        public UserSettingsService() {
            // Default endpoint; reassign Url on the instance to reach another server.
            this.Url = "http://www.stockweb.example/WebService/Joushou/UserSettingsService.asmx";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/Joushou/UserSettingsService.asmx/GetUserSettings", RequestNamespace="http://www.lordario.co.jp/Joushou/UserSettingsService.asmx", ResponseNamespace="http://www.lordario.co.jp/Joushou/UserSettingsService.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("dataConfig")]
        public string GetUserSettings(string user, out string defaultValues) {
            // Only user is sent in the request; defaultValues comes back in the response, not from
            // the caller.
            object[] results = this.Invoke("GetUserSettings", new object[] {
                        user});
            // Response parts arrive in order: the return value, mapped by the attribute above to
            // the dataConfig element, at index 0, then the out parameter at index 1. Swapping the
            // indexes would silently exchange the two strings.
            defaultValues = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetUserSettings(string user, System.AsyncCallback callback, object asyncState) {
            // The asynchronous form has no out parameter, so defaultValues can be read only
            // through EndGetUserSettings.
            return this.BeginInvoke("GetUserSettings", new object[] {
                        user}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetUserSettings(System.IAsyncResult asyncResult, out string defaultValues) {
            object[] results = this.EndInvoke(asyncResult);
            // Same index layout as the blocking call: 1 is defaultValues and 0 is the
            // configuration string.
            defaultValues = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/Joushou/UserSettingsService.asmx/SaveUserSettings", RequestNamespace="http://www.lordario.co.jp/Joushou/UserSettingsService.asmx", ResponseNamespace="http://www.lordario.co.jp/Joushou/UserSettingsService.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SaveUserSettings(string user, string dataConfig, string defaultValues) {
            // No return value is read, but a SOAP fault still throws here. The array order user,
            // dataConfig, defaultValues must match the declared parameters, because all three are
            // strings and a swap would still compile.
            this.Invoke("SaveUserSettings", new object[] {
                        user,
                        dataConfig,
                        defaultValues});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSaveUserSettings(string user, string dataConfig, string defaultValues, System.AsyncCallback callback, object asyncState) {
            // Same three strings in the same order as the blocking call.
            return this.BeginInvoke("SaveUserSettings", new object[] {
                        user,
                        dataConfig,
                        defaultValues}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndSaveUserSettings(System.IAsyncResult asyncResult) {
            // Completes the save, waiting if it is still running, and rethrows any error it
            // raised; nothing is returned.
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/Joushou/UserSettingsService.asmx/GetFavoriteBrandXmlD" +
            "ocument", RequestNamespace="http://www.lordario.co.jp/Joushou/UserSettingsService.asmx", ResponseNamespace="http://www.lordario.co.jp/Joushou/UserSettingsService.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetFavoriteBrandXmlDocument(string user) {
            // The favorites document is returned as a plain string; the client does not parse or
            // check its XML.
            object[] results = this.Invoke("GetFavoriteBrandXmlDocument", new object[] {
                        user});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetFavoriteBrandXmlDocument(string user, System.AsyncCallback callback, object asyncState) {
            // The result must be passed to EndGetFavoriteBrandXmlDocument.
            return this.BeginInvoke("GetFavoriteBrandXmlDocument", new object[] {
                        user}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetFavoriteBrandXmlDocument(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/Joushou/UserSettingsService.asmx/SaveFavoriteBrands", RequestNamespace="http://www.lordario.co.jp/Joushou/UserSettingsService.asmx", ResponseNamespace="http://www.lordario.co.jp/Joushou/UserSettingsService.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SaveFavoriteBrands(string user, string contents) {
            // contents is sent as one string, in the slot after user, with no checking on the
            // client side.
            this.Invoke("SaveFavoriteBrands", new object[] {
                        user,
                        contents});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSaveFavoriteBrands(string user, string contents, System.AsyncCallback callback, object asyncState) {
            // Argument order user, contents matches the blocking call.
            return this.BeginInvoke("SaveFavoriteBrands", new object[] {
                        user,
                        contents}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndSaveFavoriteBrands(System.IAsyncResult asyncResult) {
            // Waits for the favorites save to finish and rethrows any failure from it.
            this.EndInvoke(asyncResult);
        }
    }
}
