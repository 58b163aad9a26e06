/*
 * Streams index data for a date range from GetIndexdataBySpan and runs each row through the
 * inherited DoAnalyze. Only rows that pass the brand-attribute filter and get a result other than
 * NONE are kept. Each kept row lands in ExtractedData, together with an ExtractedDataEx row that
 * records its result and the inherited Condition's name and key.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

using jp.co.lordario;
using jp.co.lordario.Stock;

using jp.co.lordario.Dratanor.IndexRevolution;

namespace jp.co.lordario.Dratanor.Data.SqlServer {
	public class IndexRevolutionAnalyzerSql : IndexRevolutionAnalyzer {

		private SqlConnection _con;

		public IndexRevolutionAnalyzerSql(IndexRevolutionCondition condition
			,SqlConnection con) : base(condition) {
			if(con == null) {
				throw new ArgumentNullException("con");
			}
			_con = con;
		}

		/// <summary>
		/// Columns are read by position, so this order must match the procedure's select list, from
		/// the market date at ordinal 0 to the brand attribute at ordinal 24.
		/// </summary>
		public IndexRevolutionDataSet Extract(DateSpan span,BrandAttribute attr) {
			IndexRevolutionDataSet extractedData = new IndexRevolutionDataSet();
			using(SqlCommand cmd = new SqlCommand()) {
				
				cmd.Connection = _con;
				cmd.CommandText = "GetIndexdataBySpan";
				cmd.CommandType = CommandType.StoredProcedure;

				// Add parameters
				cmd.Parameters.Add("@startDate",SqlDbType.DateTime).Value = span.Start;
				cmd.Parameters.Add("@lastDate",SqlDbType.DateTime).Value = span.End;

				// A reader needs an open connection, so the shared connection must be closed on
				// entry.
				_con.Open();
				SqlDataReader reader = null;
				try {
					reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
					while(reader.Read()) {
						// row data を作る
						IndexRevolutionDataSet.ExtractedDataRow row = extractedData.ExtractedData.NewExtractedDataRow();
						row.MarketDate = reader.GetDateTime(0);
						row.BrandID = reader.GetString(1);
						row.BrandCode = reader.GetString(2);
						row.BrandName = reader.GetString(3);
						row.MarketCode = reader.GetString(4);
						row.MarketName = reader.GetString(5);
						row.ClosePrice = reader.GetDouble(6);
						row.BeforeRate = reader.GetDouble(7);
						row.Volume = reader.GetDouble(8);
						row.VolumeRate = reader.GetDouble(9);
						row.BeforeHighRate = reader.GetDouble(10);
						row.BeforeLowRate = reader.GetDouble(11);

						row.MTrend = reader.GetInt32(12);
						row.MLineDays = reader.GetInt32(13);
						row.MRnF = reader.GetDouble(14);
						row.GFluc = reader.GetDouble(15);
						row.SBrisk = reader.GetDouble(16);
						row.MBrisk = reader.GetDouble(17);
						row.BeforeSBrisk = reader.GetDouble(18);
						row.BeforeMBrisk = reader.GetDouble(19);
						row.MaxMBrisk = reader.GetDouble(20);
						row.MBriskReduce = reader.GetDouble(21);
						row.MDiss = reader.GetDouble(22);
						row.LDiss = reader.GetDouble(23);
						row.BrandAttribute = reader.GetInt32(24);

						// NONE disables filtering. Otherwise the flags are ANDed, so a filter of 2
						// keeps a row holding 6 (2 & 6 = 2) and drops a row holding 5 (2 & 5 = 0).
						if(attr == BrandAttribute.NONE || (((int)attr) & row.BrandAttribute) > 0) {
							EnumIndexRevolutionAnalysisType result = DoAnalyze(row);
							if(result != EnumIndexRevolutionAnalysisType.NONE) {
								extractedData.ExtractedData.AddExtractedDataRow(row);
								extractedData.ExtractedDataEx.AddExtractedDataExRow(
									row.MarketDate,row.BrandID,(int)result,
									IndexRevolutionUtil.GetAnalysisResultName(result)
									,Condition.ConditionName
									,Condition.ConditionKey);
							}
						}
					}
				}
				finally {
					// Closing the reader closes the connection through CloseConnection. If
					// ExecuteReader failed there is no reader, so the connection is closed
					// directly.
					if(reader != null) {
						reader.Close();
					}
					else {
						_con.Close();
					}
				}
			}
			return extractedData;
		}

		public IndexRevolutionDataSet Extract(DateSpan span) {
			return Extract(span,BrandAttribute.NONE);
		}
	}
}
