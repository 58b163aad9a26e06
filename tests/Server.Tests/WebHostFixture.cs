using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Threading;
using System.Xml;
using Xunit;

namespace Server.Tests
{
	/// <summary>
	/// Copies the Web.WebService.DratanorService site (with its bin/) and stubs/WebServices to a temporary folder, points the site's
	/// loginServiceUrl at the copy of the login stand-in, and starts the web host stand-in on two free loopback
	/// ports; stops it by its process at the end.
	/// </summary>
	public class WebHost : IDisposable
	{
		readonly Process _process;
		public readonly string Dir = Path.Combine(Path.GetTempPath(), "ServerTests" + Guid.NewGuid().ToString("N"));
		public readonly string SiteUrl;

		public WebHost()
		{
			string root = AppDomain.CurrentDomain.BaseDirectory;
			while(!File.Exists(Path.Combine(root, "Lordario.slnx")))
				root = Path.GetDirectoryName(root.TrimEnd('/'));
			Copy(Path.Combine(root, "jp.co.lordario.Web.WebService.DratanorService/site"), Path.Combine(Dir, "site"));
			Copy(Path.Combine(root, "stubs/WebServices"), Path.Combine(Dir, "ws"));
			int sitePort = FreePort(), wsPort = FreePort();
			string config = Path.Combine(Dir, "site/web.config");
			XmlDocument doc = new XmlDocument();
			doc.Load(config);
			((XmlElement)doc.SelectSingleNode("//add[@key='loginServiceUrl']")).SetAttribute("value", "http://127.0.0.1:" + wsPort + "/Login_v10.asmx");
			doc.Save(config);
			SiteUrl = "http://127.0.0.1:" + sitePort + "/";
			_process = Process.Start(new ProcessStartInfo("mono", "WebHost.exe " + sitePort + " " + Dir + "/site " + wsPort + " " + Dir + "/ws")
				{ WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false, RedirectStandardOutput = true });
			_process.StandardOutput.ReadLine();
			// Mono's remoting client keeps each HTTP connection it used; the default limit of 2 would block the third call.
			ServicePointManager.DefaultConnectionLimit = 100;
			ChannelServices.RegisterChannel(new HttpClientChannel("http", new BinaryClientFormatterSinkProvider()), false);
		}

		static int FreePort()
		{
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			return port;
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
			Directory.Delete(Dir, true);
		}
	}

	[CollectionDefinition("web")]
	public class WebCollection : ICollectionFixture<WebHost>
	{
	}
}
