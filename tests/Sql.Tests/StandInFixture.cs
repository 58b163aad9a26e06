using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Sql.Tests
{
	/// <summary>
	/// Starts the SQL Server stand-in (mono SqlServerStandIn.exe) on a free loopback port, points the
	/// appSettings the project reads (stockDBConnection, dratanorDBConnecton) at it, and stops it by its
	/// process at the end. Each test class of the collection gets the stand-in's state as the earlier
	/// ones left it, so the tests write only rows that no other test reads.
	/// </summary>
	public class StandIn : IDisposable
	{
		readonly Process _process;
		public readonly string ConnectionString;

		public StandIn()
		{
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			_process = Process.Start(new ProcessStartInfo("mono", "SqlServerStandIn.exe " + port) { WorkingDirectory = dir, UseShellExecute = false });
			ConnectionString = "Data Source=127.0.0.1," + port + ";Initial Catalog=StockDB;User ID=lordario;Password=lordario;Pooling=false";
			File.WriteAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile,
				"<configuration><appSettings><add key=\"stockDBConnection\" value=\"" + ConnectionString + "\"/>"
				+ "<add key=\"dratanorDBConnecton\" value=\"" + ConnectionString + "\"/></appSettings></configuration>");
			ConfigurationManager.RefreshSection("appSettings");
			for(int i = 0; ; i++)
			{
				try
				{
					new TcpClient("127.0.0.1", port).Close();
					return;
				}
				catch(SocketException)
				{
					if(i == 300 || _process.HasExited)
						throw;
					Thread.Sleep(100);
				}
			}
		}

		public SqlConnection Connect(string extra = "")
		{
			return new SqlConnection(ConnectionString + extra);
		}

		public void Dispose()
		{
			_process.Kill();
			_process.WaitForExit();
		}
	}

	[CollectionDefinition("sql")]
	public class SqlCollection : ICollectionFixture<StandIn>
	{
	}
}
