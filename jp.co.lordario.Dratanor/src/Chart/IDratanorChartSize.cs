/*
 * Contract for a chart layout: read-only rectangles for each drawing area, settable spacing
 * values, and Reset, which takes the whole canvas rectangle.
 */
using System.Drawing;

namespace jp.co.lordario.Dratanor.Chart
{
	public interface IDratanorChartSize
	{
		Rectangle YearChartRect { get;}
		Rectangle MonthChartRect { get;}
		Rectangle VolumeChartRect { get;}
		Rectangle MainChartRect { get;}
		Rectangle LeftPriceRect { get;}
		Rectangle RightPriceRect { get;}
		Rectangle TitleRect { get;}
		Rectangle CanvasRect { get;}

		int PriceTextWidth { get; set; }
		int CalenderLineHeight { get; set; }
		int Margin { get; set; }
		int TitleHeight { get; set; }

		void Reset(Rectangle canvasRect);
	}
}
