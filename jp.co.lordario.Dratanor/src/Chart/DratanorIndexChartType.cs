/*
 * Flags for index chart kinds. Brisk, dissociation and rise-and-fall each come in four sizes from
 * XS to L, and each kind has its own bit. Group masks and aliases follow.
 */
using System;
using jp.co.lordario.Stock.Chart;

namespace jp.co.lordario.Dratanor.Chart
{
	[Flags]
	public enum DratanorIndexChartType
	{
		XSBrisk				= 0x0001,
		SBrisk				= 0x0002,
		MBrisk				= 0x0004,
		LBrisk				= 0x0008,
		XSDissociation		= 0x0010,
		SDissociation		= 0x0020,
		MDissociation		= 0x0040,
		LDissociation		= 0x0080,
		XSRiseAndFall       = 0x0100,
		SRiseAndFall        = 0x0200,
		MRiseAndFall        = 0x0400,
		LRiseAndFall        = 0x0800,
		Brisk				= XSBrisk | SBrisk | MBrisk | LBrisk,
		Dissocation			= XSDissociation | SDissociation | MDissociation | LDissociation,
		RiseAndFall			= XSRiseAndFall | SRiseAndFall | MRiseAndFall | LRiseAndFall,
		/// <summary>
		/// MUpDown and Candle are aliases of MRiseAndFall, not new bits, so all three compare
		/// equal.
		/// </summary>
		MUpDown				= MRiseAndFall,
		SmActive			= SBrisk | MBrisk,
		LmDeviation			= MDissociation | LDissociation,
		/// <summary>設定に指標チャートの指定がないときの既定 (指標メニューの先頭の項目)。</summary>
		Candle				= MUpDown,

	}
}
