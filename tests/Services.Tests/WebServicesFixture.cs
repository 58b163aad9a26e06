using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using jp.co.lordario.Dratanor.App.Core.ws.MailService;
using Xunit;

namespace Services.Tests
{
	/// <summary>
	/// Starts the SQL Server stand-in on the port of stockDBConnection and the web host serving the copy of
	/// stubs/WebServices in site/ on the port of the service URLs (App.config), the site's web.config pointed at
	/// that SQL stand-in; stops both by their processes at the end.
	/// </summary>
	public class WebServicesFixture : IDisposable
	{
		readonly Process _sql, _host;

		public WebServicesFixture()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			string con = ConfigurationManager.AppSettings["stockDBConnection"];
			string webConfig = Path.Combine(dir, "site", "web.config");
			XmlDocument doc = new XmlDocument();
			doc.Load(webConfig);
			((XmlElement)doc.SelectSingleNode("//add[@key='stockDBConnection']")).SetAttribute("value", con);
			doc.Save(webConfig);
			_sql = Start("SqlServerStandIn.exe", int.Parse(new SqlConnectionStringBuilder(con).DataSource.Split(',')[1]), "");
			_host = Start("WebHost.exe", new Uri(ConfigurationManager.AppSettings["updateServiceUrl"]).Port, " site");
			// Under the test host (not in a plain exe) the first web-service client switches the configuration system
			// to one that no longer reads this assembly's .config: the settings are put back after that switch.
			NameValueCollection settings = new NameValueCollection(ConfigurationManager.AppSettings);
			new MailService().Dispose();
			foreach(string key in settings)
				ConfigurationManager.AppSettings[key] = settings[key];
		}

		static Process Start(string exe, int port, string args)
		{
			// Another run's process may still hold the port for a few seconds.
			for(int i = 0; !Free(port); i++)
			{
				if(i == 600)
					throw new InvalidOperationException("Port " + port + " is taken: is a stand-in left running?");
				Thread.Sleep(100);
			}
			Process p = Process.Start(new ProcessStartInfo("mono", exe + " " + port + args) { WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false });
			for(int i = 0; ; i++)
			{
				try
				{
					new TcpClient("127.0.0.1", port).Close();
					return p;
				}
				catch(SocketException)
				{
					if(i == 300 || p.HasExited)
						throw;
					Thread.Sleep(100);
				}
			}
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
			foreach(Process p in new[] { _host, _sql })
			{
				p.Kill();
				p.WaitForExit();
			}
		}
	}

	[CollectionDefinition("services")]
	public class ServicesCollection : ICollectionFixture<WebServicesFixture>
	{
	}
}
