/*
 * Streams daily, weekly or monthly price rows for one brand and date span from the SelectStockData
 * procedure. The constructor opens the connection and starts the query at once, and each Read
 * turns one row into a StockRecord scaled by the brand's units until the rows run out, when the
 * reader and command are released.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using jp.co.lordario;

namespace jp.co.lordario.Stock.Data.SqlServer
{
	/// <summary>
	/// SqlServerを使って、<see cref="IStockRecord"/>を順に1つずつデータベースから読み出す機能を提供します。
	/// </summary>
	internal class StockRecordReader : StockRecordReaderBase
	{
		private SqlCommand	_cmd = null;
		private SqlDataReader _reader = null;
		private DateSpan _span;

		/// <summary>
		/// <see cref="StockRecordReader"/>クラスを初期化します。
		/// </summary>
		/// <param name="con">データソースに接続するための<see cref="SqlConnection"/></param>
		/// <param name="b">処理対象の銘柄情報</param>
		/// <param name="dataType">株価データタイプ</param>
		/// <param name="span">期間</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="con"/>がnull参照です。
		/// </exception>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="b"/>がnull参照です。
		/// </exception>
		/// <exception cref="ArgumentException">
		/// 株価データタイプ(<paramref name="dataType"/>)が定義されていない値です。
		/// </exception>
		public StockRecordReader(SqlConnection con, Brand b, EnumStockDataType dataType, DateSpan span) : base(b,dataType)
		{
			if(con == null)
			{
				throw new ArgumentNullException("con");
			}
			_span = span;
			Init(con);
		}

		private void Init(SqlConnection con)
		{
			_cmd = CreateSelectCommand();
			_cmd.Connection = con;
			// Open is called without checking state, so the connection must be closed when the
			// reader is created; CloseConnection then ties its closing to the reader's.
			con.Open();
			try
			{
				_reader = _cmd.ExecuteReader(CommandBehavior.CloseConnection);
			}
			catch
			{
				con.Close();
				throw;
			}
		}

		/// <summary>
		/// 登録情報取得コマンドの作成
		/// </summary>
		/// <returns></returns>
		private SqlCommand CreateSelectCommand()
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandText =    "EXEC SelectStockData @brandID, @dataType, @startDate, @endDate";

			SqlParameter startDate = new SqlParameter("@startDate",SqlDbType.DateTime);
			SqlParameter dataType = new SqlParameter("@dataType",SqlDbType.NChar,1);
			SqlParameter endDate = new SqlParameter("@endDate",SqlDbType.DateTime);
			SqlParameter brandAttribute = new SqlParameter("@brandID",SqlDbType.NChar,5);

			startDate.Value = _span.Start;
			endDate.Value = _span.End;
			brandAttribute.Value = Brand.BrandID;
			// The data type code is the first letter of the table name, e.g. DayStock gives D,
			// WeekStock W and MonthStock M.
			dataType.Value = TableNameService.GetStockDataTableName( StockDataType.Create( DataType ) )[0].ToString();

			cmd.Parameters.AddRange( new SqlParameter[] {startDate,dataType,endDate,brandAttribute});
			return cmd;
		}

		/// <summary>
		/// <see cref="IStockRecord"/>を読み出してその値を返します。
		/// </summary>
		/// <returns><see cref="IStockRecord"/>インスタンス。</returns>
		/// <exception cref="jp.co.lordario.Stock.StockException">
		/// 読み出しに失敗した場合やデータソースに何らかの問題がある場合に発生します。
		/// </exception>
		public override IStockRecord Read ()
		{
			if(_reader.Read())
			{
				// Column 0 is not read. Prices in columns 2 to 5 are multiplied by PriceUnit and
				// volume in 6 by VolumeUnit, while the adjust value in 7 is kept as stored; a
				// stored close of 150 with a PriceUnit of 10 comes back as 1500.
				return new StockRecord(_reader.GetDateTime(1),_reader.GetDouble(2)*Brand.PriceUnit,
					_reader.GetDouble(3)*Brand.PriceUnit,_reader.GetDouble(4)*Brand.PriceUnit,_reader.GetDouble(5)*Brand.PriceUnit,
					_reader.GetDouble(6)*Brand.VolumeUnit,_reader.GetDouble(7),(EnumCapitalMoveFlag)_reader.GetInt32(8));
			}
			else
			{
				// Closing the reader also closes the connection; _cmd is set to null so Dispose
				// does not dispose it a second time.
				_reader.Close();
				_cmd.Dispose();
				_cmd = null;
			
				return null;
			}
		}
		
		/// <summary>
		/// 使用しているリソースを解放します。
		/// </summary>
		public override void Dispose ()
		{	
			// Closes whatever is still open and swallows any exception, so disposing after Read
			// has already cleaned up does not fail.
			try
			{
				if(_reader != null && !_reader.IsClosed)
				{
					_reader.Close();
				}
				if(_cmd != null)
				{
					_cmd.Dispose();
				}
			}
			catch
			{
			}
		}
	}
}
