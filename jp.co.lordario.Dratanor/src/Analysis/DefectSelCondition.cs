/*
 * A bottom-sell condition that reuses the eighteen sub-conditions of DefectBuyCondition without
 * change. It differs only in the type it reports, DefectSel, and in Clone making its own class, so
 * copies keep that type.
 */
using System;

namespace jp.co.lordario.Dratanor.Analysis
{
	/// <summary>
	/// 底売り分析の条件を作成します。
	/// </summary>
	[Serializable]
	public class DefectSelCondition : DefectBuyCondition
	{
		#region メソッド

		/// <summary>
		/// The internal constructor does no checks of its own and passes all eighteen arguments to
		/// the base constructor unchanged and in the same order.
		/// </summary>
		internal DefectSelCondition(SingleValueCondition pre,
			DaysAndPercentCondition main,
			DayCondition un1,
			SingleValueCondition un2,
			DaysAndPercentCondition un3,
			SingleValueCondition un4,
			SingleValueCondition un5,
			DayCondition un6,
			SingleValueCondition un7,
			SingleValueCondition un8,
			DaysAndValueCondition un9,
			SingleValueCondition un10,
			SingleValueCondition un11,
			SingleValueCondition un12,
			SingleValueCondition un13,
			DayCondition un14,
			PercentCondition un15,
			PercentCondition un16) :
			base(pre,
			main, 
			un1,
			un2,
			un3,
			un4,
			un5,
			un6,
			un7,
			un8,
			un9,
			un10,
			un11,
			un12,
			un13,
			un14,
			un15,
			un16)
		{
		}
		
		/// <summary>
		/// The base class gets the concrete type from this override, so the type reported for this
		/// class is DefectSel and not the buy type.
		/// </summary>
		protected override EnumAnalysisType GetSelfType()
		{
			return EnumAnalysisType.DefectSel;
		}

		/// <summary>
		/// このインスタンスのコピーを作成します。
		/// </summary>
		/// <returns></returns>
		public override object Clone()
		{
			// Clone builds a DefectSelCondition rather than the base class, so the copy still
			// reports DefectSel. Each part is cloned and cast back in constructor order.
			return new DefectSelCondition(this.Pre.Clone() as SingleValueCondition,
				this.Main.Clone() as DaysAndPercentCondition,
				this.Un1.Clone() as DayCondition,
				this.Un2.Clone() as SingleValueCondition,
				this.Un3.Clone() as DaysAndPercentCondition,
				this.Un4.Clone() as SingleValueCondition,
				this.Un5.Clone() as SingleValueCondition,
				this.Un6.Clone() as DayCondition,
				this.Un7.Clone() as SingleValueCondition,
				this.Un8.Clone() as SingleValueCondition,
				this.Un9.Clone() as DaysAndValueCondition,
				this.Un10.Clone() as SingleValueCondition,
				this.Un11.Clone() as SingleValueCondition,
				this.Un12.Clone() as SingleValueCondition,
				this.Un13.Clone() as SingleValueCondition,
				this.Un14.Clone() as DayCondition,
				this.Un15.Clone() as PercentCondition,
				this.Un16.Clone() as PercentCondition
			);
		}
		#endregion
	}
}
