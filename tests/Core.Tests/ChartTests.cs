/*
 * Renders the main Dratanor chart and its index sub-chart onto a 600×400 bitmap and checks the
 * pixel count against a floor. It then checks how the in-memory step-line manager creates, looks
 * up and deletes configs. Both builders get their data, span and size through properties, and
 * their Draw method is passed to Drawn as an Action<Graphics>.
 */
using System;
using System.Drawing;
using jp.co.lordario.Dratanor;
using jp.co.lordario.Dratanor.Chart;
using jp.co.lordario.Dratanor.Config;
using jp.co.lordario.Stock.Chart;
using Xunit;

public class DratanorChartTests
{
    /// <summary>
    /// Counts every pixel whose ARGB value differs from opaque white, reading all 240,000 pixels
    /// one GetPixel call at a time.
    /// </summary>
    static int Drawn(Action<Graphics> draw)
    {
        using (var bmp = new Bitmap(600, 400))
        {
            // The Graphics is disposed before the scan, so the drawing is finished when the pixels
            // are read.
            using (var g = Graphics.FromImage(bmp))
                draw(g);
            int n = 0;
            for (int x = 0; x < 600; x++)
                for (int y = 0; y < 400; y++)
                    if (bmp.GetPixel(x, y).ToArgb() != Color.White.ToArgb()) n++;
            return n;
        }
    }

    [Fact]
    public void MainAndIndexChartsDrawIntoABitmap()
    {
        var cfg = CoreData.Manager(CoreData.DefaultDir()).GetDataConfig();
        var data = new DratanorStockData(CoreData.Daily(CoreData.Brand("1301"), CoreData.Days - 1), cfg);
        var config = new DratanorChartConfig(true);

        var main = new DratanorChartBuilder(config, new StepLineConfigEasyManager(new BrandStepLineConfigCollection()));
        main.DratanorData = data;
        main.Span = new ChartSpan(data.StockData);
        main.ChartSize = new DratanorChartSize(new Rectangle(0, 0, 600, 400));
        main.MainChartType = ChartType.Candle;
        // 2000 and 1000 are only floors on the count; PixelPerDay is read after Draw has run.
        Assert.True(Drawn(main.Draw) > 2000);
        Assert.True(main.PixelPerDay > 0);

        var sub = new DratanorIndexChartBuilder(config);
        sub.ChartType = DratanorIndexChartType.SmActive;
        sub.DratanorData = data;
        sub.Span = new ChartSpan(data.StockData);
        sub.ChartSize = new DratanorIndexChartSize(new Rectangle(0, 0, 600, 400));
        Assert.True(Drawn(sub.Draw) > 1000);
    }

    [Fact]
    public void StepLineSettingsAreKeptInMemory()
    {
        var mng = new StepLineConfigEasyManager(new BrandStepLineConfigCollection());
        var brand = CoreData.Brand("1301");
        // With false, GetConfig only looks up and gives null when the brand has none. With true,
        // it creates a config with a buy and a sell policy, and later lookups return that same
        // object.
        Assert.Null(mng.GetConfig(brand, false));
        var c = mng.GetConfig(brand, true);
        Assert.Equal(StepTradeLinePolicy.Buy, c.BuyConfig.Policy);
        Assert.Equal(StepTradeLinePolicy.Sel, c.SelConfig.Policy);
        Assert.Same(c, mng.GetConfig(brand, false));
        // This manager refuses Update with NotSupportedException, while Delete removes the config
        // from its collection.
        Assert.Throws<NotSupportedException>(() => mng.Update(c));
        mng.Delete(c);
        Assert.Empty(mng.GetCollection());
    }
}
