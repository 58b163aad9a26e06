/*
 * Builds one list row from a stock record: the date as yyyy/MM/dd, the four prices and volume with
 * group separators and no decimals, the raw adjust value, and the display name of the analysis
 * result.
 */
using System;
using System.Windows.Forms;
using jp.co.lordario.Stock;
using jp.co.lordario.Dratanor.Analysis;

namespace jp.co.lordario.Dratanor.App.Core.Forms
{
	/// <summary>時系列データの一行: 日付、四本値、出来高、調整係数、分析結果</summary>
	public class DratanorDataListViewItem : ListViewItem
	{
		/// <summary>
		/// The column order must match the list view's columns; for example, a volume of 1234567
		/// becomes "1,234,567" with the current culture's separator.
		/// </summary>
		public DratanorDataListViewItem(IStockRecord record, EnumAnalysisType result)
			: base(new string[] {
				record.MarketDate.ToString("yyyy/MM/dd"),
				record.OpenPrice.ToString("N0"),
				record.HighPrice.ToString("N0"),
				record.LowPrice.ToString("N0"),
				record.ClosePrice.ToString("N0"),
				record.Volume.ToString("N0"),
				record.AdjustValue.ToString(),
				AnalysisConditionName.FromType(result) })
		{
		}
	}
}
