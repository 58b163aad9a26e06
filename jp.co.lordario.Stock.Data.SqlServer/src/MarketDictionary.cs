/*
 * Loads every row of the MarketDictionary table once, during construction, into two hashtables
 * keyed by market code and by market name, and answers all later lookups from that in-memory copy
 * through MarketDictionaryUseHashTable. The table is not read again, so markets added afterwards
 * are not seen by this instance.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

namespace jp.co.lordario.Stock.Data.SqlServer
{
	/// <summary>
	/// SqlServerを使って、データベースに登録されている市場を取得する機能を提供します。
	/// </summary>
	public class MarketDictionary : IMarketDictionary
	{
		private MarketDictionaryUseHashTable _dic;

		/// <summary>
		/// <see cref="MarketDictionary"/>クラスを初期化します。
		/// </summary>
		/// <param name="con"><see cref="MarketDictionary"/>が使用する<see cref="SqlConnection"/></param>
		/// <exception cref="ArgumentNullException"><see cref="SqlConnection"/>がnull参照です。</exception>
		public MarketDictionary(SqlConnection con)
		{
			if(con == null)
			{
				throw new ArgumentNullException("con");
			}
			Init(con);
		}
		private void Init(SqlConnection con)
		{
			Hashtable byName = new Hashtable();
			Hashtable byCode = new Hashtable();
			using(SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = con;
				cmd.CommandText = "select * from MarketDictionary";
				// Opens only a closed connection, but CommandBehavior.CloseConnection below closes
				// it when the reader closes, even if it was open on entry.
				if(cmd.Connection.State == ConnectionState.Closed)
				{
					cmd.Connection.Open();
				}
				SqlDataReader rd = cmd.ExecuteReader(CommandBehavior.CloseConnection);
				try
				{
					while(rd.Read())
					{
						// Column 0 is read as the code and column 1 as the name; a NULL in either
						// makes GetString throw.
						Market m = new Market(rd.GetString(0),rd.GetString(1));
						// Hashtable.Add throws on a repeated key, so duplicate codes or duplicate
						// names make the constructor fail.
						byCode.Add(m.MarketCode,m);
						byName.Add(m.MarketName,m);
					}
					_dic = new MarketDictionaryUseHashTable(byName,byCode);
				}
				finally
				{
					rd.Close();
				}
			}
		}
		#region IMarketDictionary メンバ

		/// <summary>
		/// 市場コードを指定して、市場を取得します。
		/// </summary>
		/// <param name="marketCode">市場コード</param>
		/// <returns>指定した市場</returns>
		/// <exception cref="MarketNotFoundException">
		/// <paramref name="marketCode"/>に該当する市場が見つかりませんでした。
		/// </exception>
		public Market FindByCode(string marketCode)
		{
			return _dic.FindByCode(marketCode);
		}

		/// <summary>
		/// 市場名を指定して、市場を取得します。
		/// </summary>
		/// <param name="marketName">市場名</param>
		/// <returns>指定した市場</returns>
		/// <exception cref="MarketNotFoundException">
		/// <paramref name="marketName"/>に該当する市場が見つかりませんでした。
		/// </exception>
		public Market FindByName(string marketName)
		{
			return _dic.FindByName(marketName);
		}

		/// <summary>
		/// <see cref="IMarketDictionary"/>を参照してください。
		/// </summary>
		/// <returns><see cref="IMarketDictionary"/>を参照してください。</returns>
		public MarketCollection GetMarketCollection()
		{
			return _dic.GetMarketCollection();
		}

		#endregion
	}
}
