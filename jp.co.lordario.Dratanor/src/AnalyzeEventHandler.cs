using System;

namespace jp.co.lordario.Dratanor
{
	/// <summary>
	/// Delegate declaration
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="zd"></param>
	/// <param name="targetIndex"></param>
	/// <param name="result"></param>
	/// <param name="conditionName"></param>
	[Serializable]
	public delegate void AnalyzeEventHandler(
		object sender, IDratanorStockData zd, int targetIndex, Analysis.EnumAnalysisType result, string conditionName);
}
