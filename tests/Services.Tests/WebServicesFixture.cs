using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using jp.co.lordario.Dratanor.App.Core.ws.MailService;
using Xunit;

namespace Services.Tests
{
	/// <summary>
	/// Starts the web host serving the copy of stubs/WebServices in site/ on a free port, points the service URLs of
	/// App.config at it, and stops it by its process at the end.
	/// </summary>
	public class WebServicesFixture : IDisposable
	{
		readonly Process _host;

		public WebServicesFixture()
		{
			NameValueCollection settings = new NameValueCollection(ConfigurationManager.AppSettings);
			int webPort = FreePort();
			foreach(string key in settings.AllKeys)
				if(key.EndsWith("Url"))
					settings[key] = new UriBuilder(settings[key]) { Port = webPort }.Uri.AbsoluteUri;
			_host = Start("WebHost.exe " + webPort + " site", webPort);
			// Under the test host (not in a plain exe) the first web-service client switches the configuration system
			// to one that no longer reads this assembly's .config: the settings are put in after that switch.
			new MailService().Dispose();
			foreach(string key in settings)
				ConfigurationManager.AppSettings[key] = settings[key];
		}

		static int FreePort()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		static Process Start(string args, int port)
		{
			Process p = Process.Start(new ProcessStartInfo("mono", args) { WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false });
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
					{
						Stop(p);
						throw;
					}
					Thread.Sleep(100);
				}
			}
		}

		static void Stop(Process p)
		{
			if(!p.HasExited)
				p.Kill();
			p.WaitForExit();
		}

		public void Dispose()
		{
			Stop(_host);
		}
	}

	[CollectionDefinition("services")]
	public class ServicesCollection : ICollectionFixture<WebServicesFixture>
	{
	}
}
