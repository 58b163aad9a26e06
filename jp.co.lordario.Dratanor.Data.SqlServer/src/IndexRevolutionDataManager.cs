/*
 * Moves index data between SQL Server stored procedures and IndexRevolutionDataSet. It saves
 * changed rows in bulk and reads by date span, by date and starting brand, by single brand, and by
 * paging to the next or previous brand, and it lists the available dates. Every read fills the
 * dataset through a DataTableMapping from GetDataSetTableMap, which routes the result set named
 * IndexRevolutionData into ds.ExtractedData and renames its columns. All members share one
 * SqlConnection: adapter calls open and close it themselves when it is closed, while GetDateList
 * opens it explicitly and closes it before returning.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlTypes;

using jp.co.lordario;
using jp.co.lordario.Dratanor;
using jp.co.lordario.Dratanor.IndexRevolution;

namespace jp.co.lordario.Dratanor.Data.SqlServer
{
	/// <summary>
	/// データベースに取り込むデータを格納した IndexRevolutionDataSet;
	/// を提供したり、IndexRevolutionDataSet をデータベースに反映したりする.
	/// </summary>
	public class IndexRevolutionDataManager : IIndexRevolutionDataManager
	{
		/// <summary>
		/// Upper bound on maxCount for the date-and-brand reads, which accept 1 through this value.
		/// It is a mutable static, so a change applies to every instance.
		/// </summary>
		public static int MAX_SELECT_RECORD_COUNT = 50;

		#region 内部管理用
		private SqlConnection _con;
		#endregion


		#region コントラクタ
		public IndexRevolutionDataManager(SqlConnection con)
		{
			if(con == null) {
				throw new ArgumentNullException("con");
			}
			_con = con;
		}
		#endregion

		#region IIndexRevolutionDataManager メンバ
		/// <summary>
		/// 与えられたデータセットを元に、データベースを更新する。
		/// 何かエラーが発生した場合は SqlException が Throw される。
		/// </summary>
		/// <param name="ds">更新するデータセット</param>
		/// <returns>影響を受けた行数</returns>
		public int UpdateDataSet(IndexRevolutionDataSet ds)
		{
			// Saves every added or modified row of ds.ExtractedData and returns the count the
			// adapter reports as affected. No delete command is set, so the adapter raises an
			// error if any row is marked deleted.
			if(ds == null) {
				throw new ArgumentNullException("ds");
			}

			// データベース連携用の DataAdapter オブジェクト取得
			using(SqlDataAdapter adapter = new SqlDataAdapter()) {

				// がらんとした UpdateCommand と InsertCommand を作る
				using(SqlCommand insertCommand = new SqlCommand("AddIndexData",_con)) {
					insertCommand.CommandType = CommandType.StoredProcedure;

					// Each parameter reads the row column named in its fourth argument. The widths
					// fix the stored forms: BrandID is 5 fixed characters, BrandCode 4 and
					// MarketCode 1.
					insertCommand.Parameters.Add("@marketDate",SqlDbType.DateTime, 8,"MarketDate");
					insertCommand.Parameters.Add("@brandID",SqlDbType.NChar,5,"BrandID");
					insertCommand.Parameters.Add("@brandCode",SqlDbType.NChar,4,"BrandCode");
					insertCommand.Parameters.Add("@brandName",SqlDbType.NVarChar,64,"BrandName");
					insertCommand.Parameters.Add("@marketCode",SqlDbType.NChar,1,"MarketCode");
					insertCommand.Parameters.Add("@marketName",SqlDbType.NVarChar,32,"MarketName");
					insertCommand.Parameters.Add("@closePrice",SqlDbType.Float, 8,"ClosePrice");
					insertCommand.Parameters.Add("@beforeRate",SqlDbType.Float, 8,"BeforeRate");
					insertCommand.Parameters.Add("@volume",SqlDbType.Float, 8,"Volume");
					insertCommand.Parameters.Add("@volumeRate",SqlDbType.Float, 8,"VolumeRate");
					insertCommand.Parameters.Add("@beforeHighRate",SqlDbType.Float, 8,"beforeHighRate");
					insertCommand.Parameters.Add("@beforeLowRate",SqlDbType.Float, 8,"beforeLowRate");
					insertCommand.Parameters.Add("@mTrend",SqlDbType.Int, 4,"MTrend");
					insertCommand.Parameters.Add("@mLineDays",SqlDbType.Int, 4,"MLineDays");
					insertCommand.Parameters.Add("@mRnF",SqlDbType.Float, 8,"MRnF");
					insertCommand.Parameters.Add("@gFluc",SqlDbType.Float, 8,"GFluc");
					insertCommand.Parameters.Add("@sBrisk",SqlDbType.Float, 8,"SBrisk");
					insertCommand.Parameters.Add("@mBrisk",SqlDbType.Float, 8,"MBrisk");
					insertCommand.Parameters.Add("@beforeSBrisk",SqlDbType.Float, 8,"BeforeSBrisk");
					insertCommand.Parameters.Add("@beforeMBrisk",SqlDbType.Float, 8,"BeforeMBrisk");
					insertCommand.Parameters.Add("@maxMBrisk",SqlDbType.Float, 8,"MaxMBrisk");
					insertCommand.Parameters.Add("@mBriskReduce",SqlDbType.Float, 8,"MBriskReduce");
					insertCommand.Parameters.Add("@mDiss",SqlDbType.Float, 8,"MDiss");
					insertCommand.Parameters.Add("@lDiss",SqlDbType.Float, 8,"LDiss");
					insertCommand.Parameters.Add("@brandAttribute",SqlDbType.Int,4,"BrandAttribute");

					adapter.UpdateCommand = insertCommand;
					// Added and modified rows both run AddIndexData, so the same call is made
					// whether or not a row is new.
					adapter.InsertCommand = insertCommand;

					// データセットの更新を上記のコマンドを使用して実行する。
					return adapter.Update(ds,ds.ExtractedData.TableName);
				}
			}
		}

		/// <summary>
		/// Creates an empty dataset and fills it through GetDataSet(ds, span).
		/// </summary>
		public IndexRevolutionDataSet GetDataSet(DateSpan span) {
			IndexRevolutionDataSet ds = new IndexRevolutionDataSet();
			this.GetDataSet(ds,span);			
			return ds;
		}

		/// <summary>
		/// Reads rows for one market date starting from startBrandCode. maxCount is passed to the
		/// procedure as a parameter, not to Fill.
		/// </summary>
		public IndexRevolutionDataSet GetDataSet(DateTime marketDate,string startBrandCode,int maxCount) {
			if(startBrandCode == null) {
				throw new ArgumentNullException("startBrandCode");
			}

			// Trim makes whitespace-only codes fail here as well as the empty string.
			if(startBrandCode.Trim() == string.Empty) {
				throw new ArgumentException("param is empty","startBrandCode");
			}

			// With the default limit of 50, values 1 through 50 pass, while 0 or 51 throws before
			// any database call.
			if(maxCount < 1 || maxCount > MAX_SELECT_RECORD_COUNT) {
				throw new ArgumentOutOfRangeException("maxCount",maxCount, String.Format("取得件数は{0}～{1}を指定してください。",1,MAX_SELECT_RECORD_COUNT));
			}

			IndexRevolutionDataSet ds = new IndexRevolutionDataSet();
				using(SqlDataAdapter adpt = new SqlDataAdapter("GetIndexDataByDateAndBrand",_con)) {
					adpt.SelectCommand.CommandType = CommandType.StoredProcedure;
					SqlParameter pMarketDate = adpt.SelectCommand.Parameters.Add("@marketDate",SqlDbType.DateTime);
					// The code is sent as 4 fixed characters, the same width BrandCode has when
					// saving.
					SqlParameter pBrandCode = adpt.SelectCommand.Parameters.Add("@startBrandCode",SqlDbType.NChar,4);
					SqlParameter pMaxCount = adpt.SelectCommand.Parameters.Add("@maxCount",SqlDbType.Int);
					
					pMarketDate.Value = marketDate;
					pBrandCode.Value = startBrandCode;
					pMaxCount.Value = maxCount;

					// Fill below uses IndexRevolutionData as the source name, and this mapping
					// redirects that result into ds.ExtractedData with renamed columns.
					adpt.TableMappings.Add(GetDataSetTableMap("IndexRevolutionData",ds.ExtractedData.TableName));
					adpt.Fill(ds,"IndexRevolutionData");
				}
			return ds;
		}

		// 2004/5/13 合併パッチプロジェクト対応 marketCode を指定する様に変更
		public IndexRevolutionDataSet GetDataSet(DateTime marketDate,string startBrandCode,string marketCode,int maxCount) {
			// Same checks and query as the overload above, plus @marketCode sent as one fixed
			// character. marketCode itself is not checked.
			if(startBrandCode == null) {
				throw new ArgumentNullException("startBrandCode");
			}

			if(startBrandCode.Trim() == string.Empty) {
				throw new ArgumentException("param is empty","startBrandCode");
			}

			if(maxCount < 1 || maxCount > MAX_SELECT_RECORD_COUNT) {
				throw new ArgumentOutOfRangeException("maxCount",maxCount, String.Format("取得件数は{0}～{1}を指定してください。",1,MAX_SELECT_RECORD_COUNT));
			}

			IndexRevolutionDataSet ds = new IndexRevolutionDataSet();
			using(SqlDataAdapter adpt = new SqlDataAdapter("GetIndexDataByDateAndBrand",_con)) {
				adpt.SelectCommand.CommandType = CommandType.StoredProcedure;
				SqlParameter pMarketDate = adpt.SelectCommand.Parameters.Add("@marketDate",SqlDbType.DateTime);
				SqlParameter pBrandCode = adpt.SelectCommand.Parameters.Add("@startBrandCode",SqlDbType.NChar,4);
				SqlParameter pMaxCount = adpt.SelectCommand.Parameters.Add("@maxCount",SqlDbType.Int);
				SqlParameter pMarketCode = adpt.SelectCommand.Parameters.Add("@marketCode",SqlDbType.NChar,1);
					
				pMarketDate.Value = marketDate;
				pBrandCode.Value = startBrandCode;
				pMaxCount.Value = maxCount;
				pMarketCode.Value = marketCode;

				adpt.TableMappings.Add(GetDataSetTableMap("IndexRevolutionData",ds.ExtractedData.TableName));
				adpt.Fill(ds,"IndexRevolutionData");
			}
			return ds;
		}

		// 2004/5/13 合併パッチプロジェクト対応 ここから
		public IndexRevolutionDataSet GetDataSet(DateTime marketDate, string brandID) {
			// Reads the row for one brand ID on one market date through
			// GetSingleIndexRevolutionData. The ID is sent as 5 fixed characters, matching BrandID
			// when saving.
			if(brandID == null) {
				throw new ArgumentNullException("brandCode");
			}

			IndexRevolutionDataSet ds = new IndexRevolutionDataSet();
			using(SqlDataAdapter adpt = new SqlDataAdapter("GetSingleIndexRevolutionData", _con)) {
				adpt.SelectCommand.CommandType = CommandType.StoredProcedure;
				adpt.SelectCommand.Parameters.Add("@marketDate", SqlDbType.DateTime).Value = marketDate;
				adpt.SelectCommand.Parameters.Add("@brandID", SqlDbType.NChar, 5).Value = brandID;
				adpt.TableMappings.Add(GetDataSetTableMap("IndexRevolutionData",ds.ExtractedData.TableName));
				adpt.Fill(ds, "IndexRevolutionData");
			}
			return ds;
		}
		// 2004/5/13 ここまで

		public IndexRevolutionDataSet GetNextDataSet(DateTime marketDate,string currentBrandCode,int maxCount) {
			// Overloads without a market code pass null for it. All four paging methods forward to
			// the private GetNextDataSet and differ only in the direction flag.
			return GetNextDataSet(marketDate,currentBrandCode,null,maxCount,false);
		}

		// 2004/5/13 合併パッチプロジェクト対応 marketCode 指定可能に
		public IndexRevolutionDataSet GetNextDataSet(DateTime marketDate,string currentBrandCode,string marketCode,int maxCount) {
			return GetNextDataSet(marketDate,currentBrandCode,marketCode,maxCount,false);
		}

		/// <summary>
		/// Previous-page variant, with prev set to true.
		/// </summary>
		public IndexRevolutionDataSet GetPrevDataSet(DateTime marketDate,string currentBrandCode,int maxCount) {
			return GetNextDataSet(marketDate,currentBrandCode,null,maxCount,true);
		}

		// 2004/5/13 合併パッチプロジェクト対応 marketCode 指定可能に
		public IndexRevolutionDataSet GetPrevDataSet(DateTime marketDate,string currentBrandCode,string marketCode,int maxCount) {
			return GetNextDataSet(marketDate,currentBrandCode,marketCode,maxCount,true);
		}

		
		/// <summary>
		/// Fills the caller's dataset with GetIndexDataBySpan rows for span.Start through span.End.
		/// Rows already in ds stay, and a null ds throws first.
		/// </summary>
		public void GetDataSet(IndexRevolutionDataSet ds, DateSpan span) {
			if(ds == null) {
				throw new ArgumentNullException("ds");
			}

			// データベース連携用の DataAdapter オブジェクト取得
			using(SqlDataAdapter adapter = new SqlDataAdapter("GetIndexDataBySpan",_con)) {
				adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
				SqlParameter pStart = adapter.SelectCommand.Parameters.Add("@startDate",SqlDbType.DateTime);
				SqlParameter pLast = adapter.SelectCommand.Parameters.Add("@lastDate",SqlDbType.DateTime);

				pStart.Value = span.Start;
				pLast.Value = span.End;
				
				adapter.TableMappings.Add(GetDataSetTableMap("IndexRevolutionData",ds.ExtractedData.TableName));
				adapter.Fill(ds,"IndexRevolutionData");

			}
		}

		/// <summary>
		/// 単純に全て返している。
		/// </summary>
		public DateTime[] GetDateList(int maxCount) {
			// Keeps the last maxCount entries. With 8 dates and maxCount 5, copying starts at
			// index 3 and returns entries 3 to 7. A maxCount at or above the count returns the
			// full array unchanged.
			DateTime[] dt = GetDateList();
			if(dt.Length <= maxCount) {
				return dt;
			}
			else {
				DateTime[] result = new DateTime[maxCount];
				Array.Copy(dt,dt.Length-maxCount,result,0,maxCount);
				return result;
			}
		}

		/// <summary>
		/// 現在マネージしているデータの取得可能日時を返す。
		/// 単純に全て返している。
		/// </summary>
		public DateTime[] GetDateList() {
			// Lists every date GetIndexDataDateList returns, in procedure order. Unlike the
			// extracted-data list, this call sends no version parameter.
			using(SqlCommand selectCmd = new SqlCommand("GetIndexDataDateList",_con)) {
				selectCmd.CommandType = CommandType.StoredProcedure;
				// The reader needs an open connection, so it is opened here. The finally block
				// closes it even if reading fails, and CloseConnection closes it when the reader
				// closes.
				selectCmd.Connection.Open();
				try {
					SqlDataReader reader = selectCmd.ExecuteReader(CommandBehavior.CloseConnection);
					ArrayList list = new ArrayList();
					while(reader.Read()) {
						list.Add(reader.GetDateTime(0));
					}
					DateTime[] dates = new DateTime[list.Count];
					list.CopyTo(dates);
					return dates;
				}
				finally {
					selectCmd.Connection.Close();
				}
			}
		}
		#endregion

		#region Private Method

		/// <summary>
		/// Builds a new mapping on every call, because a DataTableMapping can belong to only one
		/// adapter's mapping collection. It maps srcTable to dataSetTable and renames the 24
		/// camelCase result columns to the dataset's names, so a column added to a procedure must
		/// be mapped here to reach its dataset column.
		/// </summary>
		private DataTableMapping GetDataSetTableMap(string srcTable, string dataSetTable) {
			if(srcTable == null) {
				throw new ArgumentNullException("srcTabale");
			}

			if(dataSetTable == null) {
				throw new ArgumentNullException("dataSetTable");
			}

			DataTableMapping mapping = new DataTableMapping(srcTable, dataSetTable);
			mapping.ColumnMappings.Add("marketDate","MarketDate");
			mapping.ColumnMappings.Add("brandID","BrandID");
			mapping.ColumnMappings.Add("brandCode","BrandCode");
			mapping.ColumnMappings.Add("brandName","BrandName");
			mapping.ColumnMappings.Add("marketCode","MarketCode");
			mapping.ColumnMappings.Add("marketName","MarketName");
			mapping.ColumnMappings.Add("closePrice", "ClosePrice");
			mapping.ColumnMappings.Add("beforeRate", "BeforeRate");
			mapping.ColumnMappings.Add("volume", "Volume");
			mapping.ColumnMappings.Add("volumeRate", "VolumeRate");
			mapping.ColumnMappings.Add("beforeHighRate", "BeforeHighRate");
			mapping.ColumnMappings.Add("beforeLowRate", "BeforeLowRate");
			mapping.ColumnMappings.Add("mTrend", "MTrend");
			mapping.ColumnMappings.Add("mLineDays", "MLineDays");
			mapping.ColumnMappings.Add("mRnF", "MRnF");
			mapping.ColumnMappings.Add("gFluc", "GFluc");
			mapping.ColumnMappings.Add("sBrisk", "SBrisk");
			mapping.ColumnMappings.Add("mBrisk", "MBrisk");
			mapping.ColumnMappings.Add("beforeSBrisk", "BeforeSBrisk");
			mapping.ColumnMappings.Add("beforeMBrisk", "BeforeMBrisk");
			mapping.ColumnMappings.Add("maxMBrisk", "MaxMBrisk");
			mapping.ColumnMappings.Add("mBriskReduce", "MBriskReduce");
			mapping.ColumnMappings.Add("mDiss", "MDiss");
			mapping.ColumnMappings.Add("lDiss", "LDiss");
			
			return mapping;
		}

		/// <summary>
		/// Pages from currentBrandCode on marketDate through GetNextOrPrevIndexData, with prev
		/// choosing the direction. Here maxCount is not range-checked and limits rows through Fill
		/// rather than through a procedure parameter.
		/// </summary>
		private IndexRevolutionDataSet GetNextDataSet(DateTime marketDate,string currentBrandCode,string marketCode,int maxCount, bool prev) {
			if(currentBrandCode == null) {
				throw new ArgumentNullException("currentBrandCode");
			}

			if(currentBrandCode.Trim() == string.Empty) {
				throw new ArgumentException("param is empty","currentBrandCode");
			}

			IndexRevolutionDataSet ds = new IndexRevolutionDataSet();
			using(SqlDataAdapter adpt = new SqlDataAdapter("GetNextOrPrevIndexData",_con)) {
				adpt.SelectCommand.CommandType = CommandType.StoredProcedure;
				SqlParameter pMarketDate = adpt.SelectCommand.Parameters.Add("@marketDate",SqlDbType.DateTime);
				SqlParameter pCurrentBrandCode = adpt.SelectCommand.Parameters.Add("@currentBrandCode",SqlDbType.NChar,4);
				SqlParameter pNextOrPrev = adpt.SelectCommand.Parameters.Add("@nextOrPrev",SqlDbType.NChar,1);
				SqlParameter pMarketCode = adpt.SelectCommand.Parameters.Add("@marketCode",SqlDbType.NChar,1);

				pMarketDate.Value = marketDate;
				pCurrentBrandCode.Value = currentBrandCode;
				pMarketCode.Value = marketCode;
				// The direction travels as a single character: 'p' for previous, 'n' for next.
				pNextOrPrev.Value = prev ? 'p' : 'n';

				adpt.TableMappings.Add(GetDataSetTableMap("IndexRevolutionData",ds.ExtractedData.TableName));
				// Fill starts at record 0 and keeps at most maxCount records. ADO.NET treats a
				// maxRecords of 0 as no limit, so a maxCount of 0 returns every row the procedure
				// yields.
				adpt.Fill(ds,0,maxCount,"IndexRevolutionData");
			}

			return ds;
		}
		#endregion
	}
}
