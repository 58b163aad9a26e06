/*
 * Three analysis modes, stored as the integers zero through two.
 */
using System;

namespace jp.co.lordario.Dratanor.Analysis
{
	/// <summary>
	/// 分析モード
	/// </summary>
	public enum EnumAnalysisMode
	{
		None	= 0,
		Index	= 1,
		Normal	= 2,
	}
}
