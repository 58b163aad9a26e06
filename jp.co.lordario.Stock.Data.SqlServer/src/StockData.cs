/*
 * Loads a brand's stock records for a date span from SQL Server through the SelectStockData
 * procedure. The constructor closes the given connection if it is open and keeps it in _sqlCon
 * only while Init runs. FillData opens that connection, turns each row into a StockRecord scaled
 * by the brand's units, and closing the reader also closes the connection.
 */
using System;
using System.Data.SqlClient;
using jp.co.lordario;
namespace jp.co.lordario.Stock.Data.SqlServer
{
	[Serializable]
	public class StockData : jp.co.lordario.Stock.StockDataBase
	{
		/// <summary>
		/// Defaults supplementNoneTrade and useAdjustValue to true.
		/// </summary>
		public StockData(SqlConnection con , Brand brand , StockDataType dataType , DateSpan span ):this(con,brand , dataType,span,true,true)
		{
		}
		SqlConnection  _sqlCon = null;
		public StockData(SqlConnection con ,Brand brand, StockDataType dataType ,DateSpan span , bool supplementNoneTrade , bool useAdjustValue):base(brand , dataType , span,supplementNoneTrade,useAdjustValue)
		{
			if(con == null)throw new ArgumentNullException("con");
			if(con.State == System.Data.ConnectionState.Open)
			{
				con.Close();
			}
			_sqlCon = con;
			this.Init();
			_sqlCon = null;

		}


		protected override void  FillData()
		{
			using(SqlCommand cmd = this.CreateSelectCommand())
			{
				cmd.Connection = _sqlCon;
				if(cmd.Connection.State == System.Data.ConnectionState.Closed)
				{
					cmd.Connection.Open();
				}
				SqlDataReader reader = cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
				try
				{
					object[] tempArray = new object[reader.FieldCount];
					while(reader.Read())
					{
						//ひとつ目がstockBrandIDなので無視
						reader.GetValues(tempArray);
						// Each unboxing cast needs the column's exact type, or it throws
						// InvalidCastException. Columns 2 to 5 are prices times PriceUnit (1500
						// with unit 0.1 gives 150), column 6 is volume times VolumeUnit, and
						// column 7 is kept unscaled.
						_items.Add(new StockRecord((DateTime)tempArray[1],((double)tempArray[2])*_brand.PriceUnit , ((double)tempArray[3])*_brand.PriceUnit,((double)tempArray[4])*_brand.PriceUnit,((double)tempArray[5])*_brand.PriceUnit,((double)tempArray[6])*_brand.VolumeUnit,(double)tempArray[7] , (EnumCapitalMoveFlag)tempArray[8]));
					}
				}
				finally
				{
					reader.Close();
				}
			}
		}
		SqlCommand CreateSelectCommand()
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandText = "EXEC SelectStockData @brandID, @dataType, @startDate, @endDate";
			SqlParameter pStartDate = new SqlParameter("@startDate",System.Data.SqlDbType.DateTime);
			SqlParameter pDataType = new SqlParameter("@dataType" , System.Data.SqlDbType.NChar , 1);
			SqlParameter pEndDate = new SqlParameter("@endDate" , System.Data.SqlDbType.DateTime);
			SqlParameter pBrandID = new SqlParameter("@brandID" , System.Data.SqlDbType.NChar ,5);
			cmd.Parameters.Add(pStartDate);
			cmd.Parameters.Add(pEndDate);
			cmd.Parameters.Add(pBrandID);
			cmd.Parameters.Add(pDataType);
			pStartDate.Value = this.Span.DateSpan.Start;
			pEndDate.Value = this.Span.DateSpan.End;
			pBrandID.Value = this.Brand.BrandID;
			// Only the table name's first character is sent, to fit the one-character NChar
			// parameter. Parameters bind by name, so the order they are added need not match the
			// EXEC text.
			pDataType.Value = TableNameService.GetStockDataTableName(_dataType)[0].ToString();

			return cmd;

		}
	}
}
