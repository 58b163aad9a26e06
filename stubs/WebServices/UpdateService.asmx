<%@ WebService Language="C#" Class="UpdateService" %>
// Stand-in for the maker's outside update server: GetUpdateInfo (GetUpdateInfo_v4, the operation the update
// checker calls) compares the client's version with the one in App_Data/UpdateInfo.xml. A client at that
// version or newer gets nothing (null); an older one gets the update, with the detail text and download URLs
// (relative in the file) made absolute on this host, and Enforcement when it is older than RequiredVersion.
using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;

[WebService(Namespace = "http://www.lordario.co.jp/")]
[WebServiceBinding(Name = "UpdateServiceSoap", Namespace = "http://www.lordario.co.jp/")]
public class UpdateService : WebService
{
    [WebMethod(MessageName = "GetUpdateInfo_v4")]
    [SoapDocumentMethod("http://www.lordario.co.jp/GetUpdateInfo_v4")]
    public UpdateInfo_v3 GetUpdateInfo(string currentVersion, PlatformID pid)
    {
        XmlDocument doc = new XmlDocument();
        doc.Load(Server.MapPath("~/App_Data/UpdateInfo.xml"));
        XmlElement e = doc.DocumentElement;
        Version current = new Version(currentVersion);
        if (current >= new Version(e.GetAttribute("NewVersion")))
            return null;
        Uri self = new Uri("http://" + Context.Request.Headers["Host"] + Context.Request.FilePath);
        UpdateInfo_v3 info = new UpdateInfo_v3();
        info.NewVersion = e.GetAttribute("NewVersion");
        info.RequiredVersion = e.GetAttribute("RequiredVersion");
        info.DetailTextUrl = new Uri(self, e.GetAttribute("DetailTextUrl")).AbsoluteUri;
        info.DownloadFileUrl = new Uri(self, e.GetAttribute("DownloadFileUrl")).AbsoluteUri;
        info.FileType = (FileType)Enum.Parse(typeof(FileType), e.GetAttribute("FileType"));
        info.Enforcement = current < new Version(info.RequiredVersion);
        return info;
    }
}

[XmlType(Namespace = "http://www.lordario.co.jp/")]
public class UpdateInfo_v3
{
    public string NewVersion;
    public string RequiredVersion;
    public string DetailHtmlUrl;
    public string DetailTextUrl;
    public string DownloadFileUrl;
    public FileType FileType;
    public bool Enforcement;
}

[XmlType(Namespace = "http://www.lordario.co.jp/")]
public enum FileType { MSI, EXE, CAB, LHA, BIN, WEB }

[XmlType(Namespace = "http://www.lordario.co.jp/")]
public enum PlatformID { Win32S, Win32Windows, Win32NT, WinCE, Unix }
