using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Sql.Tests
{
	/// <summary>
	/// Starts the SQL Server stand-in (mono SqlServerStandIn.exe) on the port of the stockDBConnection
	/// setting in App.config, which the project's own classes read, and stops it by its process at the end.
	/// The test classes of the collection share its state, so each test writes only rows no other test reads.
	/// </summary>
	public class StandIn : IDisposable
	{
		readonly Process _process;
		public readonly string ConnectionString;

		public StandIn()
		{
			ConnectionString = ConfigurationManager.AppSettings["stockDBConnection"];
			int port = int.Parse(new SqlConnectionStringBuilder(ConnectionString).DataSource.Split(',')[1]);
			// Another run's stand-in may still hold the port for a few seconds.
			for(int i = 0; !Free(port); i++)
			{
				if(i == 600)
					throw new InvalidOperationException("Port " + port + " is taken: is a stand-in left running?");
				Thread.Sleep(100);
			}
			_process = Process.Start(new ProcessStartInfo("mono", "SqlServerStandIn.exe " + port) { WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false });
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
