/*
 * Maps analysis conditions to the names shown on screen, either by the condition's class or by an
 * EnumAnalysisType value. The GetName overloads never read their argument. The compiler picks one
 * from the argument's declared type, so a typed null still returns a name. The private constructor
 * leaves only the static members. FromType handles one enum value per case and returns
 * String.Empty for anything else.
 */
using System;

namespace jp.co.lordario.Dratanor.Analysis {
	/// <summary>
	/// 画面上表示する分析条件名
	/// </summary>
	public class AnalysisConditionName {
		public const string UNQUALIFIED = "分析不適格";
		public const string ACTIVE_BUY = "大底逆張り買い限定型";
		public const string BALANCE_BUY1 = "急騰直前買い限定型1";
		public const string BALANCE_BUY2 = "急騰直前買い限定型2";
		public const string DEFECT_BUY = "離脱買い限定型";
		public const string SUDDEN_RISE_BUY = "大幅高始動銘柄限定型";
		public const string REVERSE_BUY = "下降後反騰買い限定型";
		public const string SUDDEN_FALL_SEL = "急騰後売り転換限定型";
		public const string REVERSE_SEL = "上昇後売り転換限定型";
		public const string DEFECT_SEL = "離脱売り限定型";

		private AnalysisConditionName() {
		}

		/// <summary>
		/// Overload choice is fixed at compile time, so the result follows the variable's declared
		/// type, not the object's runtime class.
		/// </summary>
		public static string GetName(UnqualifiedCondition con) { return AnalysisConditionName.UNQUALIFIED; }
		public static string GetName(ActiveBuyCondition con) { return AnalysisConditionName.ACTIVE_BUY; }
		/// <summary>
		/// BalanceBuyCondition gives BALANCE_BUY1 and BalanceBuyConditionMid gives BALANCE_BUY2,
		/// matching FromType's BalanceBuy and BalanceBuy2 cases.
		/// </summary>
		public static string GetName(BalanceBuyCondition con) { return AnalysisConditionName.BALANCE_BUY1; }
		public static string GetName(BalanceBuyConditionMid con) { return AnalysisConditionName.BALANCE_BUY2; }
		public static string GetName(DefectBuyCondition con) { return AnalysisConditionName.DEFECT_BUY; }
		public static string GetName(SuddenRiseBuyCondition con) { return AnalysisConditionName.SUDDEN_RISE_BUY; }
		public static string GetName(ReverseBuyCondition con) { return AnalysisConditionName.REVERSE_BUY; }
		public static string GetName(ReverseSelCondition con) { return AnalysisConditionName.REVERSE_SEL; }
		public static string GetName(SuddenFallSelCondition con) { return AnalysisConditionName.SUDDEN_FALL_SEL; }
		public static string GetName(DefectSelCondition con) { return AnalysisConditionName.DEFECT_SEL; }
		/// <summary>
		/// Values are compared exactly, so a value built by OR-ing members, such as BalanceBuy |
		/// BalanceBuy2, returns String.Empty unless it happens to equal one listed member.
		/// </summary>
		public static string FromType(EnumAnalysisType type) {
			switch (type) {
			case EnumAnalysisType.ActiveBuy: return AnalysisConditionName.ACTIVE_BUY;
			case EnumAnalysisType.BalanceBuy: return AnalysisConditionName.BALANCE_BUY1;
			case EnumAnalysisType.BalanceBuy2: return AnalysisConditionName.BALANCE_BUY2;
			case EnumAnalysisType.DefectBuy: return AnalysisConditionName.DEFECT_BUY;
			case EnumAnalysisType.DefectSel: return AnalysisConditionName.DEFECT_SEL;
			case EnumAnalysisType.ReverseBuy: return AnalysisConditionName.REVERSE_BUY;
			case EnumAnalysisType.ReverseSel: return AnalysisConditionName.REVERSE_SEL;
			case EnumAnalysisType.SuddenFallSel: return AnalysisConditionName.SUDDEN_FALL_SEL;
			case EnumAnalysisType.SuddenRiseBuy: return AnalysisConditionName.SUDDEN_RISE_BUY;
			case EnumAnalysisType.Unqualified: return AnalysisConditionName.UNQUALIFIED;
			// Callers get an empty string, not an exception, for an unlisted value.
			default: return String.Empty;
			}

		}
	}
}
