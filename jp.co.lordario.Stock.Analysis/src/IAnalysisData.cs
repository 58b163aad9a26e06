using jp.co.lordario.Stock;

namespace jp.co.lordario.Stock.Analysis
{
	/// <summary>統計データのI/F</summary>
	public interface IAnalysisData : IStockData
	{
		#region プロパティ
		/// <summary>計算が可能なデータの最初のインデックス</summary>
		int StartIndex { get; }
		/// <summary>原データ</summary>
		StockData StockData { get; }
		#endregion
	}

}
