/*
 * Line chart for defect-buy signals. It uses the DefectBuy settings whatever type is asked for. A
 * point is drawn only where the base rule and DefectBuyBoxChart's balance-buy check both allow it.
 */
using jp.co.lordario.Dratanor.Analysis;

namespace jp.co.lordario.Dratanor.Chart {
	/// <summary>
	/// 離脱買いシグナル表示チャート
	/// </summary>
	public class DefectBuyLineChart : ParallelLineChartBase {
		public DefectBuyLineChart(DratanorAnalizedChartConfig config)
			: base(config) {
		}

		protected override EnumAnalysisType GetTargetAnalysisType() {
			return EnumAnalysisType.DefectBuy;
		}

		protected override BalanceBuyChartConfig GetTargetChartConfig(EnumAnalysisType type) {
			return this.ChartConfig.DefectBuy;
		}

		protected override bool IsWritable(int index) {
			// && short-circuits, so the static check on DratanorData runs only for indexes the
			// base already accepts.
			return base.IsWritable(index) && DefectBuyBoxChart.IsWritableWithBalanceBuy(this.DratanorData, index);
		}
	}
}
