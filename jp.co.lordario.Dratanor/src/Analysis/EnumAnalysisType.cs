using System;

namespace jp.co.lordario.Dratanor.Analysis
{
	/// <summary>
	/// Zizai分析条件タイプ
	/// </summary>
	[Flags]
	public enum EnumAnalysisType
	{
		/// <summary>
		/// Values are bit flags; a day's result can carry several signals at once, so test
		/// membership with a bitwise AND.
		/// </summary>
		None			= 0x0000,
		SuddenRiseBuy	= 0x0001,
		DefectBuy		= 0x0002,
		ActiveBuy		= 0x0004,
		ReverseBuy		= 0x0008,
		BalanceBuy		= 0x0100,
		BalanceBuy2		= 0x0200,
		SuddenFallSel	= 0x0010,
		ReverseSel		= 0x0020,
		DefectSel		= 0x0040,
		Unqualified		= 0x0080,

		/// <summary>
		/// ActiveBuy is in BuyGroup but Unqualified is in neither group.
		/// </summary>
		BuyGroup = SuddenRiseBuy | DefectBuy | ActiveBuy | ReverseBuy | BalanceBuy | BalanceBuy2,
		SelGroup = SuddenFallSel | ReverseSel | DefectSel,

		/// <summary>
		/// AnalysisConditionDialog.SetDefaultAnalyzer で開く条件: NoAction は見送り (不合格) 条件、Usr は条件を開かずに分析条件を選ぶ。
		/// </summary>
		NoAction = Unqualified,
		Usr = None,
		/// <summary>銘柄抽出の一覧に出す買いシグナル (BreakThrough) と売りシグナル (BreakDown)。</summary>
		BreakThrough = BuyGroup,
		BreakDown = SelGroup,
	}
}
