using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Configuration;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using jp.co.lordario.Dratanor.App.Core;
using jp.co.lordario.Dratanor.App.Core.Config;
using jp.co.lordario.Dratanor.App.Core.Forms;
using Xunit;

[assembly: App.Tests.ClosesWhatItOpens]

namespace App.Tests
{
	/// <summary>
	/// Collection "App": starts the SQL stand-in on the port of stockDBConnection and the web host serving temporary
	/// copies of the Web.WebService.DratanorService site (port of yochiXmlWebServiceUrl) and of stubs/WebServices (port of updateServiceUrl),
	/// their web.config pointed at that SQL stand-in and login server (App.config); stops them by process at the end.
	/// The tests of the collection share these servers and the process-wide FactoryUtil.AppConfigManager of User.
	/// </summary>
	public class AppFixture : IDisposable
	{
		/// <summary>The user whose settings the main window reads, saved as a successful DoLogin saves it.</summary>
		public const string User = "taro";
		static readonly string Bin = Path.GetDirectoryName(typeof(AppFixture).Assembly.Location);
		readonly Process _sql, _host;
		readonly NameValueCollection _settings;
		readonly string _dir = Path.Combine(Path.GetTempPath(), "AppTests" + Guid.NewGuid().ToString("N"));
		readonly UpdateRequests _updateRequests = new UpdateRequests();
		int _updateChecks;
		public readonly string Site, Services;

		public AppFixture()
		{
			// The tests run in the test host's AppDomain (xunit.runner.json), not in one of their own that the runner unloads
			// with WinForms in it (under Mono that unload crashed the host now and then): the .config there is the host's,
			// so this assembly's settings are read from its own .config.
			Configuration config = ConfigurationManager.OpenExeConfiguration(typeof(AppFixture).Assembly.Location);
			_settings = new NameValueCollection();
			foreach(KeyValueConfigurationElement setting in config.AppSettings.Settings)
				_settings[setting.Key] = setting.Value;
			// Under the test host the first web-service client switches the configuration system to one that no
			// longer reads this assembly's .config: the settings are put back after that switch.
			new jp.co.lordario.Dratanor.App.Core.ws.Yochi.UserSetting.UserSettingService().Dispose();
			PutSettingsBack();
			foreach(ConnectionManagementElement connections in ((ConnectionManagementSection)config.GetSection("system.net/connectionManagement")).ConnectionManagement)
				ServicePointManager.DefaultConnectionLimit = connections.MaxConnection;
			string root = Bin;
			while(!File.Exists(Path.Combine(root, "Lordario.slnx")))
				root = Path.GetDirectoryName(root.TrimEnd('/'));
			Site = Path.Combine(_dir, "site");
			Services = Path.Combine(_dir, "services");
			Copy(Path.Combine(root, "jp.co.lordario.Web.WebService.DratanorService/site"), Site);
			Copy(Path.Combine(root, "stubs/WebServices"), Services);
			string stock = ConfigurationManager.AppSettings["stockDBConnection"];
			int web = new Uri(ConfigurationManager.AppSettings["updateServiceUrl"]).Port;
			WebRequest.RegisterPrefix(ConfigurationManager.AppSettings["updateServiceUrl"], _updateRequests);
			int yochi = new Uri(ConfigurationManager.AppSettings["yochiXmlWebServiceUrl"]).Port;
			SetKey(Path.Combine(Site, "web.config"), "dratanorDBConnecton", ConfigurationManager.AppSettings["dratanorDBConnecton"]);
			SetKey(Path.Combine(Site, "web.config"), "loginServiceUrl", "http://127.0.0.1:" + web + "/Login_v10.asmx");
			SetKey(Path.Combine(Services, "web.config"), "stockDBConnection", stock);
			_sql = Start("SqlServerStandIn.exe " + Port(stock), Port(stock));
			_host = Start("WebHost.exe " + yochi + " " + Site + " " + web + " " + Services, yochi, web);
			// As Starter.Main does: no WinForms SynchronizationContext, which under Mono made web-service calls wait out
			// their 100 s timeout (no message loop runs in the tests), so xunit's context is kept.
			System.Windows.Forms.WindowsFormsSynchronizationContext.AutoInstall = false;
			// Each main window's background checks sleep on pool threads.
			System.Threading.ThreadPool.SetMinThreads(64, 64);
			// The proxy's default URL comes from Settings, which the test host reads from its own .config.
			ApplicationSettingsBase app = (ApplicationSettingsBase)typeof(FactoryUtil).Assembly
				.GetType("jp.co.lordario.Dratanor.App.Core.Properties.Settings").GetProperty("Default").GetValue(null, null);
			app["jp_co_lordario_Dratanor_App_Core_ws_Yochi_UserSetting_UserSettingService"] = _settings["yochiXmlWebServiceUrl"];
			new LoginManager().SaveUserInfo(new UserInfo(User, "pswd"));
			// The settings manager reads the user from the registry once, at its first use.
			Assert.NotNull(FactoryUtil.AppConfigManager);
		}

		/// <summary>The main window as Starter.Main builds it after DoLogin, shown as Application.Run shows it.</summary>
		public MainChartDialogControler OpenMainWindow(NotifyMessageEventHandler notify)
		{
			MainChartForm mcf = new MainChartForm(notify);
			MainChartDialogControler mcdc = new MainChartDialogControler(mcf);
			mcdc.InitProcessChanged += notify;
			new WindowConfig().SetMainWindowBounds(mcdc.MainForm);
			mcdc.Start();
			// Its silent update check at its start
			ExpectUpdateCheck();
			mcdc.MainForm.Show();
			return mcdc;
		}

		/// <summary>One more update check (a request to the update service) is on its way.</summary>
		public void ExpectUpdateCheck()
		{
			Interlocked.Increment(ref _updateChecks);
		}

		/// <summary>
		/// Whether every update check expected so far has sent its request and had its answer, so that none reads the
		/// update stand-in's data file any more (the silent checks of closed windows run late now and then).
		/// </summary>
		public bool UpdateChecksAnswered
		{
			get { return _updateRequests.Answered(_updateChecks); }
		}

		/// <summary>Creates the requests to the update service as the default does, and keeps them.</summary>
		class UpdateRequests : IWebRequestCreate
		{
			readonly List<HttpWebRequest> _sent = new List<HttpWebRequest>();

			public WebRequest Create(Uri uri)
			{
				HttpWebRequest request = (HttpWebRequest)WebRequest.CreateDefault(uri);
				lock(_sent)
					_sent.Add(request);
				return request;
			}

			public bool Answered(int expected)
			{
				lock(_sent)
					return _sent.Count >= expected && _sent.TrueForAll(r => r.HaveResponse);
			}
		}

		/// <summary>What Starter.Main does when the main window has closed (Settings.Save drops the settings put back).</summary>
		public void SaveMainWindowBounds(Form f)
		{
			new WindowConfig().SaveMainWindowBounds(f);
			PutSettingsBack();
		}

		void PutSettingsBack()
		{
			foreach(string key in _settings)
				ConfigurationManager.AppSettings[key] = _settings[key];
		}

		static int Port(string connection)
		{
			return int.Parse(new SqlConnectionStringBuilder(connection).DataSource.Split(',')[1]);
		}

		static void SetKey(string webConfig, string key, string value)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(webConfig);
			((XmlElement)doc.SelectSingleNode("//add[@key='" + key + "']")).SetAttribute("value", value);
			doc.Save(webConfig);
		}

		static void Copy(string from, string to)
		{
			Directory.CreateDirectory(to);
			foreach(string f in Directory.GetFiles(from))
				File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
			foreach(string d in Directory.GetDirectories(from))
				Copy(d, Path.Combine(to, Path.GetFileName(d)));
		}

		static Process Start(string args, params int[] ports)
		{
			// Another run's process may still hold a port for a while.
			foreach(int port in ports)
				for(int i = 0; !Free(port); i++)
				{
					if(i == 1800)
						throw new InvalidOperationException("Port " + port + " is taken: is a stand-in left running?");
					Thread.Sleep(100);
				}
			Process p = Process.Start(new ProcessStartInfo("mono", args) { WorkingDirectory = Bin, UseShellExecute = false });
			foreach(int port in ports)
				for(int i = 0; ; i++)
				{
					try
					{
						new TcpClient("127.0.0.1", port).Close();
						break;
					}
					catch(SocketException)
					{
						if(i == 300 || p.HasExited)
							throw;
						Thread.Sleep(100);
					}
				}
			return p;
		}

		static bool Free(int port)
		{
			try
			{
				TcpListener l = new TcpListener(IPAddress.Loopback, port);
				l.Start();
				l.Stop();
				return true;
			}
			catch(SocketException)
			{
				return false;
			}
		}

		public void Dispose()
		{
			// While the servers still run: every silent update check has had its answer, and what is still open is closed
			// as after each test.
			for(int i = 0; i < 300 && !UpdateChecksAnswered; i++)
				Thread.Sleep(100);
			ClosesWhatItOpensAttribute.Close(Answering.OpenForms(), true);
			foreach(Process p in new[] { _host, _sql })
			{
				p.Kill();
				p.WaitForExit();
			}
			Directory.Delete(_dir, true);
		}
	}

	/// <summary>
	/// While it lives, answers every message box (or other modal form) that is shown, from a timer of this thread, and
	/// keeps their texts.
	/// </summary>
	public class Answering : IDisposable
	{
		static readonly FieldInfo Text = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic)
			.GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
		readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();
		/// <summary>Forms of other threads whose act is on its way (acted once while they stay open).</summary>
		readonly HashSet<Form> _sent = new HashSet<Form>();
		public readonly List<string> Texts = new List<string>();

		public Answering(DialogResult answer)
			: this(f => f.DialogResult = answer)
		{
		}

		/// <summary>act runs on each open modal form, on the form's own thread, and should close it.</summary>
		public Answering(Action<Form> act)
		{
			_timer.Interval = 50;
			_timer.Tick += delegate
			{
				_sent.RemoveWhere(f => !f.Visible);
				foreach(Form f in OpenForms())
					if(f.Visible && f.Modal && !_sent.Contains(f))
					{
						Texts.Add(Text.DeclaringType.IsInstanceOfType(f) ? (string)Text.GetValue(f) : f.Text);
						if(f.InvokeRequired && _sent.Add(f))
							f.BeginInvoke(act, f);
						else
							act(f);
						return;
					}
			};
			_timer.Start();
		}

		/// <summary>The open forms of every thread (read by index: another thread may open one meanwhile).</summary>
		public static List<Form> OpenForms()
		{
			List<Form> forms = new List<Form>();
			FormCollection open = Application.OpenForms;
			for(int i = 0; i < open.Count; i++)
				forms.Add(open[i]);
			return forms;
		}

		public void Dispose()
		{
			_timer.Dispose();
		}
	}

	/// <summary>
	/// Around each test of the assembly: the modal forms that earlier tests' background work left open are closed before
	/// it, and the forms it leaves open (windows, dialogs and message boxes of any thread) after it; a modal form still
	/// open LimitSeconds after it began is cancelled, so that a test whose answer never comes fails instead of waiting.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	public class ClosesWhatItOpensAttribute : Xunit.Sdk.BeforeAfterTestAttribute
	{
		const int LimitSeconds = 90;
		static List<Form> _open;
		static System.Threading.Timer _watchdog;

		public override void Before(MethodInfo test)
		{
			Close(Answering.OpenForms().FindAll(f => f.Modal), true);
			_open = Answering.OpenForms();
			_watchdog = new System.Threading.Timer(delegate { Close(Answering.OpenForms().FindAll(f => f.Modal), false); }, null, LimitSeconds * 1000, 1000);
		}

		public override void After(MethodInfo test)
		{
			_watchdog.Dispose();
			Close(Answering.OpenForms().FindAll(f => !_open.Contains(f)), true);
		}

		/// <summary>Closes each form on its own thread (a modal one answers Cancel); wait: for a while, until they are.</summary>
		internal static void Close(List<Form> forms, bool wait)
		{
			foreach(Form form in forms)
			{
				MethodInvoker close = delegate
				{
					if(form.Modal)
						form.DialogResult = DialogResult.Cancel;
					else
						form.Dispose();
				};
				if(!form.InvokeRequired)
					close();
				else if(form.IsHandleCreated)
					form.BeginInvoke(close);
			}
			for(int i = 0; wait && i < 100 && forms.Exists(f => f.Visible); i++)
				Thread.Sleep(50);
		}
	}

	[CollectionDefinition("App")]
	public class AppCollection : ICollectionFixture<AppFixture>
	{
	}
}
