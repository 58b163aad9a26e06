/*
 * Runs brand extraction through the given builder and hands the resulting data set to the manager.
 * The builder gets the requested span and also a daily-data span from DratanorUtil.CalcDateSpan.
 * If Build returns false, the builder is rolled back, and neither the manager nor BuildFinished
 * sees anything.
 */
using System;
using jp.co.lordario.Stock;
using jp.co.lordario.Dratanor.Analysis;

namespace jp.co.lordario.Dratanor.App.Core.Helper
{
	/// <summary>
	/// 銘柄抽出を実行し、結果を抽出データの保存先に保存する。中止は builder.Cancel() で行う。
	/// </summary>
	public class ExtractHelper
	{
		private IExtractedDataManager _manager;
		private DratanorExtractedXmlDataBuilder _builder;

		/// <summary>抽出が最後まで終わり、結果を保存した</summary>
		public event EventHandler BuildFinished;

		public ExtractHelper(IExtractedDataManager manager, DratanorExtractedXmlDataBuilder builder)
		{
			if (manager == null) { throw new ArgumentNullException("manager"); }
			if (builder == null) { throw new ArgumentNullException("builder"); }
			_manager = manager;
			_builder = builder;
		}

		/// <summary>
		/// 銘柄ごとに、期間の日足と分析に要る前の期間のデータで抽出する。中止されたときは結果を捨てる。
		/// </summary>
		public void ExecuteExtract(BrandCollection brands, DateSpan span, IStockDataFactory stockDataFactory)
		{
			// Build's boolean decides between discarding and keeping the result; a false return
			// goes straight to Rollback.
			if (!_builder.Build(brands, span, DratanorUtil.CalcDateSpan(span, StockDataType.Day), stockDataFactory))
			{
				_builder.Rollback();
				return;
			}
			// BuildFinished fires only after the manager holds the new data set, so handlers can
			// read it from there.
			_manager.UpdateExtractedDataSet(_builder.DataSet);
			if (BuildFinished != null)
			{
				BuildFinished(this, EventArgs.Empty);
			}
		}
	}
}
