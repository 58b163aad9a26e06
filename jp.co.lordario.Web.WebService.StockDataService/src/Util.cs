using System.Data.SqlClient;
using System.Configuration;

namespace jp.co.lordario.Web.WebService.StockDataService {
	/// <summary>
	/// Utilities for this library.
	/// </summary>
	public class Util {
		/// <summary>
		/// This class cannot be instantiated.
		/// </summary>
		private Util(){}

		/// <summary>
		/// The connection string to connect to Stock SQL Server DB.
		/// </summary>
		public static string StockDBConnectionString {
			get {
				// Returns null when the stockDBConnection key is missing, and the error then shows
				// up only when a connection is used.
				return System.Configuration.ConfigurationSettings.AppSettings["stockDBConnection"];
			}
		}
	}

}
