/*
 * Writes stock records to a CSV file encoded as Shift_JIS: a header line for daily data, then one
 * line per record. The array overload wraps its input in a collection and passes it to the
 * collection overload. That overload opens the target file and calls the two virtual steps,
 * WriteHeader and then WriteDataRecord for each record, so a subclass can change either format.
 */
using System;
using System.IO;

namespace jp.co.lordario.Stock.Distribute
{
	/// <summary>
	/// 分配データの株価レコード一覧をCSVファイルに書き込む機能を提供します。
	/// </summary>
	public class DistributeDataCsvFileWriter
	{
		/// <summary>
		/// DistributeDataCsvFileWriterクラスの新しいインスタンスを初期化します。
		/// </summary>
		public DistributeDataCsvFileWriter(){}

		public void Write(DistributeStockRecord[] srcAry, IDistributeFileInfo fileInfo)
		{
			if (srcAry == null)
				throw new ArgumentNullException("srcAry");
			if (srcAry.Length == 0)
				throw new ArgumentException("作成元のレコード数が0です。", "srcAry");

			Write(new DistributeStockRecordCollection(srcAry), fileInfo);
		}


		public void Write(DistributeStockRecordCollection src, IDistributeFileInfo fileInfo)
		{
			if (src == null)
				throw new ArgumentNullException("src");
			if (src.Count == 0)
				throw new ArgumentException("作成元のレコード数が0です。", "src");
			if (fileInfo == null)
				throw new ArgumentNullException("fileInfo");

			// FileMode.Create replaces any existing file. The stream is closed when the
			// StreamWriter in the using block is disposed.
			FileStream fs = new FileStream(fileInfo.FileInfo.FullName, FileMode.Create);
			using (StreamWriter w = new StreamWriter(fs, TextEncodeUtility.Shift_JIS))
			{
				WriteHeader(w, fileInfo, src.Count);
				foreach (IDistributeStockRecord rec in src)
					WriteDataRecord(w, rec);

				w.Flush();
			}


		}

		/// <summary>
		/// Only day data gets a header: the market date as yyyyMMdd, the record count, a literal 0
		/// and a fixed tag. Week and month files get data lines only.
		/// </summary>
		protected virtual void WriteHeader(System.IO.StreamWriter w, IDistributeFileInfo fileInfo, int count)
		{
			//<日足>
			if (fileInfo.DataType == StockDataType.Day)
				w.WriteLine("{0:yyyyMMdd},{1},0,Lordario", fileInfo.MarketDate, count);
		}


		protected virtual void WriteDataRecord(System.IO.StreamWriter w, IDistributeStockRecord rec)
		{
			// Field 8 is StockRecord.GetSplitValue applied to the adjust value, with two decimals.
			// Field 9 is always "0.00", field 10 is empty, and the move flag is written as its
			// integer value.
			w.WriteLine("{0},{1},{2},{3},{4},{5},{6},{7},{8:0.00},{9:0.00},{10},{11:0.00},{12}"
				, rec.Code, Converter.ConvertToOldMarketCode(rec.MarketCode),
				rec.BrandName, rec.OpenPrice, rec.HighPrice, rec.LowPrice,
				rec.ClosePrice, rec.Volume, StockRecord.GetSplitValue(rec.AdjustValue),
				"0.00", "", rec.AdjustValue, (int)rec.MoveFlag);

		}
	}
}
