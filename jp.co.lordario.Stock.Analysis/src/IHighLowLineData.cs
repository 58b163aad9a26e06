using jp.co.lordario.Stock;

namespace jp.co.lordario.Stock.Analysis
{
	/// <summary>高値安値のI/F</summary>
	public interface IHighLowLineData : IAnalysisData
	{
		#region プロパティ
		/// <summary>移動日数</summary>
		int Day { get; }

		/// <summary>位置にある高値-安値を取得</summary>
		HighLowValue this[int index] { get; }
		#endregion

		#region メソッド
		/// <summary>指定インデックスに最もちかい安値・高値のインデックスを返します。</summary>
		HighLowIndex GetIndex(int targetIndex);
		#endregion
	}

}
