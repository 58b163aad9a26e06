/*
 * A SOAP client for ten download operations, each with a blocking method and a Begin/End pair over
 * SoapHttpClientProtocol, plus the XML-serialized types they exchange. Most operations take a user
 * ID, a password and the last known date for each data period, and answer with a URL list.
 * StockDataURLInfoList holds URLList with day, week and month file counts, and
 * JoushouStockDataURLInfoList adds SearchFileCount. The XmlInclude on the base list lets the
 * serializer accept the derived type. Other operations return date arrays, modification records or
 * a bare StockDataURLInfo array.
 */
#pragma warning disable 1591

namespace jp.co.lordario.Dratanor.App.Core.ws.StockDataDownloadService {
    using System.Xml.Serialization;
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using jp.co.lordario.Stock;
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="StockDataDownloadSoap", Namespace="http://www.lordario.co.jp")]
    public class StockDataDownload : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <remarks/>
        public StockDataDownload() {
            // The default endpoint is on the local machine, so every call goes there unless Url is
            // reassigned after construction.
            this.Url = "http://localhost/WebService/DownloadService/StockDataDownload.asmx";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/GetDownloadList", RequestNamespace="http://www.lordario.co.jp", ResponseNamespace="http://www.lordario.co.jp", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public StockDataURLInfoList GetDownloadList(string userID, string password, System.DateTime lastDayDate, System.DateTime lastWeekDate, System.DateTime lastMonthDate) {
            // The array is positional: Invoke serializes each element as the parameter in the same
            // place of this method's signature. Three of the five values are DateTime, so a
            // reordering would compile and send dates under the wrong names.
            object[] results = this.Invoke("GetDownloadList", new object[] {
                        userID,
                        password,
                        lastDayDate,
                        lastWeekDate,
                        lastMonthDate});
            // Index 0 is the deserialized return value. Because of the XmlInclude on
            // StockDataURLInfoList, a response typed as the derived list still deserializes and
            // passes this cast.
            return ((StockDataURLInfoList)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetDownloadList(string userID, string password, System.DateTime lastDayDate, System.DateTime lastWeekDate, System.DateTime lastMonthDate, System.AsyncCallback callback, object asyncState) {
            // Starts the same request without waiting. The IAsyncResult it returns must be handed
            // to EndGetDownloadList, and callback, when not null, runs on completion.
            return this.BeginInvoke("GetDownloadList", new object[] {
                        userID,
                        password,
                        lastDayDate,
                        lastWeekDate,
                        lastMonthDate}, callback, asyncState);
        }
        
        /// <remarks/>
        public StockDataURLInfoList EndGetDownloadList(System.IAsyncResult asyncResult) {
            // EndInvoke blocks until the response arrives and rethrows any error from the request,
            // so failures surface here, not in the Begin call.
            object[] results = this.EndInvoke(asyncResult);
            // Same cast as the blocking call; the list arrives only after the call completes.
            return ((StockDataURLInfoList)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/GetStockDataFileUrlList", RequestNamespace="http://www.lordario.co.jp", ResponseNamespace="http://www.lordario.co.jp", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public StockDataURLInfoList GetStockDataFileUrlList(string userID, string pswd, System.DateTime[] dateList, EnumStockDataType dataType) {
            // dateList goes as an array of dates and dataType as an enum value, which
            // XmlSerializer writes by member name, so the enum member names must agree with what
            // the server expects.
            object[] results = this.Invoke("GetStockDataFileUrlList", new object[] {
                        userID,
                        pswd,
                        dateList,
                        dataType});
            // Each returned StockDataURLInfo pairs a URL with a Date and a DataType, so callers
            // can match each file to a requested date and type.
            return ((StockDataURLInfoList)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetStockDataFileUrlList(string userID, string pswd, System.DateTime[] dateList, EnumStockDataType dataType, System.AsyncCallback callback, object asyncState) {
            // Argument order matches the blocking call: user ID, password, date array, data type.
            return this.BeginInvoke("GetStockDataFileUrlList", new object[] {
                        userID,
                        pswd,
                        dateList,
                        dataType}, callback, asyncState);
        }
        
        /// <remarks/>
        public StockDataURLInfoList EndGetStockDataFileUrlList(System.IAsyncResult asyncResult) {
            // Waits for the call started by BeginGetStockDataFileUrlList and rethrows any failure
            // from it.
            object[] results = this.EndInvoke(asyncResult);
            return ((StockDataURLInfoList)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/GetJoushouDownloadList", RequestNamespace="http://www.lordario.co.jp", ResponseNamespace="http://www.lordario.co.jp", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public JoushouStockDataURLInfoList GetJoushouDownloadList(string userID, string password, System.DateTime lastDayDate, System.DateTime lastWeekDate, System.DateTime lastMonthDate, System.DateTime lastSearchDate) {
            // Adds lastSearchDate as a sixth argument after the three period dates. All four are
            // DateTime, so their declared order must be kept by hand; the compiler would not catch
            // a swap.
            object[] results = this.Invoke("GetJoushouDownloadList", new object[] {
                        userID,
                        password,
                        lastDayDate,
                        lastWeekDate,
                        lastMonthDate,
                        lastSearchDate});
            // The result is cast to the derived list, which carries SearchFileCount on top of
            // URLList and the day, week and month counts.
            return ((JoushouStockDataURLInfoList)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetJoushouDownloadList(string userID, string password, System.DateTime lastDayDate, System.DateTime lastWeekDate, System.DateTime lastMonthDate, System.DateTime lastSearchDate, System.AsyncCallback callback, object asyncState) {
            // Same six arguments in the same order as the blocking call.
            return this.BeginInvoke("GetJoushouDownloadList", new object[] {
                        userID,
                        password,
                        lastDayDate,
                        lastWeekDate,
                        lastMonthDate,
                        lastSearchDate}, callback, asyncState);
        }
        
        /// <remarks/>
        public JoushouStockDataURLInfoList EndGetJoushouDownloadList(System.IAsyncResult asyncResult) {
            // Completes the call and rethrows any error it raised.
            object[] results = this.EndInvoke(asyncResult);
            return ((JoushouStockDataURLInfoList)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/GetDratanorDownloadList", RequestNamespace="http://www.lordario.co.jp", ResponseNamespace="http://www.lordario.co.jp", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public JoushouStockDataURLInfoList GetDratanorDownloadList(string userID, string password, System.DateTime lastDayDate, System.DateTime lastWeekDate, System.DateTime lastMonthDate, System.DateTime lastSearchDate) {
            // Same signature and result type as GetJoushouDownloadList but a separate SOAP action,
            // so the operation name sent decides which server method answers.
            object[] results = this.Invoke("GetDratanorDownloadList", new object[] {
                        userID,
                        password,
                        lastDayDate,
                        lastWeekDate,
                        lastMonthDate,
                        lastSearchDate});
            // Index 0 is cast to the derived list, as in GetJoushouDownloadList.
            return ((JoushouStockDataURLInfoList)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetDratanorDownloadList(string userID, string password, System.DateTime lastDayDate, System.DateTime lastWeekDate, System.DateTime lastMonthDate, System.DateTime lastSearchDate, System.AsyncCallback callback, object asyncState) {
            // Arguments must stay in the blocking call's order, and the handle must go to
            // EndGetDratanorDownloadList.
            return this.BeginInvoke("GetDratanorDownloadList", new object[] {
                        userID,
                        password,
                        lastDayDate,
                        lastWeekDate,
                        lastMonthDate,
                        lastSearchDate}, callback, asyncState);
        }
        
        /// <remarks/>
        public JoushouStockDataURLInfoList EndGetDratanorDownloadList(System.IAsyncResult asyncResult) {
            // Waits for completion and rethrows any error from the request.
            object[] results = this.EndInvoke(asyncResult);
            return ((JoushouStockDataURLInfoList)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/GetDratanorDownloadList_v20", RequestNamespace="http://www.lordario.co.jp", ResponseNamespace="http://www.lordario.co.jp", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public JoushouStockDataURLInfoList GetDratanorDownloadList_v20(string userID, string password, System.DateTime lastDayDate, System.DateTime lastWeekDate, System.DateTime lastMonthDate, System.DateTime lastSearchDate) {
            // Separate operation from GetDratanorDownloadList with identical arguments; the one
            // called decides what the server returns.
            object[] results = this.Invoke("GetDratanorDownloadList_v20", new object[] {
                        userID,
                        password,
                        lastDayDate,
                        lastWeekDate,
                        lastMonthDate,
                        lastSearchDate});
            // Index 0 is cast to the derived list, like the other calls that return
            // JoushouStockDataURLInfoList.
            return ((JoushouStockDataURLInfoList)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetDratanorDownloadList_v20(string userID, string password, System.DateTime lastDayDate, System.DateTime lastWeekDate, System.DateTime lastMonthDate, System.DateTime lastSearchDate, System.AsyncCallback callback, object asyncState) {
            // Argument order is the same as in GetDratanorDownloadList_v20.
            return this.BeginInvoke("GetDratanorDownloadList_v20", new object[] {
                        userID,
                        password,
                        lastDayDate,
                        lastWeekDate,
                        lastMonthDate,
                        lastSearchDate}, callback, asyncState);
        }
        
        /// <remarks/>
        public JoushouStockDataURLInfoList EndGetDratanorDownloadList_v20(System.IAsyncResult asyncResult) {
            // Blocks until the response arrives and rethrows any failure.
            object[] results = this.EndInvoke(asyncResult);
            return ((JoushouStockDataURLInfoList)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/GetDratanorDownloadList_v21", RequestNamespace="http://www.lordario.co.jp", ResponseNamespace="http://www.lordario.co.jp", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public JoushouStockDataURLInfoList GetDratanorDownloadList_v21(string userID, string password, double version, System.DateTime lastDayDate, System.DateTime lastWeekDate, System.DateTime lastMonthDate, System.DateTime lastSearchDate) {
            // Like GetDratanorDownloadList_v20 but sends version as the third argument, so argument
            // order differs from the other list calls.
            object[] results = this.Invoke("GetDratanorDownloadList_v21", new object[] {
                        userID,
                        password,
                        version,
                        lastDayDate,
                        lastWeekDate,
                        lastMonthDate,
                        lastSearchDate});
            // Result handling matches the other derived-list calls; only the request differs, by
            // the added double value.
            return ((JoushouStockDataURLInfoList)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetDratanorDownloadList_v21(string userID, string password, double version, System.DateTime lastDayDate, System.DateTime lastWeekDate, System.DateTime lastMonthDate, System.DateTime lastSearchDate, System.AsyncCallback callback, object asyncState) {
            // version stays third here as well, matching the blocking call's array.
            return this.BeginInvoke("GetDratanorDownloadList_v21", new object[] {
                        userID,
                        password,
                        version,
                        lastDayDate,
                        lastWeekDate,
                        lastMonthDate,
                        lastSearchDate}, callback, asyncState);
        }
        
        /// <remarks/>
        public JoushouStockDataURLInfoList EndGetDratanorDownloadList_v21(System.IAsyncResult asyncResult) {
            // Completes the call begun by BeginGetDratanorDownloadList_v21 and rethrows any error.
            object[] results = this.EndInvoke(asyncResult);
            return ((JoushouStockDataURLInfoList)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/GetSystecDownloadList", RequestNamespace="http://www.lordario.co.jp", ResponseNamespace="http://www.lordario.co.jp", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public StockDataURLInfoList GetSystecDownloadList(System.DateTime lastDayDate) {
            // Takes only a last day date, with no user ID or password, and answers with the base
            // list type.
            object[] results = this.Invoke("GetSystecDownloadList", new object[] {
                        lastDayDate});
            // Only the base fields are declared for this result: URLList and the day, week and
            // month counts.
            return ((StockDataURLInfoList)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetSystecDownloadList(System.DateTime lastDayDate, System.AsyncCallback callback, object asyncState) {
            // The single date argument is the whole request.
            return this.BeginInvoke("GetSystecDownloadList", new object[] {
                        lastDayDate}, callback, asyncState);
        }
        
        /// <remarks/>
        public StockDataURLInfoList EndGetSystecDownloadList(System.IAsyncResult asyncResult) {
            // Waits for the result and rethrows any error.
            object[] results = this.EndInvoke(asyncResult);
            return ((StockDataURLInfoList)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/GetDateList", RequestNamespace="http://www.lordario.co.jp", ResponseNamespace="http://www.lordario.co.jp", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.DateTime[] GetDateList(EnumStockDataType dataType, System.DateTime minDate) {
            // dataType comes first, then minDate, as declared; the enum is serialized by member
            // name.
            object[] results = this.Invoke("GetDateList", new object[] {
                        dataType,
                        minDate});
            // The response is a plain DateTime array rather than a URL list, and the cast needs
            // that exact array type.
            return ((System.DateTime[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetDateList(EnumStockDataType dataType, System.DateTime minDate, System.AsyncCallback callback, object asyncState) {
            // Same two arguments in the same order as the blocking call.
            return this.BeginInvoke("GetDateList", new object[] {
                        dataType,
                        minDate}, callback, asyncState);
        }
        
        /// <remarks/>
        public System.DateTime[] EndGetDateList(System.IAsyncResult asyncResult) {
            // Blocks until the date array arrives and rethrows any failure.
            object[] results = this.EndInvoke(asyncResult);
            return ((System.DateTime[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/GetDataModifyInfo", RequestNamespace="http://www.lordario.co.jp", ResponseNamespace="http://www.lordario.co.jp", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataModifyInfo GetDataModifyInfo(System.DateTime lastModifiedDate) {
            // Takes a single last-modified date; the reply bundles modification records with a
            // list of filter URLs.
            object[] results = this.Invoke("GetDataModifyInfo", new object[] {
                        lastModifiedDate});
            // DataModifyInfo holds StockModifyData rows, each with a market date, code and market
            // code, data and modify type strings, open, high, low and close prices, volume and
            // Split, plus FilterURLs as plain strings.
            return ((DataModifyInfo)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetDataModifyInfo(System.DateTime lastModifiedDate, System.AsyncCallback callback, object asyncState) {
            // The handle must go to EndGetDataModifyInfo.
            return this.BeginInvoke("GetDataModifyInfo", new object[] {
                        lastModifiedDate}, callback, asyncState);
        }
        
        /// <remarks/>
        public DataModifyInfo EndGetDataModifyInfo(System.IAsyncResult asyncResult) {
            // Waits for completion and rethrows any failure.
            object[] results = this.EndInvoke(asyncResult);
            return ((DataModifyInfo)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.lordario.co.jp/GetDratanorSearchReusltFiles", RequestNamespace="http://www.lordario.co.jp", ResponseNamespace="http://www.lordario.co.jp", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public StockDataURLInfo[] GetDratanorSearchReusltFiles(System.DateTime lastDate, double version) {
            // The operation name string must stay identical to the method name and to the SOAP
            // action above, letter for letter, because Invoke looks the method up by this exact
            // string. The date comes first, then the version value.
            object[] results = this.Invoke("GetDratanorSearchReusltFiles", new object[] {
                        lastDate,
                        version});
            // Returns a bare StockDataURLInfo array, so no day, week, month or search counts come
            // with it.
            return ((StockDataURLInfo[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetDratanorSearchReusltFiles(System.DateTime lastDate, double version, System.AsyncCallback callback, object asyncState) {
            // Same two arguments in the same order as the blocking call.
            return this.BeginInvoke("GetDratanorSearchReusltFiles", new object[] {
                        lastDate,
                        version}, callback, asyncState);
        }
        
        /// <remarks/>
        public StockDataURLInfo[] EndGetDratanorSearchReusltFiles(System.IAsyncResult asyncResult) {
            // Blocks until the array arrives and rethrows any error from the request.
            object[] results = this.EndInvoke(asyncResult);
            return ((StockDataURLInfo[])(results[0]));
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(JoushouStockDataURLInfoList))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lordario.co.jp")]
    public class StockDataURLInfoList {
        
        /// <remarks/>
        public StockDataURLInfo[] URLList;
        
        /// <remarks/>
        public int DayFileCount;
        
        /// <remarks/>
        public int WeekFileCount;
        
        /// <remarks/>
        public int MonthFileCount;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lordario.co.jp")]
    public class StockDataURLInfo {
        
        /// <remarks/>
        public string URL;
        
        /// <remarks/>
        public System.DateTime Date;
        
        /// <remarks/>
        public EnumStockDataType DataType;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lordario.co.jp")]
    public class StockModifyData {
        
        /// <remarks/>
        public System.DateTime MarketDate;
        
        /// <remarks/>
        public string Code;
        
        /// <remarks/>
        public string MarketCode;
        
        /// <remarks/>
        public string DataType;
        
        /// <remarks/>
        public string ModifyType;
        
        /// <remarks/>
        public double OpenPrice;
        
        /// <remarks/>
        public double HighPrice;
        
        /// <remarks/>
        public double LowPrice;
        
        /// <remarks/>
        public double ClosePrice;
        
        /// <remarks/>
        public double Volume;
        
        /// <remarks/>
        public double Split;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lordario.co.jp")]
    public class DataModifyInfo {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public StockModifyData[] StockDataItems;
        
        /// <remarks/>
        public string[] FilterURLs;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lordario.co.jp")]
    public class JoushouStockDataURLInfoList : StockDataURLInfoList {
        
        /// <remarks/>
        public int SearchFileCount;
    }
}
