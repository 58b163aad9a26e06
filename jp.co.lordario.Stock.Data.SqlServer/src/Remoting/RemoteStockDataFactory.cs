/*
 * Serves IStockDataFactory over remoting. Each data call builds a new SqlConnection from the
 * stored key, hands it to a StockDataFactory, and disposes it when the call returns, so no
 * connection outlives a call. Members that would return a brand dictionary, market dictionary or
 * reader factory throw NotSupportedException, and the cache members do nothing.
 */
using System;
using System.Data.SqlClient;
using jp.co.lordario.Stock;

namespace jp.co.lordario.Stock.Data.SqlServer.Remoting {
	public class RemoteStockDataFactory : MarshalByRefObject , IStockDataFactory{
		#region create factory
		/// <summary>
		/// Key passed to Util.GetConnectionString; null when the parameterless constructor is used.
		/// </summary>
		string _connectionKey;
		public RemoteStockDataFactory(){}
		public RemoteStockDataFactory(string ckey){
			if (ckey == null || ckey.Trim().Length == 0)
				throw new ArgumentException("param is empty", "ckey");
			this._connectionKey = ckey;
		}
		#endregion
		SqlConnection GetConnection(){
			return new SqlConnection(Util.GetConnectionString(this._connectionKey));
		}
		IStockDataFactory GetFactory(SqlConnection con) {
			return new StockDataFactory(con);
		}
		#region IStockDataFactory メンバ
		public DateTime GetLastDate(StockDataType dataType) {
			using (SqlConnection con = this.GetConnection()){				
				return this.GetFactory(con).GetLastDate(dataType);
			}
			
		}

		public DateTime[] GetValidMarketDays(StockDataType dataType) {
			using (SqlConnection con = this.GetConnection()){				
				return this.GetFactory(con).GetValidMarketDays(dataType);
			}
			
		}

		public DateTime[] GetValidMarketDays(jp.co.lordario.DateSpan span, StockDataType dataType) {
			using (SqlConnection con = this.GetConnection()){				
				return this.GetFactory(con).GetValidMarketDays(span, dataType);
			}
			
		}

		public IBrandDictionary CreateBrandDictionary() {
			throw new NotSupportedException("リモートオブジェクトでは銘柄辞書を作成することは出来ません。");
		}

		public jp.co.lordario.Stock.StockData GetDefaultStockData(jp.co.lordario.DateSpan span, StockDataType dataType) {
			using (SqlConnection con = this.GetConnection()){
				return this.GetFactory(con).GetDefaultStockData(span, dataType);
			}
			
		}

		public jp.co.lordario.Stock.StockData CreateStockData(Brand brand,StockDataType dataType,jp.co.lordario.DateSpan span,bool supplementNoneTrade,bool useAdjustValue) {
			using (SqlConnection con = this.GetConnection()){
				// HasNoValidStockDataException is rethrown as a plain Exception carrying only its
				// message, so callers cannot catch it by type and its stack and inner exception
				// are dropped.
				try{
					return this.GetFactory(con).CreateStockData(brand, dataType, span,supplementNoneTrade,useAdjustValue);
				}catch(HasNoValidStockDataException ex){
					throw new Exception(ex.Message);
				}
			}
			
		}
		public jp.co.lordario.Stock.StockData CreateStockData(Brand brand,StockDataType dataType,jp.co.lordario.DateSpan span) {
			using (SqlConnection con = this.GetConnection()){
				// Same exception conversion as the longer overload.
				try{
					return this.GetFactory(con).CreateStockData(brand, dataType, span);
				}catch(HasNoValidStockDataException ex){
					throw new Exception(ex.Message);
				}
			}
			
		}
		public IMarketDictionary CreateMarketDictionary(){
			throw new NotSupportedException("リモートオブジェクトでは市場辞書を作成することは出来ません。");
		}
		/// <summary>
		/// Always reports no cache, which fits ClearCache doing nothing.
		/// </summary>
		public bool UseCache {
			get { return false;}
		}
		public void ClearCache() {}
		/// <summary>
		/// Handlers are discarded, so CacheCleared is never raised by this object.
		/// </summary>
		public event EventHandler CacheCleared {
			add {}
			remove {}
		}

		public string DataSource{
			get	{
				// SqlConnection.DataSource is read from the connection string, so the connection
				// is never opened here.
				using (SqlConnection con = this.GetConnection())
				{
					return con.DataSource;
				}
			}
		}

		public IStockRecordReaderFactory StockRecordReaderFactory{
			// Thrown on every read of this property.
			get{throw new NotSupportedException();}
		}

		#endregion
	}
}
