using jp.co.lordario.Stock;

namespace jp.co.lordario.Stock.Analysis
{
	/// <summary>
	/// 単純乖離のI/F
	/// </summary>
	public interface IMoveAverageDissociateData : IDissociateData
	{
		/// <summary>乖離元の移動平均</summary>
		IMoveAverageData Ave { get; }
	}
}
