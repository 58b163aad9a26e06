/*
 * Writes one stock record per call by running the UpdateStockRecord procedure through a single
 * command. The command and its parameters are built once in the constructor, and
 * AppendToDataSource only overwrites the parameter values before each run, so calls must not
 * overlap. The connection is opened on the first append and left open across calls until Dispose
 * closes it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using jp.co.lordario;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Distribute;

namespace jp.co.lordario.Stock.Data.SqlServer
{
	/// <summary>
	/// <see cref="IStockRecord"/>をデータベースに直接追加するための機能を提供します。
	/// </summary>
	public class StockDataAppender : StockDataAppenderBase , IDisposable
	{
		private SqlConnection _con;
		private SqlCommand _sqlCmd;
		private SqlParameter _brandID;
		private SqlParameter _marketDate;
		private SqlParameter _open;
		private SqlParameter _high;
		private SqlParameter _low;
		private SqlParameter _close;
		private SqlParameter _volume;
		private SqlParameter _adjust;
		private SqlParameter _flag;
		private SqlParameter _dataType;
		/// <summary>
		/// <see cref="StockDataAppender"/>クラスを初期化します。
		/// </summary>
		/// <param name="sqlConnection">追加対象のデータソースに接続するための<see cref="SqlConnection"/>。</param>
		/// <param name="dataType">株価データタイプ</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="sqlConnection"/>がnull参照です。
		/// </exception>
		/// <seealso cref="SqlConnection"/>
		public StockDataAppender( SqlConnection sqlConnection, StockDataType dataType)  : base ( dataType )
		{
			if(sqlConnection == null)
			{
				throw new ArgumentNullException("sqlConnection");
			}
			_con = sqlConnection; 
			// Parameters are bound by name, so @dataType coming first in the text but being added
			// last does not matter.
			_sqlCmd = new SqlCommand("EXEC UpdateStockRecord @dataType, @brandID,@marketDate,@openPrice,@highPrice,@lowPrice,@closePrice,@volume,@adjust,@flag",_con);
			_brandID = _sqlCmd.Parameters.Add("@brandID",SqlDbType.NChar,5);
			_marketDate = _sqlCmd.Parameters.Add("@marketDate",SqlDbType.DateTime);
			_open = _sqlCmd.Parameters.Add("@openPrice",SqlDbType.Float);
			_high = _sqlCmd.Parameters.Add("@highPrice",SqlDbType.Float);
			_low = _sqlCmd.Parameters.Add("@lowPrice",SqlDbType.Float);
			_close = _sqlCmd.Parameters.Add("@closePrice",SqlDbType.Float);
			_volume = _sqlCmd.Parameters.Add("@volume",SqlDbType.Float);
			_adjust = _sqlCmd.Parameters.Add("@adjust",SqlDbType.Float);
			_flag = _sqlCmd.Parameters.Add("@flag",SqlDbType.Int);
			// No size is given; the value set for each record is a one-character string.
			_dataType = _sqlCmd.Parameters.Add("@dataType",SqlDbType.NChar);
		}
		
		/// <summary>
		/// データソースに値を保存します。
		/// 値に欠損値や<see langword="null"/>参照は存在しません。
		/// </summary>
		/// <param name="brand">保存対象の銘柄。</param>
		/// <param name="src"><see cref="IDistributeStockRecord"/>実装クラスのインスタンス。</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="src"/>または<paramref name="brand"/>が<see langword="null"/>参照です。
		/// </exception>
		protected override void AppendToDataSource( Brand brand, IDistributeStockRecord src)
		{
			if(src == null)
			{
				throw new ArgumentNullException("rec");
			}
			if(brand == null)
			{
				throw new ArgumentNullException("brand");
			}
			// brand supplies only the ID; every other value comes from src.
			_brandID.Value = brand.BrandID;
			_marketDate.Value = src.MarketDate;
			_open.Value = src.OpenPrice;
			_high.Value = src.HighPrice;
			_low.Value = src.LowPrice;
			_close.Value = src.ClosePrice;
			_volume.Value = src.Volume;
			_adjust.Value = src.AdjustValue;
			_flag.Value = (int)src.MoveFlag;
			// Sends the first letter of the data type's enum name, for example Day becomes D and
			// Week becomes W.
			_dataType.Value = src.DataType.DataType.ToString()[0].ToString();
			// Opened only when closed and not closed after the insert, so the connection stays
			// open between records until Dispose.
			if(_con.State == ConnectionState.Closed)
			{
				_con.Open();
			}
			_sqlCmd.ExecuteNonQuery();
		}

		/// <summary>
		/// データソースから指定した期間内のすべてのデータを削除します。
		/// </summary>
		/// <param name="span">削除する期間</param>
		/// <param name="dataType">株価データタイプ</param>
		/// <exception cref="NotSupportedException">
		/// このメソッドはSqlServer実装ではサポートされていない。
		/// </exception>
		public override void Delete (DateSpan span, StockDataType dataType)
		{
			throw new NotSupportedException("このメソッドはサポートされていません。");
		}

		/// <summary>
		/// データソースから指定した日付のすべてのデータを削除します。
		/// </summary>
		/// <param name="marketDate">削除する日付</param>
		/// <param name="dataType">株価データタイプ</param>
		/// <exception cref="NotSupportedException">
		/// このメソッドはSqlServer実装ではサポートされていない。
		/// </exception>
		public override void Delete( System.DateTime marketDate, StockDataType dataType)
		{
			// Forwards a one-day span to the range overload, so it throws the same
			// NotSupportedException.
			Delete(new DateSpan(marketDate,marketDate), dataType);
		}

		/// <summary>
		/// 使用しているリソースを開放します。
		/// </summary>
		public void Dispose()
		{
			// Disposes the command first and then closes the connection only if it is open; the
			// connection object itself is not disposed, since it was supplied by the caller.
			if(_sqlCmd != null)
			{
				_sqlCmd.Dispose();
			}
			if(this._con != null && this._con.State == ConnectionState.Open)
			{
				_con.Close();
			}
		}
	}
}
