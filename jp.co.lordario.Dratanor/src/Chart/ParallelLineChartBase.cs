/*
 * Draws each signal as two horizontal lines at the high and low of a high/low series, running
 * leftward from the signal day over that series' day count. BalanceBuy and DefectBuy read
 * MHighLow, and BalanceBuy2 reads SHighLow.
 */
using System;
using System.Drawing;

using jp.co.lordario.Stock.Analysis;
using jp.co.lordario.Dratanor.Analysis;

namespace jp.co.lordario.Dratanor.Chart
{
	public abstract class ParallelLineChartBase : BoxChartBase
	{
		public ParallelLineChartBase(DratanorAnalizedChartConfig config)
			: base(config)
		{
		}

		private HighLowValue GetHighLowValue(int i)
		{
			switch (_dratanorData[i])
			{
				case EnumAnalysisType.DefectBuy:
				case EnumAnalysisType.BalanceBuy:
					// The value is read at the index before the signal day.
					return ((StockPriceHighLowLine)DratanorData.MHighLow)[i - 1];
				case EnumAnalysisType.BalanceBuy2:
					return ((StockPriceHighLowLine)DratanorData.SHighLow)[i - 1];
			}
			// Any other analysis type throws InvalidOperationException, as GetSpan does.
			throw new InvalidOperationException();
		}

		private int GetSpan(EnumAnalysisType at)
		{
			switch (at)
			{
				case EnumAnalysisType.DefectBuy:
				case EnumAnalysisType.BalanceBuy:
					return DratanorData.MHighLow.Config.Day;
				case EnumAnalysisType.BalanceBuy2:
					return DratanorData.SHighLow.Config.Day;
			}
			throw new InvalidOperationException();
		}

		/// <remarks>
		///		X-startMin=(targetIndex - ChartSpan.DataStartIndex) * PixelPerDay
		///		X-length=(_pixelPerDay * GetSpan(DratanorData[targetIndex]))
		/// </remarks>
		protected override void DrawFrame(Graphics g, int targetIndex, BalanceBuyChartConfig config)
		{
			if ((targetIndex < ChartSpan.DataStartIndex) || (targetIndex > ChartSpan.DataEndIndex))
			{
				return;
			}
			HighLowValue hlv = GetHighLowValue(targetIndex);
			float x1 = ClientRect.Left + PixelPerDay * (targetIndex - ChartSpan.DataStartIndex);
			float y1 = GetYPosition(hlv.High);
			float height = GetYPosition(hlv.Low) - y1;

			float width = PixelPerDay * GetSpan(DratanorData[targetIndex]);
			// Lines that would start left of the client area are shortened: with left 60, x1 80
			// and width 40, width becomes 20 and drawing starts at 60.
			if (x1 - width < ClientRect.Left)
			{
				width -= ClientRect.Left - (x1 - width);
			}
			DrawFrame(g,
				x1 - width, y1, width, height, config);
		}

		protected override void DrawFrame(Graphics g,
			float x1, float y1, float width, float height, BalanceBuyChartConfig config)
		{
			using (Pen p = new Pen(config.BoxColor))
			{
				p.Width = 2;
				if (x1 < ClientRect.Left)
				{
					x1 = ClientRect.Left;
				}

				// Only the top and bottom edges are stroked, 2 pixels wide, not a filled box.
				g.DrawLine(p, x1, y1, x1 + width, y1);
				g.DrawLine(p, x1, y1 + height, x1 + width, y1 + height);
			}
		}
	}
}
