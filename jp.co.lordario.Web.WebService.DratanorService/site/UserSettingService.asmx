<%@ WebService Language="C#" Class="jp.co.lordario.Web.WebService.DratanorService.YochiWebService" %>
