/*
 * Contract for building analysed stock data with an analyzer item, either from a brand, data type
 * and last date or from existing stock data. It also exposes its data config, extracted-data
 * manager and config manager, plus a cache switch.
 */
using System;
using jp.co.lordario.Stock;
using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.Dratanor.Config;

namespace jp.co.lordario.Dratanor
{
	/// <summary>
	/// ZizaiのアナライズデータをつくるFactory
	/// </summary>
	public interface IDratanorDataFactory
	{
		#region プロパティ
		bool UseCache { get; set; }
		#endregion

		#region メソッド
		///<exception cref="ArgumentNullException">引数がnull</exception>		
		IDratanorStockData GetDratanorData(Stock.Brand b, StockDataType dataType, DateTime lastDate, DratanorAnalyzerItem analyzer);
		IDratanorStockData GetDratanorData(StockData stockData, DratanorAnalyzerItem analyzer);
		void ClearCache();
		#endregion

		#region 公開プロパティ
		DratanorDataConfigBase DataConfig { get; }
		IExtractedDataManager ExtractedDataManager { get; }
		IDratanorConfigManager ConfigManager { get; }
		#endregion
	}
}
