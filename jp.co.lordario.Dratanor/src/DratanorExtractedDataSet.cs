/*
 * Defines a DataSet holding one table, ExtractData, with a fixed 20-column schema and a typed row
 * class whose properties read and write those columns by name. The table's NewRowFromBuilder makes
 * every row an ExtractDataRow, which is what lets callers enumerate ExtractData and treat each
 * item as that row type. A protected serialization constructor rebuilds the schema first and then
 * loads the serialised DiffGram into it.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

namespace jp.co.lordario.Dratanor
{
	/// <summary>
	/// 抽出データ（銘柄抽出の結果）
	/// 型付き DataSet（デザイナ生成ファイルが無いため、使われるメンバだけを手で書いたもの）.
	/// </summary>
	[Serializable]
	public class DratanorExtractedDataSet : DataSet
	{
		private ExtractDataDataTable _extractData;

		public DratanorExtractedDataSet()
		{
			DataSetName = "DratanorExtractedDataSet";
			_extractData = new ExtractDataDataTable();
			// The table is registered once here and kept in _extractData, so ExtractData returns
			// the same instance that ReadXml and Tables use.
			Tables.Add(_extractData);
		}

		/// <summary>
		/// リモート越しの復元: DataSet.GetObjectData が書いた DiffGram を型付きテーブルへ読む.
		/// </summary>
		protected DratanorExtractedDataSet(SerializationInfo info, StreamingContext context) : this()
		{
			// Chaining to this() creates the table and columns first; DiffGram reading fills only
			// tables already in the schema, so the names here must match the ones written.
			ReadXml(new XmlTextReader(new StringReader(info.GetString("XmlDiffGram"))), XmlReadMode.DiffGram);
		}

		public ExtractDataDataTable ExtractData
		{
			get { return _extractData; }
		}

		/// <summary>
		/// ExtractData テーブル.
		/// </summary>
		public class ExtractDataDataTable : DataTable, IEnumerable
		{
			/// <summary>
			/// Internal, so only this assembly creates the table; ExtractData is the table name
			/// that the DiffGram elements refer to.
			/// </summary>
			internal ExtractDataDataTable() : base("ExtractData")
			{
				// Column order matters: AddExtractDataRow fills the row by position through
				// ItemArray.
				Columns.Add("MarketDate", typeof(DateTime));
				Columns.Add("BrandCode", typeof(string));
				Columns.Add("BrandID", typeof(string));
				Columns.Add("MarketCode", typeof(string));
				Columns.Add("MarketName", typeof(string));
				Columns.Add("BrandName", typeof(string));
				Columns.Add("AnalysisResult", typeof(int));
				Columns.Add("AnalysisResultName", typeof(string));
				Columns.Add("ClosePrice", typeof(double));
				Columns.Add("Volume", typeof(double));
				Columns.Add("BeforeRate", typeof(double));
				Columns.Add("MLineDays", typeof(int));
				Columns.Add("MRnF", typeof(double));
				Columns.Add("GFluc", typeof(double));
				Columns.Add("MDiss", typeof(double));
				Columns.Add("LDiss", typeof(double));
				Columns.Add("SBrisk", typeof(double));
				Columns.Add("MBrisk", typeof(double));
				Columns.Add("AnalysisKey", typeof(string));
				Columns.Add("AnalysisName", typeof(string));
			}

			public int Count
			{
				get { return Rows.Count; }
			}

			/// <summary>
			/// Yields the Rows collection's DataRow objects, each an ExtractDataRow because of
			/// NewRowFromBuilder below.
			/// </summary>
			public IEnumerator GetEnumerator()
			{
				return Rows.GetEnumerator();
			}

			public ExtractDataRow AddExtractDataRow(DateTime MarketDate, string BrandCode, string BrandID, string MarketCode, string MarketName, string BrandName, int AnalysisResult, string AnalysisResultName, double ClosePrice, double Volume, double BeforeRate, int MLineDays, double MRnF, double GFluc, double MDiss, double LDiss, double SBrisk, double MBrisk, string AnalysisKey, string AnalysisName)
			{
				// NewRow goes through NewRowFromBuilder, so the cast to ExtractDataRow always
				// holds for this table.
				ExtractDataRow row = (ExtractDataRow)NewRow();
				// ItemArray assigns by position, so the argument list mirrors the column order
				// above; a value that cannot be converted to its column type throws before
				// Rows.Add.
				row.ItemArray = new object[] { MarketDate, BrandCode, BrandID, MarketCode, MarketName, BrandName, AnalysisResult, AnalysisResultName, ClosePrice, Volume, BeforeRate, MLineDays, MRnF, GFluc, MDiss, LDiss, SBrisk, MBrisk, AnalysisKey, AnalysisName };
				Rows.Add(row);
				return row;
			}

			/// <summary>
			/// Tells DataTable which row class to use when it creates typed row arrays.
			/// </summary>
			protected override Type GetRowType()
			{
				return typeof(ExtractDataRow);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new ExtractDataRow(builder);
			}
		}

		/// <summary>
		/// ExtractData の行.
		/// </summary>
		public class ExtractDataRow : DataRow
		{
			internal ExtractDataRow(DataRowBuilder builder) : base(builder)
			{
			}

			/// <summary>
			/// Getters cast the stored object directly, so reading a column that holds DBNull
			/// throws InvalidCastException.
			/// </summary>
			public DateTime MarketDate
			{
				get { return (DateTime)this["MarketDate"]; }
				set { this["MarketDate"] = value; }
			}

			public string BrandCode
			{
				get { return (string)this["BrandCode"]; }
				set { this["BrandCode"] = value; }
			}

			public string BrandID
			{
				get { return (string)this["BrandID"]; }
				set { this["BrandID"] = value; }
			}

			public string MarketCode
			{
				get { return (string)this["MarketCode"]; }
				set { this["MarketCode"] = value; }
			}

			public string MarketName
			{
				get { return (string)this["MarketName"]; }
				set { this["MarketName"] = value; }
			}

			public string BrandName
			{
				get { return (string)this["BrandName"]; }
				set { this["BrandName"] = value; }
			}

			/// <summary>
			/// The column is typed int, so the unboxing cast matches what the column stores.
			/// </summary>
			public int AnalysisResult
			{
				get { return (int)this["AnalysisResult"]; }
				set { this["AnalysisResult"] = value; }
			}

			public string AnalysisResultName
			{
				get { return (string)this["AnalysisResultName"]; }
				set { this["AnalysisResultName"] = value; }
			}

			public double ClosePrice
			{
				get { return (double)this["ClosePrice"]; }
				set { this["ClosePrice"] = value; }
			}

			public double Volume
			{
				get { return (double)this["Volume"]; }
				set { this["Volume"] = value; }
			}

			public double BeforeRate
			{
				get { return (double)this["BeforeRate"]; }
				set { this["BeforeRate"] = value; }
			}

			public int MLineDays
			{
				get { return (int)this["MLineDays"]; }
				set { this["MLineDays"] = value; }
			}

			public double MRnF
			{
				get { return (double)this["MRnF"]; }
				set { this["MRnF"] = value; }
			}

			public double GFluc
			{
				get { return (double)this["GFluc"]; }
				set { this["GFluc"] = value; }
			}

			public double MDiss
			{
				get { return (double)this["MDiss"]; }
				set { this["MDiss"] = value; }
			}

			public double LDiss
			{
				get { return (double)this["LDiss"]; }
				set { this["LDiss"] = value; }
			}

			public double SBrisk
			{
				get { return (double)this["SBrisk"]; }
				set { this["SBrisk"] = value; }
			}

			public double MBrisk
			{
				get { return (double)this["MBrisk"]; }
				set { this["MBrisk"] = value; }
			}

			public string AnalysisKey
			{
				get { return (string)this["AnalysisKey"]; }
				set { this["AnalysisKey"] = value; }
			}

			/// <summary>
			/// This is the column that KenshouBuilder.Build compares with the requested condition
			/// name.
			/// </summary>
			public string AnalysisName
			{
				get { return (string)this["AnalysisName"]; }
				set { this["AnalysisName"] = value; }
			}
		}
	}
}
