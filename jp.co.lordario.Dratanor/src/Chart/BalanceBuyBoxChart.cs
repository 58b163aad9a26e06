/*
 * Box chart covering both balance-buy variants. Its target type ORs BalanceBuy with BalanceBuy2,
 * and it takes its settings from BalanceBuy1 or BalanceBuy2.
 */
using jp.co.lordario.Dratanor.Analysis;

namespace jp.co.lordario.Dratanor.Chart {
	/// <summary>
	/// バランス買い型（急騰買い型）のボックスチャート
	/// </summary>
	public class BalanceBuyBoxChart : BoxChartBase {
		public BalanceBuyBoxChart(DratanorAnalizedChartConfig config)
			: base(config) {
		}

		protected override EnumAnalysisType GetTargetAnalysisType() {
			return EnumAnalysisType.BalanceBuy | EnumAnalysisType.BalanceBuy2;
		}

		protected override BalanceBuyChartConfig GetTargetChartConfig(EnumAnalysisType type) {
			// Only an exact BalanceBuy gets BalanceBuy1; BalanceBuy2, the combined value or any
			// other value gets BalanceBuy2.
			return type == EnumAnalysisType.BalanceBuy ? this.ChartConfig.BalanceBuy1 : this.ChartConfig.BalanceBuy2;
		}
	}
}
