<%@ WebService Language="C#" Class="MailService" %>
// Stand-in for the outside mail-magazine information server: GetLatestMailInfo answers the issue with the highest
// number in App_Data/MailMagazine.xml, or nothing when the file lists none.
using System.Web.Services;
using System.Xml;
using System.Xml.Serialization;

[WebService(Namespace = "http://www.lordario.co.jp/WebService/MailService/")]
[WebServiceBinding(Name = "MailServiceSoap", Namespace = "http://www.lordario.co.jp/WebService/MailService/")]
public class MailService : WebService
{
    [WebMethod]
    public MailInfo GetLatestMailInfo()
    {
        XmlDocument doc = new XmlDocument();
        doc.Load(Server.MapPath("~/App_Data/MailMagazine.xml"));
        MailInfo latest = null;
        foreach (XmlElement issue in doc.DocumentElement.SelectNodes("Issue"))
        {
            int no = XmlConvert.ToInt32(issue.GetAttribute("No"));
            if (latest != null && latest.No >= no)
                continue;
            latest = new MailInfo();
            latest.No = no;
            latest.Title = issue.GetAttribute("Title");
        }
        return latest;
    }
}

[XmlType(Namespace = "http://www.lordario.co.jp/WebService/MailService/")]
public class MailInfo
{
    public int No;
    public string Title;
}
