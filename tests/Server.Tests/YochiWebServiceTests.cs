/*
 * Exercises the user-setting web service end to end: each test builds a fresh proxy aimed at the
 * web host's site URL, calls one operation over SOAP, and checks the reply or the files the host
 * keeps under its directory. The tests that write settings each use their own user name, so their
 * files land in separate folders under site/users. Server-side refusals reach the client as
 * SoapException.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Services.Protocols;
using System.Xml;
using jp.co.lordario.Dratanor.App.Core.Config;
using jp.co.lordario.Dratanor.App.Core.ws.Yochi.UserSetting;
using jp.co.lordario.Dratanor.Config;
using Xunit;

namespace Server.Tests
{
	/// <summary>Web.WebService.DratanorService YochiWebService through the client's proxy, served by the web host stand-in.</summary>
	[Collection("web")]
	public class YochiWebServiceTests
	{
		/// <summary>
		/// Supplied by xUnit through the constructor; it gives the site URL the proxies call and
		/// the directory whose site folder the service reads and writes.
		/// </summary>
		readonly WebHost _host;

		public YochiWebServiceTests(WebHost host)
		{
			_host = host;
		}

		/// <summary>
		/// SiteUrl must end with a slash, since the page name is appended to it directly.
		/// </summary>
		UserSettingService Proxy()
		{
			return new UserSettingService { Url = _host.SiteUrl + "UserSettingService.asmx" };
		}

		[Fact]
		public void LoginIsRefusedByTheLicenceStandIn()
		{
			using(UserSettingService ws = Proxy())
			{
				// The refusal comes back as an ordinary result, not a SOAP fault: Result carries
				// the type and Message the text.
				LoginResultInfo result = ws.Login("user", "password", "1.0.0.0");
				Assert.Equal(LoginResultType.AlreadyExpired, result.Result);
				Assert.Contains("KyutoInet", result.Message);
			}
		}

		[Theory]
		[InlineData("GetConditionText", "default/ConditionText.xml")]
		[InlineData("GetExtractedDataXslt", "xslt/ExtractedData.xslt")]
		[InlineData("GetValidatedDataXslt", "xslt/ValidatedData.xslt")]
		public void TextResourcesAreTheSiteFiles(string method, string file)
		{
			using(UserSettingService ws = Proxy())
			{
				// Looks up the parameterless proxy method by name and invokes it, so each
				// InlineData row must name a method returning string; a misspelt name makes
				// GetMethod return null and the test fail with NullReferenceException.
				string text = (string)typeof(UserSettingService).GetMethod(method).Invoke(ws, null);
				// Exact match against the site file read as UTF-8, so the service must return the
				// file text unchanged, whitespace included.
				Assert.Equal(File.ReadAllText(Path.Combine(_host.Dir, "site", file), Encoding.UTF8), text);
			}
		}

		[Fact]
		public void RequisiteConfigOfANewUserIsTheDefaultAndReadable()
		{
			using(UserSettingService ws = Proxy())
			{
				string[] analyzers;
				string appConfig;
				// A user with no saved settings gets the defaults: the data config as the return
				// value, and the analysis conditions and the app config as out strings.
				string dataConfig = ws.GetRequisiteConfig("newuser", out analyzers, out appConfig);
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(dataConfig);
				// Each string must parse as XML and then be accepted by the same reader or builder
				// the client uses.
				Assert.NotNull(new DratanorDataConfigXmlReader().Read(doc));
				Assert.NotEmpty(analyzers);
				foreach(string a in analyzers)
				{
					// The one XmlDocument is reused; LoadXml replaces its previous content each
					// time.
					doc.LoadXml(a);
					Assert.NotNull(new DratanorAnalysisConditionBuilderXML().Build(doc));
				}
				doc.LoadXml(appConfig);
				Assert.Equal("1001A", new DratanorAppConfig(doc).StartUpBrandID);
			}
		}

		[Fact]
		public void UpdatedUserConfigIsReturnedByTheNextGet()
		{
			using(UserSettingService ws = Proxy())
			{
				string[] analyzers;
				string appConfig;
				// Reads the defaults first, so the saved values can be derived from them and told
				// apart on the next read.
				string dataConfig = ws.GetRequisiteConfig("saver", out analyzers, out appConfig);
				ConditionDictonary cond = new ConditionDictonary { Name = "利用者条件", Data = analyzers[0] };
				// Saves three recognisable changes at once: an XML comment appended to the data
				// config, another start-up brand in the app config, and one extra condition copied
				// from the first default analyzer.
				ws.UpdateUserConfig("saver", dataConfig + "<!-- saved -->", appConfig.Replace("1001A", "1002A"), new[] { cond });

				string[] analyzers2;
				string appConfig2;
				Assert.Equal(dataConfig + "<!-- saved -->", ws.GetRequisiteConfig("saver", out analyzers2, out appConfig2));
				Assert.Contains("1002A", appConfig2);
				// One analyzer more than before: the saved condition is returned alongside the
				// defaults rather than replacing them.
				Assert.Equal(analyzers.Length + 1, analyzers2.Length);
				// The condition is stored as its name plus .condition in the user's own folder.
				Assert.True(File.Exists(Path.Combine(_host.Dir, "site/users/saver/利用者条件.condition")));
			}
		}

		[Fact]
		public void ASaveWithAConditionNameOutsideTheUserDirectoryKeepsTheSavedConditions()
		{
			using(UserSettingService ws = Proxy())
			{
				string[] analyzers;
				string appConfig;
				ws.GetRequisiteConfig("keeper", out analyzers, out appConfig);
				// A first save with null configs and one condition, which leaves 条件A.condition in
				// the user's folder.
				ws.UpdateUserConfig("keeper", null, null, new[] { new ConditionDictonary { Name = "条件A", Data = analyzers[0] } });
				// The name climbs two folders up, out of users/keeper and into the site's default
				// folder.
				ConditionDictonary bad = new ConditionDictonary { Name = "../../default/条件B", Data = analyzers[0] };
				Assert.Throws<SoapException>(() => ws.UpdateUserConfig("keeper", null, null, new[] { bad }));
				// The folder still holds exactly the earlier file, so the refused save neither
				// wrote the new condition nor removed the kept one.
				Assert.Equal(new[] { "条件A.condition" }, Directory.GetFiles(Path.Combine(_host.Dir, "site/users/keeper")).Select(Path.GetFileName));
				Assert.False(File.Exists(Path.Combine(_host.Dir, "site/default/条件B.condition")));
			}
		}

		[Fact]
		public void AUserNameOutsideTheUserDirectoryIsRejected()
		{
			using(UserSettingService ws = Proxy())
			{
				string[] analyzers;
				string appConfig;
				// A user name that leads out of the users folder is refused with a fault whose
				// message gives the reason.
				SoapException ex = Assert.Throws<SoapException>(() => ws.GetRequisiteConfig("../default", out analyzers, out appConfig));
				Assert.Contains("invalid user name", ex.Message);
			}
		}
	}
}
