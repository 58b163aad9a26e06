<%@ WebHandler Language="C#" Class="FinanceSite" %>
// Stand-in for the outside finance web sites that CompanyInfoService points at: a plain page naming the site,
// the page and the brand code of its query (site, page, code), nothing more.
using System.Web;

public class FinanceSite : IHttpHandler
{
    public bool IsReusable { get { return true; } }

    public void ProcessRequest(HttpContext context)
    {
        string title = HttpUtility.HtmlEncode(string.Format("サイト{0} {1} {2}",
            context.Request["site"], context.Request["page"], context.Request["code"]));
        context.Response.ContentType = "text/html";
        context.Response.Charset = "utf-8";
        context.Response.Write("<html><head><title>" + title + "</title></head><body><h1>" + title
            + "</h1><p>（外部サイトの代役のページです。）</p></body></html>");
    }
}
