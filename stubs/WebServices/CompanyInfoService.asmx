<%@ WebService Language="C#" Class="CompanyInfoService" %>
// Stand-in for the outside company-information server. App_Data/CompanyInfoSites.xml lists the finance sites,
// each with a URL template per info type ({0} = brand code; relative to this service on the web host, whose
// FinanceSite.ashx stands in for the sites' pages); App_Data/RecommendedLinks.xml holds the recommended links,
// answered with their URLs made absolute the same way.
using System;
using System.Collections.Generic;
using System.Web.Services;
using System.Xml;
using System.Xml.Serialization;

[WebService(Namespace = CompanyInfoService.Ns)]
[WebServiceBinding(Name = "CompanyInfoServiceSoap", Namespace = CompanyInfoService.Ns)]
public class CompanyInfoService : WebService
{
    public const string Ns = "http://www.lordario.co.jp/WebService/CompanyInfoService/";

    [WebMethod]
    public CompanyInfoServiceConfig[] GetAvalableServiceInfoList()
    {
        List<CompanyInfoServiceConfig> list = new List<CompanyInfoServiceConfig>();
        foreach (XmlElement site in Load("CompanyInfoSites.xml").SelectNodes("Site"))
        {
            CompanyInfoServiceConfig config = new CompanyInfoServiceConfig();
            config.ServiceName = site.GetAttribute("ServiceName");
            config.WebSite = (FinanceWebSiteType)Enum.Parse(typeof(FinanceWebSiteType), site.GetAttribute("WebSite"));
            List<CompanyInfoType> types = new List<CompanyInfoType>();
            foreach (XmlElement info in site.SelectNodes("Info"))
                types.Add((CompanyInfoType)Enum.Parse(typeof(CompanyInfoType), info.GetAttribute("Type")));
            config.InfoTypes = types.ToArray();
            list.Add(config);
        }
        return list.ToArray();
    }

    /// <summary>The page of one brand on one site for one info type; nothing when the site has no such page.</summary>
    [WebMethod]
    public string GetUrl(string code, FinanceWebSiteType webSite, CompanyInfoType infoType)
    {
        XmlElement info = (XmlElement)Load("CompanyInfoSites.xml").SelectSingleNode(
            string.Format("Site[@WebSite='{0}']/Info[@Type='{1}']", webSite, infoType));
        return info == null ? null : Absolute(string.Format(info.GetAttribute("Url"), Uri.EscapeDataString(code)));
    }

    [WebMethod]
    public string GetRecommendedUrlDocument()
    {
        XmlElement root = Load("RecommendedLinks.xml");
        foreach (XmlElement link in root.SelectNodes("//Link[@Url]"))
            link.SetAttribute("Url", Absolute(link.GetAttribute("Url")));
        return root.OuterXml;
    }

    XmlElement Load(string file)
    {
        XmlDocument doc = new XmlDocument();
        doc.Load(Server.MapPath("~/App_Data/" + file));
        return doc.DocumentElement;
    }

    string Absolute(string url)
    {
        return new Uri(new Uri("http://" + Context.Request.Headers["Host"] + Context.Request.FilePath), url).AbsoluteUri;
    }
}

[XmlType(Namespace = CompanyInfoService.Ns)]
public class CompanyInfoServiceConfig
{
    public string ServiceName;
    public FinanceWebSiteType WebSite;
    public CompanyInfoType[] InfoTypes;
}

[XmlType(Namespace = CompanyInfoService.Ns)]
public enum FinanceWebSiteType { SiteA, SiteB, SiteC }

[XmlType(Namespace = CompanyInfoService.Ns)]
public enum CompanyInfoType { Basic, Company, Estimate, Finance, Performance, Rating, News, Other }
