/*
 * Declares the main chart kinds and the contract of a chart builder, which draws using a size
 * layout, stock data, span and config, and exposes its pixel scaling and main chart.
 */
using System;
using jp.co.lordario.Stock.Chart;
using System.Drawing;
using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.Dratanor;

namespace jp.co.lordario.Dratanor.Chart
{
	public enum ChartType
	{
		Candle = 1,
		PosiNega = 2,
	}
	public interface IDratanorChartBuilder
	{
		void Draw(Graphics g);

		IDratanorChartSize ChartSize { get; set; }
		IDratanorStockData DratanorData { get; set; }
		ChartSpan Span { get; set; }
		float PixelPerDay { get;}
		double PricePerPixel { get;}

		DratanorChartConfig Config { get; set; }

		StockChartBase MainChart { get;}

		ChartType MainChartType { get; set; }
	}
}
