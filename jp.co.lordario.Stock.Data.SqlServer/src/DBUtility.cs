/*
 * Runs delete and read commands for stock price rows against one SqlConnection supplied by the
 * caller. The delete overloads all funnel into the per-span or per-brand-span form. That form
 * builds the SQL from the table name given by TableNameService and the span's start and end dates,
 * then sends it through ExecuteNoneQuery. The two GetDistributeRecordAry methods call stored
 * procedures and turn each row into a DistributeStockRecord wrapping a StockRecord. Every method
 * opens the shared connection if it is closed; the delete path leaves it open afterwards, while
 * both read paths close it before returning.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Distribute;
using System.Collections;
namespace jp.co.lordario.Stock.Data.SqlServer
{

	public class DBUtility
	{
		/// <summary>
		/// Shared by every method and owned by the caller; nothing here disposes it.
		/// </summary>
		SqlConnection _con;
		public DBUtility(SqlConnection con){
			if(con == null){
				throw new ArgumentNullException("con");
			}
			this._con = con;
		}

		void ExecuteNoneQuery(string commandText, params SqlParameter[] parameters){
			if(commandText == null)
				throw new ArgumentNullException("commandText");
			if(commandText == string.Empty)
				throw new ArgumentException("param is empty","commandText");
			using(SqlCommand command = new SqlCommand(commandText,this._con)){
				// SqlCommand's default timeout is 30 seconds, so with a connection timeout of 240
				// the command gets 240 seconds.
				command.CommandTimeout = Math.Max(command.CommandTimeout,this._con.ConnectionTimeout);
				if(parameters != null)
					command.Parameters.AddRange(parameters);
				if (command.Connection.State == ConnectionState.Closed) {
					command.Connection.Open();
				}
				command.ExecuteNonQuery();	
			}
		}

		public void DeleteStockData(StockDataType dataType,DateTime marketDate){
			this.DeleteStockData(dataType,new DateSpan(marketDate,marketDate));
		}
		public void DeleteStockData(StockDataType dataType,DateSpan span){
			// Only this span overload checks the timeout; with the Math.Max above, it gives span
			// deletes a command timeout of at least 240 seconds.
			if(this._con.ConnectionTimeout < 240){
				throw new InvalidOperationException("DB Connect Time must be over 240sec");
			}
			// Both bounds are inclusive, so a DateSpan whose start and end are the same day
			// deletes exactly that day.
			string commandText = string.Format("delete from {0} where marketDate >= '{1:yyyy/MM/dd}' and marketDate <= '{2:yyyy/MM/dd}'",TableNameService.GetStockDataTableName(dataType),span.Start,span.End);
			this.ExecuteNoneQuery(commandText);
		}
		
		public void DeleteStockData(StockDataType dataType,Brand brand,DateTime marketDate) {
			this.DeleteStockData(dataType,brand,new DateSpan(marketDate,marketDate));
		}
		
		public void DeleteStockData(StockDataType dataType,Brand brand,DateSpan span){
			if(dataType == null){
				throw new ArgumentNullException("dataType");
			}
			if(brand == null){
				throw new ArgumentNullException("brand");
			}
			string commandText = string.Format("delete from {0} where brandID=@brandID and marketDate >= '{1:yyyy/MM/dd}' and marketDate <= '{2:yyyy/MM/dd}'",TableNameService.GetStockDataTableName(dataType),span.Start,span.End);
			// A null BrandID is sent as DBNull instead of being left unset.
			this.ExecuteNoneQuery(commandText,new SqlParameter("@brandID",(object)brand.BrandID ?? DBNull.Value));
		}
		
		public void DeleteStockData(StockDataType dataType,BrandCollection brands,DateSpan span){
			if(brands == null){
				throw new ArgumentNullException("brands");
			}
			// Each brand runs its own delete command and no transaction spans them, so a failure
			// midway keeps the deletions already done.
			foreach(Brand each in brands){
				this.DeleteStockData(dataType,each,span);
			}
		}

		public void DeleteStockData(StockDataType dataType,BrandCollection brands,DateTime marketDate){
			this.DeleteStockData(dataType,brands,new DateSpan(marketDate,marketDate));
		}
		

		public DistributeStockRecord[] GetDistributeRecordAry(DateTime marketDate,StockDataType dataType){
			using(SqlCommand command = new SqlCommand()){
				command.CommandTimeout = 180;
				command.Connection = this._con;
				command.CommandType = CommandType.StoredProcedure;
				command.CommandText = "GetADayStockRecordList";
				// Only the first character of the DataType value's string form is sent as
				// @dataType.
				command.Parameters.AddWithValue("@dataType",dataType.DataType.ToString()[0].ToString());
				command.Parameters.AddWithValue("@marketDate",marketDate);
				if (this._con.State == ConnectionState.Closed) 
					this._con.Open();
				try{
					ArrayList list = new ArrayList(6000);
					// CloseConnection closes the connection when the reader is disposed, so the
					// finally block normally finds it already closed.
					using(SqlDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection)){
						object[] objAry = new object[reader.FieldCount];
						while(reader.Read()){
							reader.GetValues(objAry);
							// Column layout: 0 to 2 strings, 3 the market date, 4 to 9 doubles, 10
							// the capital move flag; a direct cast throws InvalidCastException on
							// DBNull or a different column type.
							list.Add(
								new DistributeStockRecord(
									new StockRecord((DateTime)objAry[3],(double)objAry[4],(double)objAry[5],(double)objAry[6],(double)objAry[7],(double)objAry[8],(double)objAry[9],(EnumCapitalMoveFlag)objAry[10])
									,(string)objAry[0],(string)objAry[1],(string)objAry[2],dataType
								)
							);
						}
						DistributeStockRecord[] ary = new DistributeStockRecord[list.Count];
						list.CopyTo(ary);
						return ary;
					}
				} 
				finally {
					if (this._con.State == ConnectionState.Open)
						this._con.Close();
				}
			}
		}
		public DistributeStockRecord[] GetDistributeRecordAry(DateTime marketDate,BrandCollection brandList,StockDataType dataType){
			if(brandList == null){
				throw new ArgumentNullException("brandList");
			}
			if(dataType == null){
				throw new ArgumentNullException("dataType");
			}
			using(SqlCommand command = new SqlCommand()){
				command.Connection = this._con;
				command.CommandType = CommandType.StoredProcedure;
				command.CommandText = "GetADayStockRecord";
				command.Parameters.AddWithValue("@dataType",dataType.DataType.ToString()[0].ToString());
				command.Parameters.AddWithValue("@marketDate",marketDate);
				// One parameter object is reused for every brand; only its value changes.
				SqlParameter param = command.Parameters.Add("@brandID",SqlDbType.NChar,5);
				ArrayList list = new ArrayList(brandList.Count);
				if (this._con.State == ConnectionState.Closed) 
					this._con.Open();
				try{
					foreach(Brand brand in brandList){
						param.Value = brand.BrandID;
						// Each reader is closed before the next ExecuteReader, because a
						// connection allows only one open reader unless multiple active result
						// sets are enabled.
						SqlDataReader reader = command.ExecuteReader();
						object[] objAry = new object[reader.FieldCount];
						// Only the first row per brand is taken and brands with no row are
						// skipped, so the result can be shorter than brandList; columns 0 to 2 use
						// ToString, so DBNull there becomes an empty string.
						if(reader.Read()){
							reader.GetValues(objAry);
							list.Add(
							new DistributeStockRecord(
								new StockRecord((DateTime)objAry[3],(double)objAry[4],(double)objAry[5],(double)objAry[6],(double)objAry[7],(double)objAry[8],(double)objAry[9],(EnumCapitalMoveFlag)objAry[10])
								,objAry[0].ToString(),objAry[1].ToString(),objAry[2].ToString(),dataType
								)
							);
						}
						reader.Close();
					}

					DistributeStockRecord[] ary = new DistributeStockRecord[list.Count];
					list.CopyTo(ary);
					return ary;
				} finally {
					// Closes the connection regardless of its state when the method began.
					this._con.Close();
				}
			}
		}
	}
}
