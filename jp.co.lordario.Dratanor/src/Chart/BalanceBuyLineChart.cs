/*
 * Draws the parallel high/low lines of ParallelLineChartBase for BalanceBuy and BalanceBuy2
 * signals.
 */
using jp.co.lordario.Stock.Analysis;
using jp.co.lordario.Dratanor.Analysis;

namespace jp.co.lordario.Dratanor.Chart
{
	public class BalanceBuyLineChart : ParallelLineChartBase
	{
		public BalanceBuyLineChart(DratanorAnalizedChartConfig config)
			: base(config)
		{
		}

		protected override EnumAnalysisType GetTargetAnalysisType()
		{
			// Both flags are combined so IsWritable's bitwise test accepts either type.
			return EnumAnalysisType.BalanceBuy | EnumAnalysisType.BalanceBuy2;
		}

		protected override BalanceBuyChartConfig GetTargetChartConfig(EnumAnalysisType type)
		{
			// Any type other than BalanceBuy gets the BalanceBuy2 settings.
			return type == EnumAnalysisType.BalanceBuy ? this.ChartConfig.BalanceBuy1 : this.ChartConfig.BalanceBuy2;
		}
	}
}
