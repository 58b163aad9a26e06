/*
 * Fetches the validated-data XSLT text from the user setting web service at the configured URL,
 * and disposes the service proxy once the call returns.
 */
using System;
using jp.co.lordario.Dratanor.App.Core.ws.Yochi.UserSetting;

namespace jp.co.lordario.Dratanor.App.Core.Helper
{
	public partial class TextResourceLoader
	{
		partial class ValidatedDataXsltLoader
		{
			public string GetXsltText()
			{
				using (UserSettingService ws = new UserSettingService())
				{
					ws.Url = Config.Util.XmlWebServiceUrl;
					return ws.GetValidatedDataXslt();
				}
			}
		}
	}
}
