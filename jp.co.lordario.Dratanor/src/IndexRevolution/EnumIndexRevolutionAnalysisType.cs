/*
 * Flags for index-revolution signals, each with its own bit. Buy and Sel group the buy and sell
 * bits, and ReadyToGo belongs to neither group.
 */
using System;

namespace jp.co.lordario.Dratanor.IndexRevolution
{
	/// <summary>
	/// 指数革命分析条件タイプ
	/// </summary>
	[FlagsAttribute()]
	public enum EnumIndexRevolutionAnalysisType
	{
		None			= 0x00000000,
		/// <summary>
		/// NONE is an alias of None and has the same zero value.
		/// </summary>
		NONE			= None,
		SuddenRiseBuy	= 0x00000001,
		DefectBuy		= 0x00000002,
		ActiveBuy1		= 0x00000004,
		ActiveBuy2      = 0x00000008,
		ReverseBuy		= 0x00000010,
        ReadyToGo = 0x00000020,
        SuddenFallSel   = 0x00000040,
        ReverseSel      = 0x00000080,
        DefectSel       = 0x00000100,

        Buy = SuddenRiseBuy | DefectBuy | ActiveBuy1 | ActiveBuy2 | ReverseBuy,
        Sel = SuddenFallSel | ReverseSel | DefectSel,
    }
}
