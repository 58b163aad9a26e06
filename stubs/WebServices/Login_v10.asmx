<%@ WebService Language="C#" Class="Login_v10" %>
// Stand-in for the maker's licence server (login server Login_v10): it checks a paid product's subscription
// and expiry, so this stand-in refuses every login (AlreadyExpired, with a message), whatever the input.
// Only the operation the project calls (MessageName Login2 in Web.WebService.DratanorService ws/Login/Login.Designer.cs) is served.
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

[WebService(Namespace = "http://www.lordario.co.jp")]
[WebServiceBinding(Name = "Login_v10Soap", Namespace = "http://www.lordario.co.jp")]
public class Login_v10 : WebService
{
    [WebMethod(MessageName = "Login_v20")]
    [SoapDocumentMethod("http://www.lordario.co.jp/Login_v20")]
    public LoginResultInfo Login_v20(string userName, string pswd, EnumProductType pt)
    {
        LoginResultInfo result = new LoginResultInfo();
        result.Result = LoginResultType.AlreadyExpired;
        result.Message = string.Format("{0} のご利用期間は終了しています（ライセンスサーバーの代役：ログインは常に拒否されます）。", pt);
        return result;
    }
}

[XmlType(Namespace = "http://www.lordario.co.jp")]
public enum EnumProductType
{
    HadoNet = 1, HadoMoji = 2, SeizaiNet = 4, SeizaiMoji = 8, JoushouNet = 16, JoushouMoji = 32, DratanorNet = 64,
    DratanorMoji = 128, ShihyoNet = 256, ShihyoMoji = 512, Takarakabu = 1024, KyutoInet = 2048, KyutoNet = 4096, KyutoMoji = 8192,
}

[XmlType(Namespace = "http://www.lordario.co.jp")]
public class LoginResultInfo
{
    public LoginResultType Result;
    public string Message;
}

[XmlType(Namespace = "http://www.lordario.co.jp")]
public enum LoginResultType { Success = 0, InvalidUserName, AlreadyExpired, InvalidProduct, TechnicalTrouble, Other }
