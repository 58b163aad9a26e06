/*
 * For each extracted row whose analysis name equals condName and whose market date lies in span
 * (both ends inclusive), loads that brand's daily prices and writes one KenshouResultDataSet row
 * with the base close, the close after the holding period, the highest high, the lowest low and
 * their percentage changes. Build drives the loop and raises OnExecute once per input row, matched
 * or not, so listeners can count progress against the full row count.
 */
using System;
using System.Data;
using jp.co.lordario.Stock;

namespace jp.co.lordario.Dratanor.App.Core.Validator
{
	/// <summary>
	/// 抽出結果の検証: 指定した分析条件と期間の抽出行ごとに、抽出日から保有日数(立会日)の間に株価がどう動いたかを計算する。
	/// </summary>
	public class KenshouBuilder
	{
		/// <summary>
		/// Supplies both the brand lookup and the price series; the constructor refuses null so
		/// later calls need no check.
		/// </summary>
		private IStockDataFactory _stockDataFactory;

		/// <summary>抽出行を一つ処理した</summary>
		public event EventHandler OnExecute;

		public KenshouBuilder(IStockDataFactory stockDataFactory)
		{
			if (stockDataFactory == null) { throw new ArgumentNullException("stockDataFactory"); }
			_stockDataFactory = stockDataFactory;
		}

		/// <summary>検証結果を作る。</summary>
		public KenshouResultDataSet Build(DratanorExtractedDataSet dataSet, int keepDays, string condName, DateSpan span)
		{
			KenshouResultDataSet result = new KenshouResultDataSet();
			IBrandDictionary brands = _stockDataFactory.CreateBrandDictionary();
			foreach (DratanorExtractedDataSet.ExtractDataRow row in dataSet.ExtractData)
			{
				if ((string)row["AnalysisName"] == condName && row.MarketDate >= span.Start && row.MarketDate <= span.End)
				{
					AddResult(result, row, brands.FindByID(row.BrandID), keepDays);
				}
				if (OnExecute != null) { OnExecute(this, EventArgs.Empty); }
			}
			return result;
		}

		private void AddResult(KenshouResultDataSet result, DratanorExtractedDataSet.ExtractDataRow row, Brand brand, int keepDays)
		{
			// 立会日の保有日数を暦日で十分に覆う期間を読む
			StockData data = _stockDataFactory.CreateStockData(brand, StockDataType.Day,
				new DateSpan(row.MarketDate, row.MarketDate.AddDays(keepDays * 2 + 14)));
			// If the extraction day is not in the loaded series, no result row is written for it.
			int start = data.IndexOf(row.MarketDate, true);
			if (start < 0) { return; }
			// end is clamped to the last loaded bar, e.g. keepDays 5 with start 0 and only 4 bars
			// gives end 3; keepDays 0 makes end equal start and every rate 0.
			int end = Math.Min(start + keepDays, data.Count - 1);
			double basePrice = data[start].ClosePrice;
			// high and low start from the base close and the loop begins the next day, so the
			// extraction day's own high and low are not counted.
			double high = basePrice, low = basePrice;
			for (int i = start + 1; i <= end; i++)
			{
				high = Math.Max(high, data[i].HighPrice);
				low = Math.Min(low, data[i].LowPrice);
			}
			result.Result.Rows.Add(row.MarketDate, row.BrandCode, row.BrandName, row["AnalysisResultName"], basePrice,
				data[end].MarketDate, data[end].ClosePrice, high, low,
				Rate(data[end].ClosePrice, basePrice), Rate(high, basePrice), Rate(low, basePrice));
		}

		private static double Rate(double price, double basePrice)
		{
			// Percentage change rounded to two places, e.g. base 1000 and price 1053.456 give
			// 5.35; a zero base yields 0 instead of dividing by zero.
			return basePrice == 0 ? 0 : Math.Round((price - basePrice) / basePrice * 100, 2);
		}
	}

	/// <summary>抽出結果の検証結果</summary>
	public class KenshouResultDataSet : DataSet
	{
		private DataTable _result;

		public KenshouResultDataSet()
		{
			DataSetName = "KenshouResultDataSet";
			// AddResult fills these columns by position, so adding or reordering one here needs
			// the matching change there.
			_result = Tables.Add("Result");
			_result.Columns.Add("MarketDate", typeof(DateTime));
			_result.Columns.Add("BrandCode", typeof(string));
			_result.Columns.Add("BrandName", typeof(string));
			_result.Columns.Add("AnalysisResultName", typeof(string));
			_result.Columns.Add("ClosePrice", typeof(double));
			_result.Columns.Add("LastDate", typeof(DateTime));
			_result.Columns.Add("LastClosePrice", typeof(double));
			_result.Columns.Add("HighPrice", typeof(double));
			_result.Columns.Add("LowPrice", typeof(double));
			_result.Columns.Add("LastRate", typeof(double));
			_result.Columns.Add("HighRate", typeof(double));
			_result.Columns.Add("LowRate", typeof(double));
		}

		/// <summary>抽出行ごとの検証結果</summary>
		public DataTable Result
		{
			get { return _result; }
		}
	}
}
