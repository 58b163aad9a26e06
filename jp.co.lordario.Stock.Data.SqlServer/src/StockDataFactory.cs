using System;
using System.Data;
using System.Data.SqlClient;
using jp.co.lordario;
using jp.co.lordario.Stock;

namespace jp.co.lordario.Stock.Data.SqlServer
{
	/// <summary>
	/// <see cref="StockData"/>クラスの新しいインスタンスを作成するファクトリです。
	/// </summary>
	public class StockDataFactory : StockDataFactoryBase
	{
		private SqlConnection _sqlCon;
		/// <summary>
		/// <see cref="StockDataFactory"/>クラスを初期化します。
		/// </summary>
		/// <param name="sqlCon">使用する接続オブジェクト</param>
		/// <exception cref="ArgumentNullException"><paramref name="sqlCon"/>がnull参照です。</exception>
		public StockDataFactory(SqlConnection sqlCon) : base ()
		{
			if(sqlCon == null)
			{
				throw new ArgumentNullException("sqlCon");
			}
			_sqlCon = sqlCon;
		}

		/// <summary>
		/// <see cref="IBrandDictionary"/>を実装した新しい<see cref="BrandDictionary"/>インスタンス
		/// を生成します。
		/// </summary>
		/// <returns><see cref="IBrandDictionary"/>を実装した新しい<see cref="BrandDictionary"/>インスタンス。</returns>
		protected override IBrandDictionary CreateBrandDictionaryInternal()
		{
			return new BrandDictionary(_sqlCon);
		}

		/// <summary>
		/// <see cref="IMarketDictionary"/>を実装した新しい<see cref="MarketDictionary"/>インスタンス
		/// を生成します。
		/// </summary>
		/// <returns></returns>
		protected override IMarketDictionary CreateMarketDictionaryInternal()
		{
			return new MarketDictionary(_sqlCon);
		}

		//リモート対応ため追加。
		///	<summary>
		/// 日付を取得します。
		/// </summary>
		/// <returns>日付</returns>
		public override DateTime GetLastDate(StockDataType dataType)
		{
			using(SqlCommand cmd = new SqlCommand(""))
			{
				cmd.Connection = _sqlCon;
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.CommandText = "GetLastDate";
				SqlParameter p = cmd.Parameters.Add("@dataType", SqlDbType.NChar, 1);
				// Sent as the first letter of the enum name, in the same one-character form the
				// other procedures use.
				p.Value = dataType.DataType.ToString()[0];
				// Open is called without checking the state, so this throws if the shared
				// connection is already open.
				_sqlCon.Open();				
				SqlDataReader rd = null;
				try
				{									
					rd = cmd.ExecuteReader(CommandBehavior.CloseConnection);
					if(rd.Read())
					{
						return rd.GetDateTime(0);
					}
					// An empty result is treated as a failure instead of returning a default date.
					throw new StockException("データベースから最新の株価の日付を取得できませんでした。");
				}
				finally
				{
					if(rd != null)
						rd.Close();
					else
						_sqlCon.Close();
				}
			}			
		}

		/// <summary>
		/// <see cref="IStockRecordReaderFactory"/>を実装したインスタンスを作成します。
		/// </summary>
		/// <returns><see cref="IStockRecordReaderFactory"/>を実装した新しいインスタンス。</returns>
		protected override IStockRecordReaderFactory CreateStockRecordReaderFactory()
		{
			return new StockRecordReaderFactory(_sqlCon);
		}

		/// <summary>
		/// <see cref="IStockRecordReaderFactory"/>を使用して<see cref="StockData"/>の
		/// 新しいインスタンスを作成します。
		/// このメソッドはオーバーロドされたメソッドの基本実装で、最大ですべての引数を持つ
		/// メソッドの補助メソッドです。
		/// </summary>
		/// <param name="brand">処理の対象となる銘柄</param>
		/// <param name="dataType">処理の対象となる株価データ</param>
		/// <param name="span">処理の対象となる期間</param>
		/// <param name="supplementNoneTrade">補完するかどうか</param>
		/// <param name="useAdjustValue">調整値を適用するかどうか</param>
		/// <returns><see cref="StockData"/>の新しいインスタンス</returns>
		protected override jp.co.lordario.Stock.StockData CreateNewStockDataInstance (Brand brand, StockDataType dataType, DateSpan span, bool supplementNoneTrade, bool useAdjustValue)
		{			
			// The reader is disposed on leaving, so StockData must read every record in its
			// constructor.
			using(IStockRecordReader reader = base.StockRecordReaderFactory.Create( brand, dataType.DataType, span))
			{
				return new jp.co.lordario.Stock.StockData(reader, supplementNoneTrade, useAdjustValue);
			}
		}
	}
}
