/*
 * Builds the mail magazine page URL from the mailMagazineUrl setting. When LoginManager returns a
 * user, the user's name and password are appended as the query parameters u and p.
 */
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
            // Each value is UTF-8 encoded, then Base64 encoded, then percent-escaped, so "ab"
            // becomes "YWI=" and then "YWI%3D"; the escaping keeps "+", "/" and "=" from breaking
            // the query string.
            string username = Uri.EscapeDataString(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(user.UserName)));
            string password = Uri.EscapeDataString(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(user.Password)));

            return string.Format("{0}?u={1}&p={2}", url, username, password);
        }
    }
}
