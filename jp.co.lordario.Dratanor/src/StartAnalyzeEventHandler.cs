using System;

namespace jp.co.lordario.Dratanor
{
	/// <summary>
	/// Delegate declaration
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="sumCount"></param>
	[Serializable]
	public delegate void StartAnalyzeEventHandler(object sender, int sumCount);
}
