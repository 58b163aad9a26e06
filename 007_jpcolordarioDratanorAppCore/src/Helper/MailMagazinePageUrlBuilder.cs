using System;
using System.Configuration;
using System.Text;

namespace jp.co.lordario.Dratanor.App.Core.Helper
{
    /// <summary>
    /// メールマガジンページの URL を構築する。
    /// </summary>
    public class MailMagazinePageUrlBuilder
    {
        public MailMagazinePageUrlBuilder()
        {
        }


        public string Build()
        {

            string url = System.Configuration.ConfigurationManager.AppSettings["mailMagazineUrl"];

            LoginManager mng = new LoginManager();
            UserInfo user = mng.GetUserInfo();
            if (user == null)
            {
                return url;
            }
            string username = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(user.UserName));
            string password = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(user.Password));

            return string.Format("{0}?u={1}&p={2}", url, username, password);
        }
    }
}
