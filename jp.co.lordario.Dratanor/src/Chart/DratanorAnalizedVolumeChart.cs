/*
 * Draws volume bars only on days whose analysis flags match a target set, colouring each bar by
 * its signal type. The constructor rejects a null config and takes its visibility from it.
 * DrawChart walks the visible span one day slot at a time and fills a bar from the volume height
 * down to the bottom. GetColor maps the day's flags to a colour from the config.
 */
using System;
using jp.co.lordario.Stock.Chart;
using System.Drawing;
using jp.co.lordario.Dratanor.Analysis;

namespace jp.co.lordario.Dratanor.Chart
{
	/// <summary>
	/// 分析結果を表示するVolumeの実装[なるべく仕様を変えない方向で～]
	/// </summary>
	public class DratanorAnalizedVolumeChart : DratanorChartBase
	{
		#region メンバ変数
		DratanorAnalizedChartConfig		_config;
		/// <summary>
		/// ActiveBuy and Unqualified are outside this set, so days flagged only with those get no
		/// bar.
		/// </summary>
		EnumAnalysisType		_targetType = EnumAnalysisType.SuddenRiseBuy | EnumAnalysisType.DefectBuy |
												EnumAnalysisType.ReverseBuy | EnumAnalysisType.BalanceBuy | 
												EnumAnalysisType.BalanceBuy2 | EnumAnalysisType.SuddenFallSel |
												EnumAnalysisType.ReverseSel |EnumAnalysisType.DefectSel;
		#endregion

		#region コンストラクタ
		public DratanorAnalizedVolumeChart(DratanorAnalizedChartConfig config) : base(config != null ? config.Visible : false)
		{
			if (config == null)
				throw new ArgumentNullException("config");
			_config = config;			
		}
		#endregion

		#region DratanorChartBase の実装
		///<exception cref="ArgumentNullException">引数がnull</exception>
		protected override void DrawChart(Graphics g)
		{
			// The brush is created once and then recoloured for each bar.
			if (_brush == null)
				_brush = new SolidBrush(_config.LineColor);

			float x1 = ClientRect.Left;
			float x2;
			float yTop;
			// The margin is taken from each side of a bar, so the bar width is the slot width
			// minus two margins.
			float margin = _pixelPerDay * DayBoxMargin;
			float width = _pixelPerDay - margin*2;

			for (int i = ChartSpan.DataStartIndex; i <= ChartSpan.DataEndIndex; i++)
			{
				yTop = GetYPosition(_stockData[i].Volume);
				x2 = x1 + _pixelPerDay;
				if ((DratanorData[i] & _targetType) != 0)
				{
					//離脱買い追加条件
					if (DratanorData[i] == EnumAnalysisType.DefectBuy &&
						!DefectBuyBoxChart.IsWritableWithBalanceBuy(DratanorData, i))
					{
						// A day flagged only DefectBuy is skipped unless
						// DefectBuyBoxChart.IsWritableWithBalanceBuy allows it; x1 still advances
						// to keep later bars aligned.
						x1 = x2;
						continue;
					}

					((SolidBrush)_brush).Color = GetColor(DratanorData[i]);
					g.FillRectangle(_brush, x1+margin, yTop, width, ClientRect.Bottom-yTop);
				}
				x1 = x2;
			}
		}

		private Color GetColor(EnumAnalysisType anaType)
		{
			// The checks run in order, so combined flags take the first match: ReverseBuy and any
			// sell bit use bitwise tests, and the rest need an exact value. Example: ReverseBuy |
			// SuddenFallSel gets BuyColor, and unmatched flags fall back to LineColor.
			if ((anaType & EnumAnalysisType.ReverseBuy) != 0)
				return _config.BuyColor;
			if ((anaType & EnumAnalysisType.SelGroup) != 0)
				return _config.SelColor;
			if (anaType == EnumAnalysisType.BalanceBuy)
				return _config.BalanceBuy1.VolumeColor;
			if (anaType == EnumAnalysisType.BalanceBuy2)
				return _config.BalanceBuy2.VolumeColor;
			if (anaType == EnumAnalysisType.DefectBuy)
				return _config.DefectBuy.VolumeColor;
			if (anaType == EnumAnalysisType.SuddenRiseBuy)
				return _config.SuddenRiseBuy.VolumeColor;						

			return _config.LineColor;
		}

		#endregion
	}
}
