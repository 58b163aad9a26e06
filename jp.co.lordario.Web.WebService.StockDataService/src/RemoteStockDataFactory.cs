/*
 * Exposes stock data retrieval to remote callers as a MarshalByRefObject, forwarding each
 * supported member to a StockDataFactory built on a new SqlConnection from the configured
 * connection string. Each call disposes its connection when its using block exits, so no factory
 * or connection outlives a call. Members that would hand out dictionaries, a reader factory or
 * cache control either throw NotSupportedException or do nothing.
 */
using System;
using System.Data.SqlClient;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Data.SqlServer;

namespace jp.co.lordario.Web.WebService.StockDataService
{
	/// <summary>
	/// 銘柄基本データ工場の機能を提供するWebサービスです。
	/// </summary>
	public class RemoteStockDataFactory : MarshalByRefObject, IStockDataFactory
	{
		/// <summary>
		/// 新しいリモート銘柄基本データ工場を初期化します。
		/// </summary>
		public RemoteStockDataFactory()
		{
		}

		/// <summary>
		/// StockDBへのコネクションを取得します。
		/// </summary>
		private SqlConnection GetConnection()
		{
			return new SqlConnection(Util.StockDBConnectionString);
		}

		/// <summary>
		/// 引数で指定されたSqlConnectionをもとにインスタンスを作成します。
		/// </summary>
		private IStockDataFactory GetFactory(SqlConnection con)
		{
			// Each call gets a fresh factory, so nothing is kept between calls.
			return new StockDataFactory(con);
		}

		#region IStockDataFactory メンバ

		public System.DateTime GetLastDate(StockDataType dataType)
		{
			using (SqlConnection con = GetConnection())
			{
				return GetFactory(con).GetLastDate(dataType);
			}
		}

		public System.DateTime[] GetValidMarketDays(StockDataType dataType)
		{
			using (SqlConnection con = GetConnection())
			{
				return GetFactory(con).GetValidMarketDays(dataType);
			}
		}

		public System.DateTime[] GetValidMarketDays(DateSpan span, StockDataType dataType)
		{
			using (SqlConnection con = GetConnection())
			{
				return GetFactory(con).GetValidMarketDays(span, dataType);
			}
		}

		public IBrandDictionary CreateBrandDictionary()
		{
			// Creating a brand dictionary always throws NotSupportedException on this remote
			// object.
			throw new System.NotSupportedException("リモートオブジェクトでは銘柄辞書を作成することは出来ません。");
		}

		public jp.co.lordario.Stock.StockData GetDefaultStockData(DateSpan span, StockDataType dataType)
		{
			using (SqlConnection con = GetConnection())
			{
				return GetFactory(con).GetDefaultStockData(span, dataType);
			}
		}

		public jp.co.lordario.Stock.StockData CreateStockData(Brand brand, StockDataType dataType, DateSpan span, bool supplementNoneTrade, bool useAdjustValue)
		{

			using (SqlConnection con = GetConnection())
			{
				try
				{
					return GetFactory(con).CreateStockData(brand, dataType, span, 
						supplementNoneTrade, useAdjustValue);
				} 
				catch (HasNoValidStockDataException ex)
				{
					// HasNoValidStockDataException is rethrown as a plain Exception with only its
					// message, so a remote caller sees the text but cannot catch the specific
					// type, and the original stack trace is lost.
					throw new Exception(ex.Message);
				}
			}
		}

		public jp.co.lordario.Stock.StockData CreateStockData(Brand brand, StockDataType dataType, DateSpan span)
		{
			using (SqlConnection con = GetConnection())
			{
				try
				{
					return GetFactory(con).CreateStockData(brand, dataType, span);
				}
				catch (HasNoValidStockDataException ex)
				{
					throw new Exception(ex.Message);
				}
			}
		}

		public IMarketDictionary CreateMarketDictionary()
		{
			throw new System.NotSupportedException("リモートオブジェクトでは市場辞書を作成することは出来ません。");
		}

		public bool UseCache
		{
			get
			{
				// Caching is always reported off, ClearCache does nothing, and CacheCleared stores
				// no handlers, so subscribers are never raised.
				return false;
			}
		}

		public void ClearCache()
		{
			return;
		}

		public event EventHandler CacheCleared
		{
			add
			{
			}
			remove
			{
			}
		}

		public string DataSource
		{
			get
			{
				using (SqlConnection con = GetConnection())
				{
					// The server name is read from a connection that is never opened, so this
					// needs only the connection string, and the connection is disposed right
					// after.
					return con.DataSource;
				}
			}
		}
		
		public IStockRecordReaderFactory StockRecordReaderFactory
		{
			// Every read of this property throws NotSupportedException.
			get { throw new System.NotSupportedException(); }
		}

		#endregion
	}
}
