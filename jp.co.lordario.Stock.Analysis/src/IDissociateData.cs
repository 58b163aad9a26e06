using jp.co.lordario.Stock;

namespace jp.co.lordario.Stock.Analysis
{
	/// <summary>乖離率のI/F</summary>
	public interface IDissociateData : IAnalysisData
	{
		#region プロパティ
		/// <summary>インデクサによるデータ取得</summary>
		double this[int index] { get; }
		#endregion
	}

}
