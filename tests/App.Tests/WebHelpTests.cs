/*
 * Drives the logged-in main window through its web-link and help menus, the manual upgrade check
 * and the tray balloons, and checks which addresses the internal browser window or the browser tab
 * is sent to. Menu and Item find menu entries by type or by text, Field and Call reach private
 * members through reflection, and Pages swaps a WebBrowser's host for a proxy that records each
 * page it is sent to. Each test gets a main window from the shared AppFixture, and any setting or
 * data file a test changes is restored in finally so the other tests in the App collection see the
 * defaults. CheckUpgrade edits the update service's data file, waits for the silent checks to
 * settle, and then answers each modal form through Answering.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using jp.co.lordario.Dratanor.App.Core.Forms;
using jp.co.lordario.Dratanor.App.Core.Helper;
using jp.co.lordario.Dratanor.App.Core.Menus;
using jp.co.lordario.Dratanor.App.Core.ws.CompanyInfoService;
using jp.co.lordario.Dratanor.App.Core.ws.MailService;
using jp.co.lordario.Dratanor.App.UpgradeUtil;
using Xunit;

namespace App.Tests
{
	/// <summary>Webサイト and ヘルプ menus, the upgrade check and the tray balloons, from the main window behind the login.</summary>
	[Collection("App")]
	public class WebHelpTests
	{
		/// <summary>
		/// Public and private instance members alike; static members are not found with these
		/// flags.
		/// </summary>
		const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
		readonly AppFixture _app;

		public WebHelpTests(AppFixture app)
		{
			_app = app;
		}

		/// <summary>
		/// Looks the field up on the runtime type of o. Private fields declared on a base class are
		/// not found this way, and a missing name makes GetValue fail on null.
		/// </summary>
		static object Field(object o, string name)
		{
			return o.GetType().GetField(name, Any).GetValue(o);
		}

		/// <summary>
		/// Finds one method by name on the runtime type and invokes it with args exactly as given,
		/// so Call(util, handler, null, e) passes a null sender and the event args; a name with
		/// several overloads would make GetMethod throw.
		/// </summary>
		static object Call(object o, string name, params object[] args)
		{
			return o.GetType().GetMethod(name, Any).Invoke(o, args);
		}

		/// <summary>
		/// Single() requires exactly one top-level item of type T in the main menu strip.
		/// OnMouseEnter is protected on ToolStripItem, so it is raised by reflection.
		/// </summary>
		static T Menu<T>(MainChartDialogControler mcdc) where T : ToolStripMenuItem
		{
			T menu = mcdc.MainForm.MainMenuStrip.Items.OfType<T>().Single();
			// The Webサイト menu fills its submenus when the mouse enters it.
			typeof(ToolStripItem).GetMethod("OnMouseEnter", Any).Invoke(menu, new object[] { EventArgs.Empty });
			return menu;
		}

		/// <summary>
		/// Matches the exact display text, including any &amp; accelerator mark, and fails unless
		/// exactly one drop-down item has it.
		/// </summary>
		static ToolStripItem Item(ToolStripMenuItem menu, string text)
		{
			return menu.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == text);
		}

		/// <summary>
		/// Pumps the message loop between polls so that work posted to the UI thread can run; 600
		/// rounds of 50 ms give about 30 seconds before the test fails.
		/// </summary>
		static void Until(Func<bool> done)
		{
			for(int i = 0; !done(); i++)
			{
				Assert.True(i < 600, "timed out");
				Application.DoEvents();
				Thread.Sleep(50);
			}
		}

		/// <summary>
		/// The pages a WebBrowser is sent to. Mono renders with no engine here (its null browser keeps no URL), so the
		/// browser's engine is wrapped to record each INavigation.Go(url) before passing it on.
		/// </summary>
		class Pages : RealProxy
		{
			/// <summary>
			/// The real object each intercepted call is forwarded to.
			/// </summary>
			readonly object _target;
			/// <summary>
			/// Shared by the host proxy and by every navigation proxy it hands out, so all Go calls
			/// land in one list.
			/// </summary>
			readonly List<string> _urls;

			Pages(Type type, object target, List<string> urls) : base(type)
			{
				_target = target;
				_urls = urls;
			}

			/// <summary>
			/// Replaces the private webHost field with a transparent proxy of that field's declared
			/// type, so calls made through the field reach Invoke. The list starts empty and
			/// records only navigations made after this call.
			/// </summary>
			public static List<string> Of(WebBrowser browser)
			{
				List<string> urls = new List<string>();
				FieldInfo host = typeof(WebBrowserBase).GetField("webHost", Any);
				host.SetValue(browser, new Pages(host.FieldType, host.GetValue(browser), urls).GetTransparentProxy());
				return urls;
			}

			/// <summary>
			/// Records a one-argument Go whose argument is a string, then forwards every call to
			/// the real target. The result of get_Navigation is wrapped as well, so Go called on
			/// the returned navigation object is recorded too. The reply carries no out arguments.
			/// </summary>
			public override IMessage Invoke(IMessage msg)
			{
				IMethodCallMessage call = (IMethodCallMessage)msg;
				if(call.MethodName == "Go" && call.ArgCount == 1 && call.Args[0] is string)
					_urls.Add((string)call.Args[0]);
				object ret = call.MethodBase.Invoke(_target, call.Args);
				if(call.MethodName == "get_Navigation")
					ret = new Pages(((MethodInfo)call.MethodBase).ReturnType, ret, _urls).GetTransparentProxy();
				return new ReturnMessage(ret, null, 0, call.LogicalCallContext, call);
			}
		}

		/// <summary>The internal browser window (UseNewWindowAtWeb, the default setting), opened once and watched.</summary>
		static List<string> BrowserWindow(MainChartDialogControler mcdc)
		{
			// Opening a blank page first makes the model create its browser dialog, so its
			// _browser field exists before it is wrapped; the tests then expect later menu clicks
			// to navigate this same browser.
			mcdc.Model.ShowInternalWebBrowser("about:blank", "");
			return Pages.Of((WebBrowser)Field(Field(mcdc.Model, "_broswerDialog"), "_browser"));
		}

		/// <summary>
		/// Reads the test process's appSettings; an absent key gives null.
		/// </summary>
		static string Setting(string key)
		{
			return ConfigurationManager.AppSettings[key];
		}

		[Fact]
		public void BrandInfoMenuListsTheSitesAndOpensTheBrandsPage()
		{
			MainChartDialogControler mcdc = _app.OpenMainWindow(delegate { });
			try
			{
				BrandInfoMenu brandInfo = Menu<WebLinkMenu>(mcdc).DropDownItems.OfType<BrandInfoMenu>().Single();
				Assert.Equal(new[] { "株価情報サイトＡ", "企業情報サイトＢ", "投資情報サイトＣ" }, brandInfo.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
				ToolStripItem finance = Item((ToolStripMenuItem)brandInfo.DropDownItems[1], "財務情報");
				// The relative FinanceSite.ashx path is resolved against the configured service
				// URL with the selected brand's code as code. Under Uri resolution, a base ending
				// in a slash keeps its whole path, while a base without one loses its last
				// segment.
				string expected = new Uri(new Uri(Setting("companyInfoServiceUrl")), "FinanceSite.ashx?site=B&page=settlement&code=" + mcdc.Model.SelectedBrand.Code).ToString();
				// In a new window (the default setting)
				List<string> window = BrowserWindow(mcdc);
				finance.PerformClick();
				Assert.Equal(expected, window.Last());
				// In the browser tab: the first click makes the tab, the second is watched.
				mcdc.Model.AppConfig.UseNewWindowAtWeb = false;
				finance.PerformClick();
				// Read only after the first tab-mode click, which is what creates the tab.
				Control tab = (Control)Field(mcdc.TabControler, "_brandInfo");
				List<string> pages = Pages.Of((WebBrowser)Field(tab, "Browser"));
				Item((ToolStripMenuItem)brandInfo.DropDownItems[1], "株価･基本情報").PerformClick();
				finance.PerformClick();
				// The tab control's selected page must be the tab's parent, so the click also
				// brings the tab to the front.
				Assert.Same(mcdc.MainForm.Tab.SelectedTab, tab.Parent);
				// Only the two clicks made after wrapping are recorded; the 株価･基本情報 item gives the
				// same URL with page=stock in place of settlement.
				Assert.Equal(new[] { expected.Replace("settlement", "stock"), expected }, pages);
			}
			finally
			{
				// Restored because the fixture is shared and the other tests rely on the
				// new-window default.
				mcdc.Model.AppConfig.UseNewWindowAtWeb = true;
				mcdc.MainForm.Close();
			}
		}

		[Fact]
		public void RecommendedLinksComeFromTheServiceAndOpenInTheBrowser()
		{
			MainChartDialogControler mcdc = _app.OpenMainWindow(delegate { });
			try
			{
				RecommendedLinkMenuItem links = Menu<WebLinkMenu>(mcdc).DropDownItems.OfType<RecommendedLinkMenuItem>().Single();
				Assert.Equal(new[] { "市場情報", "企業情報", "投資情報サイトＣ" }, links.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
				// This group has a separator at index 1, so its first link after the separator is
				// at index 2.
				ToolStripMenuItem market = (ToolStripMenuItem)links.DropDownItems[0];
				Assert.IsType<ToolStripSeparator>(market.DropDownItems[1]);
				List<string> window = BrowserWindow(mcdc);
				market.DropDownItems[2].PerformClick();
				Assert.Equal(new Uri(new Uri(Setting("companyInfoServiceUrl")), "FinanceSite.ashx?site=C&page=ranking").ToString(), window.Last());
				// The dialog's Text must equal the clicked link's label; the property is read by
				// reflection because the dialog is reached only through a private field.
				Assert.Equal("値上がり率ランキング", Field(mcdc.Model, "_broswerDialog").GetType().GetProperty("Text").GetValue(Field(mcdc.Model, "_broswerDialog"), null));
			}
			finally
			{
				mcdc.MainForm.Close();
			}
		}

		[Fact]
		public void HelpPagesOpenInTheInternalBrowser()
		{
			MainChartDialogControler mcdc = _app.OpenMainWindow(delegate { });
			try
			{
				HelpMenu help = Menu<HelpMenu>(mcdc);
				List<string> window = BrowserWindow(mcdc);
				Item(help, "ヘルプ(&H)").PerformClick();
				// Help addresses are compared exactly as configured, unlike the site links, which
				// are resolved against the service URL.
				Assert.Equal(Setting("helpFileUrl"), window.Last());
				Item((ToolStripMenuItem)Item(help, "Webサイト(&W)"), "お知らせ(&I)").PerformClick();
				Assert.Equal(Setting("newInfoUrl"), window.Last());
			}
			finally
			{
				mcdc.MainForm.Close();
			}
		}

		[Fact]
		public void AboutBoxShowsTheVersionAsTheSplashDoes()
		{
			MainChartDialogControler mcdc = _app.OpenMainWindow(delegate { });
			string about = null;
			// The action joins the texts of the about box's direct Label children, one per line,
			// then closes the form so PerformClick can return.
			using(new Answering(f =>
				{
					about = string.Join("\n", f.Controls.OfType<Label>().Select(l => l.Text));
					f.Close();
				}))
				Item(Menu<HelpMenu>(mcdc), "バージョン情報(&V)").PerformClick();
			// The splash's version label only has to appear somewhere in the about text.
			mcdc.MainForm.Close();
			using(SplashDialog splash = new SplashDialog())
				Assert.Contains(((Label)Field(splash, "lblVersion")).Text, about);
		}

		/// <summary>
		/// ヘルプ → プログラム更新の確認 with the update stand-in's data file holding the version onServer gives for the
		/// running program's; answer acts on each modal form the check shows, until done.
		/// </summary>
		List<string> CheckUpgrade(Func<Version, Version> onServer, Action<Form> answer, Func<List<string>, bool> done)
		{
			// The old text is kept so that finally can put the file back.
			string data = Path.Combine(_app.Services, "App_Data", "UpdateInfo.xml");
			string old = File.ReadAllText(data);
			// The version the check compares against is taken from the running executable's
			// assembly name.
			Version current = Assembly.LoadFrom(Application.ExecutablePath).GetName().Version;
			MainChartDialogControler mcdc = _app.OpenMainWindow(delegate { });
			List<string> shown = new List<string>();
			try
			{
				// The data file changes once the silent checks of this window and the earlier ones have had their answer.
				Until(() => _app.UpdateChecksAnswered);
				File.WriteAllText(data, old.Replace("NewVersion=\"1.1.0.0\"", "NewVersion=\"" + onServer(current) + "\""));
				_app.ExpectUpdateCheck();
				using(Answering boxes = new Answering(answer))
				{
					Item(Menu<HelpMenu>(mcdc), "プログラム更新の確認(&U)").PerformClick();
					// The texts are copied out before Answering is disposed at the end of the
					// using block.
					Until(() => done(boxes.Texts));
					shown.AddRange(boxes.Texts);
				}
			}
			finally
			{
				// Restored even when the check fails, so later checks see the original data.
				File.WriteAllText(data, old);
				mcdc.MainForm.Close();
			}
			return shown;
		}

		[Fact]
		public void UpgradeCheckSaysThereIsNoNewVersion()
		{
			// A server version equal to the running one gives a single message, whose form is
			// answered with OK.
			Assert.Equal(new[] { "新しいバージョンはありません。" }, CheckUpgrade(v => v, f => f.DialogResult = DialogResult.OK, t => t.Count > 0));
		}

		[Fact]
		public void UpgradeCheckFindsTheNewVersionAndDownloadsIt()
		{
			// The download target is deleted first, so the byte comparison at the end can only
			// pass on what this run wrote.
			string dest = new UpdateDetailInfoModel().CreateSaveFileName(jp.co.lordario.Dratanor.App.UpgradeUtil.ws.Update.FileType.MSI);
			File.Delete(dest);
			UpdateDetailInfoDialog detail = null;
			bool ran = false;
			List<string> shown = CheckUpgrade(v => new Version(v.Major + 1, 0, 0, 0), f =>
			{
				// The link downloads (DownloadDialog, which closes itself) and runs the file, on the dialog's thread.
				if(f is UpdateDetailInfoDialog && detail == null)
				{
					detail = (UpdateDetailInfoDialog)f;
					try
					{
						// OnLinkClicked is protected, so it is invoked by reflection with the
						// execute button's first link.
						Call(detail.ExecuteButton, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(detail.ExecuteButton.Links[0]));
					}
					finally
					{
						// Closing and setting ran in finally lets the wait in CheckUpgrade end
						// even if the click throws.
						detail.Close();
						ran = true;
					}
				}
			}, t => ran);
			Assert.Equal("アップデートのお知らせ", shown[0]);
			Assert.Contains("バージョン 1.1.0.0 のお知らせ", detail.UpdateTextBox.Text);
			// The downloaded file must match the Setup.msi in the service directory byte for byte.
			Assert.Equal(File.ReadAllBytes(Path.Combine(_app.Services, "Setup.msi")), File.ReadAllBytes(dest));
		}

		/// <summary>BackgroundUtil's handler of a checker's event, raised on a worker thread as the checkers raise it.</summary>
		static void Raise(MainChartDialogControler mcdc, string handler, EventArgs e)
		{
			// A new BackgroundUtil bound to the window is built on each call, and the handler gets
			// a null sender. Join waits up to 30 seconds and fails the test if the worker is still
			// running.
			BackgroundUtil util = new BackgroundUtil(mcdc);
			Thread worker = new Thread(() => Call(util, handler, null, e));
			worker.Start();
			Assert.True(worker.Join(30000));
		}

		[Fact]
		public void NewMailGivesABalloonWhoseClickOpensTheMailMagazine()
		{
			MainChartDialogControler mcdc = _app.OpenMainWindow(delegate { });
			try
			{
				MailInfo mail;
				// The latest mail is fetched from the service itself, so the expected title is the
				// one the balloon shows.
				using(MailService service = new MailService())
					mail = service.GetLatestMailInfo();
				Raise(mcdc, "MailChecker_NewInfoRecieved", new NewInformationChecker.MailInfoEventArgs(mail));
				NotifyIcon icon = mcdc.MainForm.NotifyIcon;
				// The icon is shown through the UI thread, so Until pumps messages until it
				// appears.
				Until(() => icon.Visible);
				Assert.Equal(NotifyMessageType.MailMagazine, icon.Tag);
				Assert.StartsWith(mail.Title, icon.BalloonTipText);
				List<string> window = BrowserWindow(mcdc);
				Call(icon, "OnBalloonTipClicked", EventArgs.Empty);
				// The user and the fixed password are each UTF-8 encoded, Base64 encoded and then
				// escaped, so Base64 padding "=" becomes %3D in the query.
				Assert.Equal(Setting("mailMagazineUrl") + "?u=" + Uri.EscapeDataString(Convert.ToBase64String(Encoding.UTF8.GetBytes(AppFixture.User)))
					+ "&p=" + Uri.EscapeDataString(Convert.ToBase64String(Encoding.UTF8.GetBytes("pswd"))), window.Last());
				// Clicking the balloon hides the icon again.
				Assert.False(icon.Visible);
			}
			finally
			{
				mcdc.MainForm.Close();
			}
		}

		[Fact]
		public void DataUpdateGivesABalloonWhoseClickRestarts()
		{
			MainChartDialogControler mcdc = _app.OpenMainWindow(delegate { });
			// There is no finally here because the balloon click is expected to take the window
			// down itself for the restart.
			Raise(mcdc, "DataChecker_NewDataFound", EventArgs.Empty);
			NotifyIcon icon = mcdc.MainForm.NotifyIcon;
			Until(() => icon.Visible);
			Assert.Equal(NotifyMessageType.DataUpdated, icon.Tag);
			Call(icon, "OnBalloonTipClicked", EventArgs.Empty);
			Assert.True(mcdc.RestartFlag);
			// Either outcome passes, since a restart may leave the window hidden or already
			// disposed.
			Assert.True(mcdc.MainForm.IsDisposed || !mcdc.MainForm.Visible);
		}
	}
}
