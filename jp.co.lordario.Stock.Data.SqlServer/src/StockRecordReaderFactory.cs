using System;
using System.Data.SqlClient;
using jp.co.lordario;

namespace jp.co.lordario.Stock.Data.SqlServer
{
	/// <summary>
	///SqlServerを使って、<see cref="IStockRecordReader"/>実装クラス<see cref="StockRecordReader"/>
	///のインスタンスを作成する機能を提供します。
	/// </summary>
	internal class StockRecordReaderFactory : IStockRecordReaderFactory
	{
		/// <summary>
		/// One connection is shared by every reader this factory makes, so only one reader can have
		/// it open at a time.
		/// </summary>
		readonly SqlConnection _con = null;
		
		/// <summary>
		/// <see cref="StockRecordReaderFactory"/>クラスを初期化します。
		/// </summary>
		/// <param name="con">データソースに接続するための<see cref="SqlConnection"/></param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="con"/>がnull参照です。
		/// </exception>
		public StockRecordReaderFactory(SqlConnection con)
		{
			if(con == null)
			{
				throw new ArgumentNullException("con");
			}
			_con = con;
		}

		/// <summary>
		/// <see cref="IStockRecordReader"/>実装クラスを作成します。
		/// </summary>
		/// <param name="brand">処理の対象となる銘柄</param>
		/// <param name="dataType">処理の対象となる株価データ</param>
		/// <param name="span">処理の対象となる期間</param>
		/// <returns>新しい<see cref="IStockRecordReader"/>実装クラスのインスタンス</returns>
		public IStockRecordReader Create(Brand brand, EnumStockDataType dataType, DateSpan span)
		{
			// Creating the reader runs the query at once and holds the connection open until the
			// reader ends or is disposed.
			return new StockRecordReader(_con,brand,dataType,span);
		}

		/// <summary>
		/// データソース名を取得します。
		/// </summary>
		public string DataSource
		{
			get
			{
				return _con.DataSource;
			}
		}
	}
}
