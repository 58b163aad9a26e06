using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.Dratanor.App.Core;
using jp.co.lordario.Dratanor.App.Core.Config;
using Xunit;

namespace App.Tests
{
	/// <summary>
	/// The 016 site, copied to a temporary folder (so users/ starts empty), served by the web host stand-in on a
	/// free loopback port; stopped by its process at the end.
	/// </summary>
	public class UserSettingSite : IDisposable
	{
		readonly Process _process;
		readonly string _dir = Path.Combine(Path.GetTempPath(), "AppTests" + Guid.NewGuid().ToString("N"));
		public readonly string Url;

		public UserSettingSite()
		{
			string root = AppDomain.CurrentDomain.BaseDirectory;
			while(!File.Exists(Path.Combine(root, "Lordario.slnx")))
				root = Path.GetDirectoryName(root.TrimEnd('/'));
			Copy(Path.Combine(root, "016_jpcolordarioWebWebServiceDratano/site"), _dir);
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			Url = "http://127.0.0.1:" + port + "/UserSettingService.asmx";
			_process = Process.Start(new ProcessStartInfo("mono", "WebHost.exe " + port + " " + _dir)
				{ WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false, RedirectStandardOutput = true });
			_process.StandardOutput.ReadLine();
		}

		static void Copy(string from, string to)
		{
			Directory.CreateDirectory(to);
			foreach(string f in Directory.GetFiles(from))
				File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
			foreach(string d in Directory.GetDirectories(from))
				Copy(d, Path.Combine(to, Path.GetFileName(d)));
		}

		public void Dispose()
		{
			_process.Kill();
			_process.WaitForExit();
			Directory.Delete(_dir, true);
		}
	}

	public class ConfigManagerTests : IClassFixture<UserSettingSite>
	{
		readonly UserSettingSite _site;

		public ConfigManagerTests(UserSettingSite site)
		{
			_site = site;
		}

		DratanorAppConfigManagerXml Manager(string user)
		{
			DratanorAppConfigManagerXml manager = new DratanorAppConfigManagerXml(new UserInfo(user, "pswd"));
			((DratanorConfigManagerXml)manager.ConfigManager).ServerManager.Url = _site.Url;
			return manager;
		}

		[Fact]
		public void LoadsTheUsersSettingsAndAnalyzersFromTheServiceAndSavesThemBack()
		{
			DratanorAppConfigManagerXml manager = Manager("taro");
			DratanorAnalyzerCollection analyzers = manager.ConfigManager.GetAnalyzers();
			Assert.NotEmpty(analyzers);
			Assert.NotNull(manager.ConfigManager.GetDataConfig());
			Assert.NotEqual(7, manager.AppConfig.ChartSpanListIndex);

			DratanorAnalyzerItem mine = (DratanorAnalyzerItem)analyzers[0].Clone();
			mine.Name = "私の条件";
			mine.ReadOnly = false;
			analyzers.Add(mine);
			manager.AppConfig.ChartSpanListIndex = 7;
			manager.SaveAppConfig();

			DratanorAppConfigManagerXml again = Manager("taro");
			Assert.Equal(7, again.AppConfig.ChartSpanListIndex);
			DratanorAnalyzerItem loaded = again.ConfigManager.GetAnalyzer("私の条件");
			Assert.False(loaded.ReadOnly);
			Assert.Equal(analyzers.Count, again.ConfigManager.GetAnalyzers().Count);
			// another user still gets the defaults
			Assert.NotEqual(7, Manager("hanako").AppConfig.ChartSpanListIndex);
		}
	}
}
