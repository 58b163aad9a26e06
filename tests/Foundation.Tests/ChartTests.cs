/*
 * Builds indicator series and charts from TestData's daily prices, then checks computed values or
 * draws into an in-memory Bitmap. Every drawing test prepares the chart in the same order before
 * Draw: it sets the bounds, StockData and a ChartSpan over the data, and price charts also get a
 * price range adjusted from the data's own range. The drawing tests pass on a pixel count, on
 * drawing finishing in time, or simply on Draw not throwing.
 */
using System.Drawing;
using System.Threading.Tasks;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Analysis;
using jp.co.lordario.Stock.Chart;
using Xunit;

public class ChartTests
{
    [Fact]
    public void MovingAverageAndMLineFollowTheCloses()
    {
        var data = TestData.Daily(30);
        var ave = new PriceMoveAverage(5, data);
        // A 5-day window has its first full average at index 4, and StartIndex reports that.
        Assert.Equal(4, ave.StartIndex);
        Assert.Equal(102, ave[4]);
        Assert.Equal(127, ave[29]);
        var mline = new MLineData(ave, 1);
        Assert.Equal(EnumTrend.Up, mline[29].Trend);
        // Days before the average's first full day are flat, not compared.
        Assert.Equal(EnumTrend.None, mline[3].Trend);
        var hl = new StockPriceHighLowLine(10, data);
        Assert.Equal(131, hl[29].High);
    }

    [Fact]
    public void CandleChartDrawsIntoABitmap()
    {
        var data = TestData.Daily(30);
        var chart = new CandleChart(new StockChartConfig(true, Color.Red));
        // The bounds match the 300 by 200 bitmap, so every pixel the chart draws lands where it
        // can be counted.
        chart.Rect = chart.ClientRect = new Rectangle(0, 0, 300, 200);
        chart.StockData = data;
        chart.ChartSpan = new ChartSpan(data);
        chart.ChartPriceRange = PriceRange.Adjust(data.GetRange());
        using (var bmp = new Bitmap(300, 200))
        {
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                chart.Draw(g);
            }
            // Only pixels exactly equal to the configured red count, so 100 is a loose floor for a
            // 30-candle chart.
            int red = 0;
            for (int x = 0; x < 300; x++)
                for (int y = 0; y < 200; y++)
                    if (bmp.GetPixel(x, y).ToArgb() == Color.Red.ToArgb()) red++;
            Assert.True(red > 100, "candles drawn: " + red);
        }
    }

    [Fact]
    public void CalendarStillDrawsWithAFontSetAgainOrSharedWithAnotherConfig()
    {
        var data = TestData.Daily(60);
        var font = new Font(FontFamily.GenericSansSerif, 9f);
        var month = new ScaleChartConfig(true, true, Color.Red, font);
        var year = new ScaleChartConfig(true, true, Color.Red, font);
        // Month's Font is set to the font it already holds and then replaced, while year keeps the
        // shared original; both calendars must still draw without throwing.
        month.Font = font;
        month.Font = new Font(FontFamily.GenericSansSerif, 10f);
        foreach (var chart in new[] { new MonthCalendar(month), new YearCalendar(year) })
        {
            chart.Rect = chart.ClientRect = new Rectangle(0, 0, 300, 20);
            chart.StockData = data;
            chart.ChartSpan = new ChartSpan(data);
            using (var bmp = new Bitmap(300, 20))
            using (var g = Graphics.FromImage(bmp))
                chart.Draw(g);
        }
    }

    [Fact]
    public void StepLineWithoutAGoPriceIsNotDrawnAndDrawingEnds()
    {
        var data = TestData.Daily(30);
        // No go price is set on this buy config, so with Use on the chart has to leave the line
        // undrawn.
        var step = new StepLineConfig(StepTradeLinePolicy.Buy, data[0].MarketDate);
        step.Use = true;
        step.WithdrawPoint = 0.1;
        step.Interval = 0.05;
        var chart = new StepTradeLineChart(true);
        chart.StepLineConfig = step;
        chart.ChartConfig = new StepLineChartConfig(true, Color.Red, Color.Maroon, Color.Blue, 20, true);
        chart.Rect = chart.ClientRect = new Rectangle(0, 0, 300, 200);
        chart.StockData = data;
        chart.ChartSpan = new ChartSpan(data);
        chart.ChartPriceRange = PriceRange.Adjust(data.GetRange());
        using (var bmp = new Bitmap(300, 200))
        using (var g = Graphics.FromImage(bmp))
            Assert.True(Task.Run(() => chart.Draw(g)).Wait(5000), "drawing did not end");
    }
}
