/*
 * Fetches text resources from the user-setting web service at Config.Util.XmlWebServiceUrl. The
 * condition text is held in a static WeakReference shared by all loaders and reused until
 * collected. The extracted-data XSLT is fetched again on every call.
 */
using System;
using jp.co.lordario.Dratanor.App.Core.ws.Yochi.UserSetting;

namespace jp.co.lordario.Dratanor.App.Core.Helper
{
	public partial class TextResourceLoader
	{
		#region ConditionTextLoader

		class ConditionTextLoader
		{
			/// <summary>
			/// WebServiceからデータベースにある条件テキストを取ってきます。
			/// 条件テキストはWebServiceにキャッシュされるので、WebServiceが動いている内は
			/// inetのDBに行くことはないと思われる。
			/// </summary>
			public string GetContentText()
			{
				// Null means either nothing has been fetched yet or the cached string was
				// collected; both cases call the service. A null reply from the service is retried
				// on the next call.
				string text = _target.Target as string;
				if (text == null)
				{
					using (UserSettingService ws = new UserSettingService())
					{
						ws.Url = Config.Util.XmlWebServiceUrl;
						text = ws.GetConditionText();
						_target.Target = text;
					}
				}

				// The local variable keeps the returned string alive for the caller.
				return text;
			}

			static System.WeakReference _target;

			public ConditionTextLoader()
			{
				// Only the first instance creates the WeakReference, and later instances share it
				// and its cached text.
				if (_target == null)
				{
					_target = new System.WeakReference(null);
				}
			}
		}

		#endregion

		class ExtractedDataXsltLoader
		{
			public string GetXsltText()
			{
				using (UserSettingService ws = new UserSettingService())
				{
					ws.Url = Config.Util.XmlWebServiceUrl;
					return ws.GetExtractedDataXslt();
				}
			}
		}

		partial class ValidatedDataXsltLoader
		{
		}

		public TextResourceLoader()
		{ }

		public string GetConditionViewText()
		{
			return new ConditionTextLoader().GetContentText();
		}

		public string GetExtractedDataXsltText()
		{
			return new ExtractedDataXsltLoader().GetXsltText();
		}

		public string GetValidatedDataXsltText()
		{
			return new ValidatedDataXsltLoader().GetXsltText();
		}
	}
}
