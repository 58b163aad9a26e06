using jp.co.lordario.Stock;

namespace jp.co.lordario.Stock.Analysis
{
	/// <summary>移動平均のインターフェース</summary>
	public interface IMoveAverageData :IAnalysisData
	{
		#region プロパティ
		/// <summary>インデクサによる移動平均値の取得</summary>
		double this[int index]{get;}		

		/// <summary>移動平均日数</summary>
		int Day{get;}
		#endregion
	}

}
