/*
 * Exposes IMarketDictionary as a MarshalByRefObject, so remote callers hold a reference and each
 * lookup runs on the hosting side. Every call opens a new SqlConnection from the stored key,
 * delegates to MarketDictionary, and disposes the connection on return.
 */
using System;
using System.Data.SqlClient;
using jp.co.lordario.Stock;


namespace jp.co.lordario.Stock.Data.SqlServer.Remoting {
	public class RemoteMarketDictionary : MarshalByRefObject, IMarketDictionary {
		/// <summary>
		/// Key passed to Util.GetConnectionString; the parameterless constructor leaves it null.
		/// </summary>
		string _connectionKey;
		public RemoteMarketDictionary(){}
		public RemoteMarketDictionary(string ckey){
			// Null, empty or whitespace-only keys are rejected.
			if (ckey == null || ckey.Trim().Length == 0)
				throw new ArgumentException("param is empty", "ckey");
			this._connectionKey = ckey;
		}
		SqlConnection GetConnection(){
			return new SqlConnection(Util.GetConnectionString(this._connectionKey));
		}
		IMarketDictionary GetDictionary(SqlConnection con){
			return new MarketDictionary(con);
		}
		#region IMarketDictionary メンバ
		public Market FindByCode(string marketCode) {
			using (SqlConnection con = this.GetConnection()){
				return this.GetDictionary(con).FindByCode(marketCode);
			}
			
		}

		public Market FindByName(string marketName) {
			using (SqlConnection con = this.GetConnection()){
				return this.GetDictionary(con).FindByName(marketName);
			}
			
		}

		public MarketCollection GetMarketCollection() {
			using (SqlConnection con = this.GetConnection()){
				return this.GetDictionary(con).GetMarketCollection();
			}
			
		}

		#endregion
	}
}
