/*
 * Describes a reverse-sell condition by reusing the nine sub-conditions of ReverseBuyCondition
 * unchanged. Only the analysis type it reports differs, which is ReverseSel.
 */
using System;
using jp.co.lordario.Stock.Analysis;

namespace jp.co.lordario.Dratanor.Analysis
{
    /// <summary>
	/// 逆行売りの条件データクラス
    /// </summary>
	[Serializable]
	public class ReverseSelCondition : ReverseBuyCondition
    {
		/// <summary>
		/// <see cref="ReverseSelCondition"/>クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="pre">分析対象日の前日</param>
		/// <param name="main">分析対象日</param>
		/// <param name="un1">分析対象日の前日株価バンド下値割れ許容日数</param>
		/// <param name="un2">分析対象日の前日乖離</param>
		/// <param name="un3">分析対象日の前々日株価バンド上値</param>
		/// <param name="un4">分析対象日の前々日株価バンド上値割れ後日数</param>
		/// <param name="un5">分析対象日から見たN日以内のN平均線上値割れ</param>
		/// <param name="un6">分析対象日から見たN日以内のN平均線上値割れ</param>
		/// <param name="un7">分析対象日から見たN日以内のSバンドブレイク</param>
		public ReverseSelCondition(
			SingleValueCondition pre, 
			DaysAndValueCondition main, 
			SingleValueCondition un1,
			DayCondition un2, 
			SingleValueCondition un3, 
			SingleValueCondition un4, 
			DayCondition un5, 
			DayCondition un6, 
			DayCondition un7)
			: base(pre, main, un1, un2, un3, un4, un5, un6, un7)
		{
		}

		/// <summary>
		/// 逆行売りパターンを返します。
		/// </summary>
		protected override EnumAnalysisType GetSelfType()
			=> EnumAnalysisType.ReverseSel;

		#region ICloneable メンバ

		/// <summary>
		/// このインスタンスを複製した新しいインスタンスを返します。
		/// </summary>
		public override object Clone()
		{
			// Each of the nine sub-conditions is cloned separately, so the copy shares none of
			// them with this instance. Building a ReverseSelCondition rather than calling the base
			// Clone keeps the copy's type as ReverseSel.
			return new ReverseSelCondition(
				this.Pre.Clone() as SingleValueCondition,
				this.Main.Clone() as DaysAndValueCondition,
				this.Un1.Clone() as SingleValueCondition,
				this.Un2.Clone() as DayCondition,
				this.Un3.Clone() as SingleValueCondition,
				this.Un4.Clone() as SingleValueCondition,
				this.Un5.Clone() as DayCondition,
				this.Un6.Clone() as DayCondition,
				this.Un7.Clone() as DayCondition
			);
		}

		#endregion
	}
}
