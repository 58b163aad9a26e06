/*
 * Draws a pair of horizontal high and low lines on the analysed chart for a day flagged BalanceBuy
 * or BalanceBuy2. DrawFrame first drops targets past the visible span. GetXIndexs then picks the
 * day range: for BalanceBuy it searches back for the day whose MBrisk value equals
 * MBrisk.GetMaxValue(targetIndex), and for BalanceBuy2 it takes MHighLow.Day days ending the day
 * before the signal. DrawHighLowLine draws MHighLow's high and low at the range end across that
 * width.
 */
using jp.co.lordario.Stock.Chart;
using System.Drawing;
using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.Stock.Analysis;

namespace jp.co.lordario.Dratanor.Chart
{
	public class BalanceBuyHighLowLineChart : BalanceBuyLineChart
	{
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="BalanceBuyHighLowLineChart"/> class.
		/// </summary>
		/// <param name="config">The config.</param>
		public BalanceBuyHighLowLineChart(DratanorAnalizedChartConfig config)
            : base(config)
        {
        }
		#endregion

		#region Private Methods
		/// <summary>
		/// Leaves zero in an index to mean "nothing to draw", and DrawFrame checks for that value.
		/// </summary>
		private void GetXIndexs(int targetIndex, out int startIndex, out int endIndex)
		{
			startIndex = endIndex = 0;

			// Both branches use exact equality, so a day whose flags combine BalanceBuy with
			// another bit yields no range.
			if (DratanorData[targetIndex] == EnumAnalysisType.BalanceBuy)
			{
				if (targetIndex > ChartSpan.DataStartIndex)
				{
					// 条件成立日から1年間の移動平均乖離度率が最大値（491の場合も含む）となった日を探す
					for (int index = targetIndex - 1 - 239, i = targetIndex - 1; i >= index; --i)
					{
						// Scans from the day before the target back to targetIndex - 240 and stops
						// at the most recent day matching the maximum.
						if (DratanorData.MBrisk[i] == DratanorData.MBrisk.GetMaxValue(targetIndex))
						{
							// 見つかれば、そこから1年前の同値位置を取得し描画開始点とする
							startIndex = i - (DratanorData.MHighLow.Day - 1);
							// Example: with MHighLow.Day 240 and a match at i = 500, the range
							// runs from 261 to 500.
							endIndex = i;

							// データの始まり
							if (endIndex <= ChartSpan.DataStartIndex)
							{
								// A range ending at or before the visible start is turned into
								// zero, so DrawFrame skips it.
								endIndex = 0;
							}

							return;
						}
					}
				}
			}
			else if (DratanorData[targetIndex] == EnumAnalysisType.BalanceBuy2)
			{
				// Example: for targetIndex 300 and Day 240, endIndex is 299 and startIndex is 60.
				endIndex = targetIndex - 1;
				startIndex = endIndex - (DratanorData.MHighLow.Day - 1);

				// データの始まり
				if (startIndex < ChartSpan.DataStartIndex)
				{
					// Clamps the start to the first visible day; the end is still checked
					// separately below.
					startIndex = ChartSpan.DataStartIndex;
				}

				// データの始まり付近
				if (endIndex <= ChartSpan.DataStartIndex)
				{
					endIndex = 0;
				}
			}
		}
		#endregion
		#region Protected Methods
		///<exception cref="ArgumentNullException">引数がnull</exception>
		///<exception cref="ArgumentOutOfRangeException">引数が範囲外</exception>
		protected override void DrawFrame(Graphics g, int targetIndex, BalanceBuyChartConfig config)
		{
			if (targetIndex > ChartSpan.DataEndIndex)
				return;

			int startIndex;
			int endIndex;

			GetXIndexs(targetIndex, out startIndex, out endIndex);
			// A zero in either index means no match, an unmatched signal type, or a range ending
			// before the visible span.
			if (startIndex == 0 || endIndex == 0)
			{
				return;
			}

			DrawHighLowLine(g, startIndex, endIndex);
		}

		protected void DrawHighLowLine(Graphics g, int start, int end)
		{
			using (Pen pen_h = new Pen(DratanorData.MHighLow.Config.HighColor))
			using (Pen pen_l = new Pen(DratanorData.MHighLow.Config.LowColor))
			{
				pen_h.Width = pen_l.Width = 2;

				float x1, x2, y1h, y1l, y2;
				// x1 is the left edge of the start day's slot, pulled to ClientRect.Left when the
				// start lies before the span. x2 is the right edge of the end day's slot. Example:
				// with PixelPerDay 4, DataStartIndex 100, start 90 and end 120, x1 goes from Left
				// - 40 to Left, and x2 is Left + 84.
				x1 = ClientRect.Left + PixelPerDay * (start - ChartSpan.DataStartIndex);
				x1 = (x1 < ClientRect.Left) ? ClientRect.Left : x1;
				x2 = ClientRect.Left + PixelPerDay * (end - ChartSpan.DataStartIndex + 1);
				// Both lines take their value from the end day, so they stay level across the
				// whole range.
				y1h = GetYPosition(DratanorData.MHighLow[end].High);
				y1l = GetYPosition(DratanorData.MHighLow[end].Low);
				// y2 is one pixel below the bottom; the low line is drawn only when it is not
				// below this.
				y2 = ClientRect.Bottom + 1;

				// 描画位置が描画範囲内にあるか？
				if (y1h >= ClientRect.Top)
				{
					g.DrawLine(pen_h, x1, y1h, x2, y1h);
				}

				// 描画位置が描画範囲内にあるか？
				if (y1l <= y2)
				{
					g.DrawLine(pen_l, x1, y1l, x2, y1l);
				}
			}
		}
		#endregion
	}
}
