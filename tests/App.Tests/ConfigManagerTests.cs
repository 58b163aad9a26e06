/*
 * Checks that DratanorAppConfigManagerXml loads a user's settings and analyzers through the web
 * service and saves them back for that user only. A new manager reads the user saved last, so
 * Manager saves the user before it creates one. The test ends by saving the fixture's user back,
 * because the saved user is shared by the collection's tests.
 */
using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.Dratanor.App.Core;
using jp.co.lordario.Dratanor.App.Core.Config;
using Xunit;

namespace App.Tests
{
	[Collection("App")]
	public class ConfigManagerTests
	{
		/// <summary>The manager of the user saved at login, as Starter saves it after DoLogin.</summary>
		static DratanorAppConfigManagerXml Manager(string user)
		{
			new LoginManager().SaveUserInfo(new UserInfo(user, "pswd"));
			return new DratanorAppConfigManagerXml();
		}

		[Fact]
		public void LoadsTheUsersSettingsAndAnalyzersFromTheServiceAndSavesThemBack()
		{
			DratanorAppConfigManagerXml manager = Manager("jiro");
			DratanorAnalyzerCollection analyzers = manager.ConfigManager.GetAnalyzers();
			Assert.NotEmpty(analyzers);
			Assert.NotNull(manager.ConfigManager.GetDataConfig());
			// 7 must differ from the loaded value, so that the later check shows the save.
			Assert.NotEqual(7, manager.AppConfig.ChartSpanListIndex);

			DratanorAnalyzerItem mine = (DratanorAnalyzerItem)analyzers[0].Clone();
			mine.Name = "私の条件";
			mine.ReadOnly = false;
			analyzers.Add(mine);
			manager.AppConfig.ChartSpanListIndex = 7;
			manager.SaveAppConfig();

			DratanorAppConfigManagerXml again = Manager("jiro");
			Assert.Equal(7, again.AppConfig.ChartSpanListIndex);
			DratanorAnalyzerItem loaded = again.ConfigManager.GetAnalyzer("私の条件");
			Assert.False(loaded.ReadOnly);
			Assert.Equal(analyzers.Count, again.ConfigManager.GetAnalyzers().Count);
			// another user still gets the defaults
			Assert.NotEqual(7, Manager("hanako").AppConfig.ChartSpanListIndex);
			// Puts back the user that the other tests expect to be saved.
			new LoginManager().SaveUserInfo(new UserInfo(AppFixture.User, "pswd"));
		}
	}
}
