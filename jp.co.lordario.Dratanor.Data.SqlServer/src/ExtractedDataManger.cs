/*
 * Reads, writes and deletes extracted analysis results in SQL Server through stored procedures,
 * and every call is scoped to the target version fixed at construction. Reads go through a
 * SqlDataAdapter whose table and column mappings rename the procedure's camelCase result columns
 * onto the DratanorExtractedDataSet table. Writes push changed rows through one procedure that
 * serves both inserts and updates. All members share one SqlConnection. The adapter-based calls
 * open and close it themselves when it is closed, while Delete and GetDateList open it explicitly
 * and close it before returning, so the connection should be closed whenever a call starts.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using jp.co.lordario;

namespace jp.co.lordario.Dratanor.Data.SqlServer
{
	public class ExtractedDataManger : IExtractedDataManager
	{
		
		#region 内部変数
		private SqlConnection _con;
		private int _targetVersion;
		#endregion

		#region コンストラクタ
		/// <summary>
		/// Defaults the target version to 1.
		/// </summary>
		public ExtractedDataManger(SqlConnection con) : this(con,1) {
		}

		public ExtractedDataManger(SqlConnection con, int targetVersion) {
			if(con == null) {
				throw new ArgumentNullException("con");
			}
			_con = con;

			// Zero and negative versions are rejected, so TargetVersion is at least 1 for the
			// object's whole life.
			if(targetVersion <= 0) {
				throw new ArgumentOutOfRangeException("targetVersion", targetVersion, "バージョンは１以上を指定してください。");

			}
			_targetVersion = targetVersion;
		}
		#endregion

		#region IExtractedDataManager メンバ
		/// <summary>
		/// Fills the caller's dataset with the rows GetDratanorExtractedDataBySpan returns for
		/// span.Start through span.End at the target version. Rows already in ds stay, and a null
		/// ds throws before any database work.
		/// </summary>
		public void GetExtractedDataSet(DratanorExtractedDataSet ds,DateSpan span) {
			if(ds == null) {
				throw new ArgumentNullException("ds");
			}

			// データベース連携用の DataAdapter オブジェクト取得
			using(SqlDataAdapter adapter = new SqlDataAdapter("GetDratanorExtractedDataBySpan", _con)) {
				adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
				SqlParameter pStart = adapter.SelectCommand.Parameters.Add("@startDate",SqlDbType.DateTime);
				SqlParameter pLast = adapter.SelectCommand.Parameters.Add("@lastDate",SqlDbType.DateTime);
				SqlParameter pVersion = adapter.SelectCommand.Parameters.Add("@version",SqlDbType.Int);

				pStart.Value = span.Start;
				pLast.Value  = span.End;
				pVersion.Value = TargetVersion;
				// The result set is filled under the source name DratanorExtractedData, the name
				// passed to Fill below, and this mapping redirects it into ds.ExtractData. Each
				// column mapping renames a result column, for example marketDate becomes
				// MarketDate, so a column added to the procedure must be mapped here to reach its
				// dataset column.
				DataTableMapping mapping = adapter.TableMappings.Add("DratanorExtractedData", ds.ExtractData.TableName);
				mapping.ColumnMappings.Add("marketDate", "MarketDate");
				mapping.ColumnMappings.Add("analysisKey", "AnalysisKey");
				mapping.ColumnMappings.Add("analysisName", "AnalysisName");
				mapping.ColumnMappings.Add("brandID", "BrandID");
				mapping.ColumnMappings.Add("brandCode", "BrandCode");
				mapping.ColumnMappings.Add("brandName","BrandName");
				mapping.ColumnMappings.Add("marketCode","MarketCode");
				mapping.ColumnMappings.Add("marketName","MarketName");
				mapping.ColumnMappings.Add("analysisResult", "AnalysisResult");
				mapping.ColumnMappings.Add("analysisResultName", "AnalysisResultName");
				mapping.ColumnMappings.Add("closePrice", "ClosePrice");
				mapping.ColumnMappings.Add("beforeRate", "BeforeRate");
				mapping.ColumnMappings.Add("volume", "Volume");
				mapping.ColumnMappings.Add("mLineDays", "MLineDays");
				mapping.ColumnMappings.Add("mRnF", "MRnF");
				mapping.ColumnMappings.Add("gFluc", "GFluc");
				mapping.ColumnMappings.Add("mDiss", "MDiss");
				mapping.ColumnMappings.Add("lDiss", "LDiss");
				mapping.ColumnMappings.Add("sBrisk", "SBrisk");
				mapping.ColumnMappings.Add("mBrisk", "MBrisk");

				// Fill opens the shared connection if it is closed and closes it again afterwards.
				adapter.Fill(ds,"DratanorExtractedData");
			}
		}

		/// <summary>
		/// Convenience overload that creates an empty dataset and fills it through the overload
		/// above.
		/// </summary>
		public DratanorExtractedDataSet GetExtractedDataSet(DateSpan span) {
			DratanorExtractedDataSet extractedData = new DratanorExtractedDataSet();
			this.GetExtractedDataSet(extractedData,span);
			return extractedData;
		}

		public void Compact(DateTime minDate) {
			throw new NotSupportedException("このメソッドはまだサポートされていません。");
		}

		/// <summary>
		/// Removes stored results between span.Start and span.End for the target version through
		/// DeleteExtractedData.
		/// </summary>
		public void Delete(DateSpan span) {
			using(SqlCommand cmd = new SqlCommand()) {
				cmd.Connection = _con;
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.CommandText = "DeleteExtractedData";

				// Add parameters
				cmd.Parameters.Add("@startDate",SqlDbType.DateTime).Value = span.Start;
				cmd.Parameters.Add("@endDate",SqlDbType.DateTime).Value = span.End;
				cmd.Parameters.Add("@version",SqlDbType.Int).Value = _targetVersion;

				try {
					// Because it opens the connection explicitly, this method needs the shared
					// connection closed on entry. The finally block closes it even when the
					// procedure fails, which leaves it ready for the next call.
					cmd.Connection.Open();
					cmd.ExecuteNonQuery();
				}
				finally {
					cmd.Connection.Close();
				}
			}
		}



		/// <summary>
		/// 与えられたデータセットを元に、データベースを更新する。
		/// 何かエラーが発生した場合は SqlException が Throw される。
		/// </summary>
		/// <param name="ds">更新するデータセット</param>
		public void UpdateExtractedDataSet(DratanorExtractedDataSet ds) {
			// A null dataset is rejected before any command is built.
			if(ds == null) {
				throw new ArgumentNullException("ds");
			}

			// データベース連携用の DataAdapter オブジェクト取得
			using(SqlDataAdapter adapter = new SqlDataAdapter()) {
				// がらんとした UpdateCommand と InsertCommand を作る
				using(SqlCommand insertCommand = new SqlCommand("AddDratanorExtractedItem",_con)) {
					insertCommand.CommandType = CommandType.StoredProcedure;

					// The fourth argument is the source column, so the adapter reloads each
					// parameter from the matching column of every changed row it saves.
					insertCommand.Parameters.Add("@marketDate",SqlDbType.DateTime, 8,"MarketDate");
					insertCommand.Parameters.Add("@analysisKey",SqlDbType.NVarChar,64,"AnalysisKey");
					insertCommand.Parameters.Add("@analysisName",SqlDbType.NVarChar,32,"AnalysisName");
					insertCommand.Parameters.Add("@brandID",SqlDbType.NChar,5,"BrandID");
					insertCommand.Parameters.Add("@brandCode",SqlDbType.NChar,4,"BrandCode");
					insertCommand.Parameters.Add("@brandName",SqlDbType.NVarChar,64,"BrandName");
					insertCommand.Parameters.Add("@marketCode",SqlDbType.NChar,1,"MarketCode");
					insertCommand.Parameters.Add("@marketName",SqlDbType.NVarChar,32,"MarketName");
					insertCommand.Parameters.Add("@analysisResult",SqlDbType.Int,4,"analysisResult");
					insertCommand.Parameters.Add("@analysisResultName",SqlDbType.NVarChar,32,"analysisResultName");
					insertCommand.Parameters.Add("@closePrice",SqlDbType.Float, 8, "closePrice");
					insertCommand.Parameters.Add("@beforeRate",SqlDbType.Float, 8, "beforeRate");
					insertCommand.Parameters.Add("@mLineDays",SqlDbType.Int,4,"mLineDays");
					insertCommand.Parameters.Add("@volume",SqlDbType.Float, 8,"volume");
					insertCommand.Parameters.Add("@mRnF",SqlDbType.Float, 8,"mRnF");
					insertCommand.Parameters.Add("@gFluc",SqlDbType.Float, 8,"gFluc");
					insertCommand.Parameters.Add("@mDiss",SqlDbType.Float, 8,"mDiss");
					insertCommand.Parameters.Add("@lDiss",SqlDbType.Float, 8,"lDiss");
					insertCommand.Parameters.Add("@sBrisk",SqlDbType.Float, 8,"sBrisk");
					insertCommand.Parameters.Add("@mBrisk",SqlDbType.Float, 8,"mBrisk");
					// The version has no source column, so this one fixed value goes with every
					// row in this update.
					insertCommand.Parameters.Add("@version",SqlDbType.Int).Value = TargetVersion;

					// One procedure serves both insert and update, so AddDratanorExtractedItem has to
					// cope with rows that already exist.
					adapter.UpdateCommand = insertCommand;
					adapter.InsertCommand = insertCommand;

					// データセットの更新を上記のコマンドを使用して実行する。
					adapter.Update(ds,ds.ExtractData.TableName);
				}
			}
		}

		/// <summary>
		/// Returns the dates GetDratanorExtractedDataDateList lists for the target version, in the
		/// order the procedure yields them. An empty result gives an empty array.
		/// </summary>
		public DateTime[] GetDateList() {
			using(SqlCommand selectCmd = new SqlCommand("GetDratanorExtractedDataDateList",_con)) {
				selectCmd.CommandType = CommandType.StoredProcedure;
				selectCmd.Parameters.Add("@version",SqlDbType.Int).Value = TargetVersion;
				selectCmd.Connection.Open();
				try {
					// CloseConnection ties the connection to the reader, and the finally block
					// also closes the connection directly, so it is closed both on return and
					// after a read failure.
					SqlDataReader reader = selectCmd.ExecuteReader(CommandBehavior.CloseConnection);
					ArrayList list = new ArrayList();
					while(reader.Read()) {
						list.Add(reader.GetDateTime(0));
					}
					// The ArrayList holds boxed dates, and CopyTo unboxes them into a typed array
					// sized to exactly the number read.
					DateTime[] dates = new DateTime[list.Count];
					list.CopyTo(dates);
					return dates;
				}
				finally {
					selectCmd.Connection.Close();
				}
			}
		}

		/// <summary>
		/// 単純に全て返している。
		/// </summary>
		public DateTime[] GetDateList(int maxCount) {
			// Keeps the last maxCount entries of the full list. With 10 dates and maxCount 3,
			// Array.Copy starts at index 7 and returns entries 7, 8 and 9. With maxCount 10 or
			// more, the full array itself is returned.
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
		/// Version fixed at construction, with no setter.
		/// </summary>
		public int TargetVersion {
			get {
				return _targetVersion;
			}
		}

		#endregion
	}
}
