/*
 * Holds daily indicator rows and their classification rows as a DataSet with two tables,
 * ExtractedData and ExtractedDataEx, which the constructor creates and registers in Tables. Each
 * table overrides GetRowType and NewRowFromBuilder, so every row it makes, by hand or while
 * reading XML, is its own row class. The row classes expose each column as a property that reads
 * or writes by column name and casts the stored object. The Add...Row helpers fill ItemArray by
 * position, so their argument order must match the order in which the constructor adds the
 * columns. The serialization constructor first builds the empty tables through this(), then loads
 * the DiffGram into them.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

namespace jp.co.lordario.Dratanor.IndexRevolution
{
	/// <summary>
	/// 指数革命データ（日々の指標と分類結果）
	/// 型付き DataSet（デザイナ生成ファイルが無いため、使われるメンバだけを手で書いたもの）.
	/// </summary>
	[Serializable]
	public class IndexRevolutionDataSet : DataSet
	{
		/// <summary>
		/// The same instance is registered in Tables, so the property and Tables["ExtractedData"]
		/// always refer to one table.
		/// </summary>
		private ExtractedDataDataTable _extractedData;
		private ExtractedDataExDataTable _extractedDataEx;

		public IndexRevolutionDataSet()
		{
			DataSetName = "IndexRevolutionDataSet";
			// Tables are matched by name when a DiffGram is read back, so renaming "ExtractedData"
			// or "ExtractedDataEx" would leave restored rows without a place to go.
			_extractedData = new ExtractedDataDataTable();
			Tables.Add(_extractedData);
			_extractedDataEx = new ExtractedDataExDataTable();
			Tables.Add(_extractedDataEx);
		}

		/// <summary>
		/// リモート越しの復元: DataSet.GetObjectData が書いた DiffGram を型付きテーブルへ読む.
		/// </summary>
		protected IndexRevolutionDataSet(SerializationInfo info, StreamingContext context) : this()
		{
			// DiffGram mode loads only into a schema that already exists, which the chained this()
			// provides; row states such as Added or Modified are restored along with the values.
			ReadXml(new XmlTextReader(new StringReader(info.GetString("XmlDiffGram"))), XmlReadMode.DiffGram);
		}

		public ExtractedDataDataTable ExtractedData
		{
			get { return _extractedData; }
		}

		public ExtractedDataExDataTable ExtractedDataEx
		{
			get { return _extractedDataEx; }
		}

		/// <summary>
		/// ExtractedData テーブル.
		/// </summary>
		public class ExtractedDataDataTable : DataTable, IEnumerable
		{
			/// <summary>
			/// These 25 columns in this order are the contract for AddExtractedDataRow: its values
			/// are assigned by position, e.g. the seventh argument, ClosePrice, lands in column
			/// index 6. No column forbids DBNull and no key is set, so duplicate MarketDate and
			/// BrandID pairs are accepted.
			/// </summary>
			internal ExtractedDataDataTable() : base("ExtractedData")
			{
				Columns.Add("MarketDate", typeof(DateTime));
				Columns.Add("BrandID", typeof(string));
				Columns.Add("BrandCode", typeof(string));
				Columns.Add("BrandName", typeof(string));
				Columns.Add("MarketCode", typeof(string));
				Columns.Add("MarketName", typeof(string));
				Columns.Add("ClosePrice", typeof(double));
				Columns.Add("BeforeRate", typeof(double));
				Columns.Add("Volume", typeof(double));
				Columns.Add("VolumeRate", typeof(double));
				Columns.Add("BeforeHighRate", typeof(double));
				Columns.Add("BeforeLowRate", typeof(double));
				Columns.Add("MTrend", typeof(int));
				Columns.Add("MLineDays", typeof(int));
				Columns.Add("MRnF", typeof(double));
				Columns.Add("GFluc", typeof(double));
				Columns.Add("SBrisk", typeof(double));
				Columns.Add("MBrisk", typeof(double));
				Columns.Add("BeforeSBrisk", typeof(double));
				Columns.Add("BeforeMBrisk", typeof(double));
				Columns.Add("MaxMBrisk", typeof(double));
				Columns.Add("MBriskReduce", typeof(double));
				Columns.Add("MDiss", typeof(double));
				Columns.Add("LDiss", typeof(double));
				Columns.Add("BrandAttribute", typeof(int));
			}

			/// <summary>
			/// Count and GetEnumerator let callers treat the table as a row collection in foreach;
			/// each item is a DataRow that is in fact an ExtractedDataRow.
			/// </summary>
			public int Count
			{
				get { return Rows.Count; }
			}

			public IEnumerator GetEnumerator()
			{
				return Rows.GetEnumerator();
			}

			/// <summary>
			/// The returned row is detached: it is not in Rows until AddExtractedDataRow(row) is
			/// called.
			/// </summary>
			public ExtractedDataRow NewExtractedDataRow()
			{
				return (ExtractedDataRow)NewRow();
			}

			public void AddExtractedDataRow(ExtractedDataRow row)
			{
				Rows.Add(row);
			}

			/// <summary>
			/// ItemArray converts each value to its column type; if one fails it throws before
			/// Rows.Add, so the table is left unchanged.
			/// </summary>
			public ExtractedDataRow AddExtractedDataRow(DateTime MarketDate, string BrandID, string BrandCode, string BrandName, string MarketCode, string MarketName, double ClosePrice, double BeforeRate, double Volume, double VolumeRate, double BeforeHighRate, double BeforeLowRate, int MTrend, int MLineDays, double MRnF, double GFluc, double SBrisk, double MBrisk, double BeforeSBrisk, double BeforeMBrisk, double MaxMBrisk, double MBriskReduce, double MDiss, double LDiss, int BrandAttribute)
			{
				ExtractedDataRow row = (ExtractedDataRow)NewRow();
				row.ItemArray = new object[] { MarketDate, BrandID, BrandCode, BrandName, MarketCode, MarketName, ClosePrice, BeforeRate, Volume, VolumeRate, BeforeHighRate, BeforeLowRate, MTrend, MLineDays, MRnF, GFluc, SBrisk, MBrisk, BeforeSBrisk, BeforeMBrisk, MaxMBrisk, MBriskReduce, MDiss, LDiss, BrandAttribute };
				Rows.Add(row);
				return row;
			}

			/// <summary>
			/// GetRowType and NewRowFromBuilder must agree on ExtractedDataRow, or the casts in
			/// NewExtractedDataRow and AddExtractedDataRow would fail.
			/// </summary>
			protected override Type GetRowType()
			{
				return typeof(ExtractedDataRow);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new ExtractedDataRow(builder);
			}
		}

		/// <summary>
		/// ExtractedData の行.
		/// </summary>
		public class ExtractedDataRow : DataRow
		{
			/// <summary>
			/// Each property indexes its column by name and casts the boxed value, so a column
			/// still holding DBNull, such as one never set on a new row, makes the getter throw
			/// InvalidCastException; setters store through the column's DataType conversion.
			/// </summary>
			internal ExtractedDataRow(DataRowBuilder builder) : base(builder)
			{
			}

			public DateTime MarketDate
			{
				get { return (DateTime)this["MarketDate"]; }
				set { this["MarketDate"] = value; }
			}

			public string BrandID
			{
				get { return (string)this["BrandID"]; }
				set { this["BrandID"] = value; }
			}

			public string BrandCode
			{
				get { return (string)this["BrandCode"]; }
				set { this["BrandCode"] = value; }
			}

			public string BrandName
			{
				get { return (string)this["BrandName"]; }
				set { this["BrandName"] = value; }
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

			public double ClosePrice
			{
				get { return (double)this["ClosePrice"]; }
				set { this["ClosePrice"] = value; }
			}

			public double BeforeRate
			{
				get { return (double)this["BeforeRate"]; }
				set { this["BeforeRate"] = value; }
			}

			public double Volume
			{
				get { return (double)this["Volume"]; }
				set { this["Volume"] = value; }
			}

			public double VolumeRate
			{
				get { return (double)this["VolumeRate"]; }
				set { this["VolumeRate"] = value; }
			}

			public double BeforeHighRate
			{
				get { return (double)this["BeforeHighRate"]; }
				set { this["BeforeHighRate"] = value; }
			}

			public double BeforeLowRate
			{
				get { return (double)this["BeforeLowRate"]; }
				set { this["BeforeLowRate"] = value; }
			}

			/// <summary>
			/// The int columns are typed Int32, so the (int) unboxing in this getter matches what
			/// the setter stored.
			/// </summary>
			public int MTrend
			{
				get { return (int)this["MTrend"]; }
				set { this["MTrend"] = value; }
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

			public double BeforeSBrisk
			{
				get { return (double)this["BeforeSBrisk"]; }
				set { this["BeforeSBrisk"] = value; }
			}

			public double BeforeMBrisk
			{
				get { return (double)this["BeforeMBrisk"]; }
				set { this["BeforeMBrisk"] = value; }
			}

			public double MaxMBrisk
			{
				get { return (double)this["MaxMBrisk"]; }
				set { this["MaxMBrisk"] = value; }
			}

			public double MBriskReduce
			{
				get { return (double)this["MBriskReduce"]; }
				set { this["MBriskReduce"] = value; }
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

			public int BrandAttribute
			{
				get { return (int)this["BrandAttribute"]; }
				set { this["BrandAttribute"] = value; }
			}
		}

		/// <summary>
		/// ExtractedDataEx テーブル.
		/// </summary>
		public class ExtractedDataExDataTable : DataTable, IEnumerable
		{
			/// <summary>
			/// MarketDate and BrandID repeat the key columns of ExtractedData, but no DataRelation
			/// or constraint links the two tables, so matching rows across them is left to callers.
			/// </summary>
			internal ExtractedDataExDataTable() : base("ExtractedDataEx")
			{
				Columns.Add("MarketDate", typeof(DateTime));
				Columns.Add("BrandID", typeof(string));
				Columns.Add("Category", typeof(int));
				Columns.Add("CategoryName", typeof(string));
				Columns.Add("ConditionName", typeof(string));
				Columns.Add("Comment", typeof(string));
			}

			public int Count
			{
				get { return Rows.Count; }
			}

			public IEnumerator GetEnumerator()
			{
				return Rows.GetEnumerator();
			}

			/// <summary>
			/// There is no overload that takes a prepared row, so rows come from here or from
			/// NewRow followed by Rows.Add.
			/// </summary>
			public ExtractedDataExRow AddExtractedDataExRow(DateTime MarketDate, string BrandID, int Category, string CategoryName, string ConditionName, string Comment)
			{
				ExtractedDataExRow row = (ExtractedDataExRow)NewRow();
				row.ItemArray = new object[] { MarketDate, BrandID, Category, CategoryName, ConditionName, Comment };
				Rows.Add(row);
				return row;
			}

			protected override Type GetRowType()
			{
				return typeof(ExtractedDataExRow);
			}

			/// <summary>
			/// Same pairing as in ExtractedDataDataTable: rows loaded by ReadXml also become
			/// ExtractedDataExRow.
			/// </summary>
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new ExtractedDataExRow(builder);
			}
		}

		/// <summary>
		/// ExtractedDataEx の行.
		/// </summary>
		public class ExtractedDataExRow : DataRow
		{
			/// <summary>
			/// Category and CategoryName are stored independently; nothing here keeps the number
			/// and the name consistent.
			/// </summary>
			internal ExtractedDataExRow(DataRowBuilder builder) : base(builder)
			{
			}

			public DateTime MarketDate
			{
				get { return (DateTime)this["MarketDate"]; }
				set { this["MarketDate"] = value; }
			}

			public string BrandID
			{
				get { return (string)this["BrandID"]; }
				set { this["BrandID"] = value; }
			}

			public int Category
			{
				get { return (int)this["Category"]; }
				set { this["Category"] = value; }
			}

			public string CategoryName
			{
				get { return (string)this["CategoryName"]; }
				set { this["CategoryName"] = value; }
			}

			public string ConditionName
			{
				get { return (string)this["ConditionName"]; }
				set { this["ConditionName"] = value; }
			}

			public string Comment
			{
				get { return (string)this["Comment"]; }
				set { this["Comment"] = value; }
			}
		}
	}
}
