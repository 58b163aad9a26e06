/*
 * ASMX web service for the client. It serves UTF-8 text and XSLT files located through
 * configuration. It authenticates by forwarding credentials to a separate login service and then
 * checks the client's version. It reads or replaces a user's configuration through a new
 * RemoteConfigManager on each call.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.Services;
using System.IO;
using System.Text;

using jp.co.lordario.Web.WebService.DratanorService.ws.Login;

namespace jp.co.lordario.Web.WebService.DratanorService
{
    [WebService(Namespace="http://www.lordario.co.jp/Yochi/WebService/")]
	public class YochiWebService : System.Web.Services.WebService
	{
		#region Component Designer generated code
		
		//Required by the Web Services Designer 
		private IContainer components = null;
		// CODEGEN: This procedure is required by the Web Services Designer
		private void InitializeComponent()
		{
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		public YochiWebService()
		{
			//CODEGEN: This call is required by the ASP.NET Web Services Designer
			InitializeComponent();
		}

		/// <summary>
		/// The response is output-cached for 3600 seconds, so an edited condition text file can
		/// take up to an hour to appear.
		/// </summary>
		[WebMethod(CacheDuration=3600, Description="分析条件表示用テキストデータを取得します。")]
		public string GetConditionText()
		{
			string url = Util.ConditionTextFileName;
			if(!File.Exists(url))
				throw new ApplicationException("サーバーに分析条件表示ファイルが見つかりませんでした。");

			using(StreamReader sr = new StreamReader(url, Encoding.UTF8))
			{
				return sr.ReadToEnd();
			}
		}

		[WebMethod]
		public string GetExtractedDataXslt()
		{
			using(StreamReader sr = new StreamReader(Util.ExtractedDataXsltName, Encoding.UTF8))
				return sr.ReadToEnd();
		}

		[WebMethod]
		public string GetValidatedDataXslt()
		{
			using(StreamReader sr = new StreamReader(Util.ValidatedDataXsltUrl, Encoding.UTF8))
				return sr.ReadToEnd();
		}
        
        [WebMethod]
        public LoginResultInfo Login(string userName, string pswd, string version)
        {
            // The proxy is pointed at the configured login address and always asks for the
            // KyutoInet product.
            using(Login_v10 ws = new Login_v10())
            {
                ws.Url = Util.LoginWebServiceUrl;
                LoginResultInfo result = ws.Login(userName, pswd, jp.co.lordario.Web.WebService.DratanorService.ws.Login.EnumProductType.KyutoInet);

                if(result.Result != LoginResultType.Success)
                    return result;

                // The version gate applies only after a successful login and only when a minimum
                // version is configured. Example: with minimum 2.1.0 and client 2.0.5, the client
                // is older; before the expiry date only a warning message is set and Result stays
                // Success, and from that date on Result becomes Other. A version string that
                // System.Version cannot parse throws.
                Version minValidVersion = Util.MinValidProductVersion;
                if(minValidVersion != null)
                {
					Version ver = new Version(version);
					if(minValidVersion.CompareTo(ver) > 0)
					{
						if(DateTime.Today < jp.co.lordario.Web.WebService.DratanorService.Util.OldVersionExpiredDate)
						{
							result.Message = String.Format("\r\nご利用のバージョン {0} は{1:yyyy/MM/dd}以後は使用できなくなります。アップデートの通知がありますので、なるべく早めにアップデートをしてください。", version, jp.co.lordario.Web.WebService.DratanorService.Util.OldVersionExpiredDate);
						}
						else
						{
							result.Message = String.Format("\r\nご利用のバージョン {0} は使用できないバージョンです。急騰予知のサイトから最新バージョンをダウンロード&インストールしてください。", version);
							result.Result = LoginResultType.Other;
						}
					}

                }

                return result;
            }
        }

        /// <summary>
        /// Returns the data config text, while analyzerList carries the shared and then the user
        /// condition documents read by GetUserConfig2.
        /// </summary>
        [WebMethod]
        public string GetRequisiteConfig(string userName, out string[] analyzerList, out string appConfig)
        {
            string dataConfig;
            new RemoteConfigManager().GetUserConfig2(userName, out dataConfig, out analyzerList, out appConfig);
            return dataConfig;
        }

        /// <summary>
        /// Replaces the user's whole condition set; UpdateUserConfig2 holds the backup and rollback
        /// rules.
        /// </summary>
        [WebMethod]
        public void UpdateUserConfig(string userName, string dataConfig, string appConfig, ConditionDictonary[] userConditions)
        {
            new RemoteConfigManager().UpdateUserConfig2(userName, dataConfig, appConfig, userConditions);
        }
	}
}
