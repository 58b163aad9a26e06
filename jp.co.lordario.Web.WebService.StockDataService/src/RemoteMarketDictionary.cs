/*
 * Serves market dictionary lookups as a MarshalByRefObject, so remote callers work through a proxy
 * and each call runs in this server's process. Every member creates a new SqlConnection from the
 * configured connection string, wraps it in a fresh MarketDictionary, forwards the call and
 * disposes the connection afterwards, so no state survives between calls.
 */
using System;
using System.Data.SqlClient;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Data.SqlServer;

namespace jp.co.lordario.Web.WebService.StockDataService
{
	/// <summary>
	/// Remoteの市場辞書の機能を提供するWebサービスです。
	/// </summary>
	public class RemoteMarketDictionary : MarshalByRefObject, IMarketDictionary
	{
		/// <summary>
		/// 新しいリモート市場辞書を初期化します。
		/// </summary>
		public RemoteMarketDictionary()
		{
		}

		/// <summary>
		/// StockDBへのコネクションを取得します。
		/// </summary>
		private SqlConnection GetConnection()
		{
			return new System.Data.SqlClient.SqlConnection(Util.StockDBConnectionString);
		}

		/// <summary>
		/// 引数で指定されたSqlConnectionをもとにインスタンスを作成します。
		/// </summary>
		private IMarketDictionary GetDictionary(SqlConnection con)
		{
			return new MarketDictionary(con);
		}

		#region IMarketDictionary メンバ

		public Market FindByCode(string marketCode)
		{
			using (SqlConnection con = GetConnection())
			{
				// The value is returned from inside the using block, so the connection is disposed
				// only after the lookup completes.
				return GetDictionary(con).FindByCode(marketCode);
			}
		}

		public Market FindByName(string marketName)
		{
			using (SqlConnection con = GetConnection())
			{
				return GetDictionary(con).FindByName(marketName);
			}
		}

		public MarketCollection GetMarketCollection()
		{
			using (SqlConnection con = GetConnection())
			{
				return GetDictionary(con).GetMarketCollection();
			}
		}

		#endregion
	}
}
