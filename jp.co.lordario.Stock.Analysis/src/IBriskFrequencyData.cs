using jp.co.lordario.Stock;

namespace jp.co.lordario.Stock.Analysis
{
	/// <summary>変動の激しさの指標データを取得するインターフェース</summary>
	public interface IBriskFrequencyData : IAnalysisData
	{
		/// <summary>インデクサによるデータ取得</summary>
		double this[int index] { get; }

		/// <summary>元になった高値-安値線データ</summary>
		StockPriceHighLowLine Source { get; }
	}

}
