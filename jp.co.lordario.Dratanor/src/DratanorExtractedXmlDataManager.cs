/*
 * Stores extracted analysis rows in a single XML file behind IExtractedDataManager. Each call
 * reloads the whole file into a fresh DratanorExtractedDataSet through LoadDataSet and filters its
 * ExtractData table by MarketDate. It then either returns a copy or writes the full set back
 * through UpdateExtractedDataSet, so nothing is kept in memory between calls. A missing file reads
 * as an empty set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace jp.co.lordario.Dratanor
{
	/// <summary>
	/// Xml形式で抽出データの管理を行う
	/// </summary>
	public class DratanorExtractedXmlDataManager : IExtractedDataManager
	{
		#region メンバ変数
		string _fileName;
		#endregion

        #region コンストラクタ
        /// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="fileName">抽出データを記憶するXMLのファイル名</param>
		public DratanorExtractedXmlDataManager(string fileName)
		{
			if (fileName == null)
				throw new ArgumentNullException("fileName");
			_fileName = fileName;
		}
		#endregion
	
		#region プライベートメソッド
		private DratanorExtractedDataSet LoadDataSet()
		{
			DratanorExtractedDataSet ds = new DratanorExtractedDataSet();
			// A missing file is not an error: the caller gets an empty set, and a later WriteXml
			// writes the file.
			if (File.Exists(_fileName))
				ds.ReadXml(_fileName);
			return ds;
		}
		#endregion

		#region IExtractedDataManager メンバ

		/// <summary>
		/// 抽出データを取得する
		/// </summary>
		/// <param name="ds"></param>
		/// <param name="span"></param>
        public void GetExtractedDataSet(DratanorExtractedDataSet ds, DateSpan span)
		{
			// This overload always throws; callers must use the span overload, which returns a new
			// set.
			throw new NotSupportedException();
		}

		/// <summary>
		/// 指定された日付以前のデータを削除する
		/// </summary>
		/// <param name="minDate">削除の基準年月日</param>
		public void Compact(DateTime minDate)
		{
			using (DratanorExtractedDataSet ds = LoadDataSet())
			{
				// The filter is inclusive, so rows dated exactly minDate are removed too. The date
				// is written into the filter text by string.Format.
				DataRow[] drs = ds.ExtractData.Select(string.Format("MarketDate <= '{0}'", minDate));
				foreach (DataRow dr in drs)
					dr.Delete();
				// Compact commits the deletions before writing; Delete below writes without this
				// call.
				ds.AcceptChanges();
				UpdateExtractedDataSet(ds);
			}
		}

		/// <summary>
		/// 指定した範囲のデータを削除する
		/// </summary>
		/// <param name="span"></param>
		public void Delete(DateSpan span)
		{
			using (DratanorExtractedDataSet ds = LoadDataSet())
			{
                // Both ends of the span are inclusive.
                DataRow[] drs = ds.ExtractData.Select(string.Format("MarketDate >= '{0}' and MarketDate <= '{1}'", span.Start, span.End));
                foreach (DataRow dr in drs)
					dr.Delete();
				UpdateExtractedDataSet(ds);
			}
		}


		/// <summary>
		/// 指定した範囲のデータを取得する
		/// </summary>
		/// <param name="span"></param>
		/// <returns></returns>
		public DratanorExtractedDataSet GetExtractedDataSet(DateSpan span)
		{
			using (DratanorExtractedDataSet ds = LoadDataSet())
			{
                DataRow[] drs = ds.ExtractData.Select(string.Format("MarketDate >= '{0}' and MarketDate <= '{1}'", span.Start, span.End));
                DratanorExtractedDataSet ds2 = new DratanorExtractedDataSet();
				// The matching rows are merged into a new set so the result outlives the loaded
				// set, which the using block disposes.
				ds2.Merge(drs);
				return ds2;
			}
		}

		/// <summary>
		/// データセットをアップデートする
		/// </summary>
		/// <param name="ds"></param>
		public void UpdateExtractedDataSet(DratanorExtractedDataSet ds)
		{
			ds.WriteXml(_fileName);
		}

		/// <summary>
		/// 抽出データがある年月日を取得する
		/// </summary>
		/// <returns></returns>
		public DateTime[] GetDateList()
		{
			using (DratanorExtractedDataSet ds = LoadDataSet())
			{
                System.Collections.ArrayList al = new System.Collections.ArrayList();
                DateTime prevDate = DateTime.MinValue;

                // Sorting ascending puts equal dates next to each other, so one previous-date
                // check removes duplicates. Example: rows dated 1st, 1st, 2nd give [1st, 2nd].
                DataRow[] drs = ds.ExtractData.Select("", "MarketDate ASC");
                foreach (DataRow dr in drs)
                {
                    DratanorExtractedDataSet.ExtractDataRow row = (DratanorExtractedDataSet.ExtractDataRow)dr;
                    if (prevDate != row.MarketDate)
                    {
                        al.Add(row.MarketDate);
                        prevDate = row.MarketDate;
                    }
                }

                DateTime[] dates = new DateTime[al.Count];
                al.CopyTo(dates);
                return dates;
			}
		}

		/// <summary>
		/// 指定された個数以下の抽出データがある年月日を取得する
		/// </summary>
		/// <param name="maxCount"></param>
		/// <returns></returns>
		public DateTime[] GetDateList(int maxCount)
		{
			DateTime[] dates = GetDateList();
			// Keeps the latest maxCount dates from the end of the ascending list. Example: with 10
			// dates and maxCount 3, it copies indexes 7 to 9.
			int count = dates.Length > maxCount ? maxCount : dates.Length;
			DateTime[] ret = new DateTime[count];
			Array.Copy(dates, dates.Length - count, ret, 0, count);
			return ret;
		}

		#endregion
	}
}
