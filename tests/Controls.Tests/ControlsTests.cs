using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using jp.co.lordario.Dratanor;
using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.Dratanor.Chart;
using jp.co.lordario.Dratanor.Config;
using jp.co.lordario.Dratanor.Controls;
using jp.co.lordario.Dratanor.Controls.ConditionViews;
using jp.co.lordario.Dratanor.Controls.Dialogs;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Chart;
using jp.co.lordario.Stock.UI;
using jp.co.lordario.UI;
using Xunit;

/// <summary>003's controls as 007 joins them, on data from 011 and the files of 016's site/default.</summary>
[Collection("WinForms")]
public class ControlsTests
{
    static string Site()
    {
        string root = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "Lordario.slnx"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
        return Path.Combine(root, "016_jpcolordarioWebWebServiceDratano/site/default");
    }

    static DratanorConfigXmlManager Manager() { return new DratanorConfigXmlManager(Path.Combine(Site(), "GoldenRule.config")); }

    static ConditionTextXmlReader Texts() { return new ConditionTextXmlReader(File.ReadAllText(Path.Combine(Site(), "ConditionText.xml"))); }

    /// <summary>160 weekdays of a brand whose close swings around 1000; analysed with the standard condition, as 007's data factory hands it on.</summary>
    static DratanorAnalizedData Data()
    {
        var brand = new Brand("1301", "1301A", "銘柄1301", new Market("A", "東証一部"), new DateTime(2024, 1, 1), BrandAttribute.None);
        var list = new List<IStockRecord>();
        for (DateTime d = new DateTime(2024, 1, 1); list.Count < 160; d = d.AddDays(1))
        {
            if (d.DayOfWeek == DayOfWeek.Saturday || d.DayOfWeek == DayOfWeek.Sunday) continue;
            double c = 1000 + 100 * Math.Sin(list.Count / 9.0);
            list.Add(new StockRecord(d, c - 3, c + 10, c - 10, c, 100000 + 1000 * (list.Count % 7)));
        }
        var mng = Manager();
        var data = new DratanorStockData(new StockData(new StockRecordArrayReader(brand, EnumStockDataType.Day, list.ToArray())), mng.GetDataConfig());
        return new DratanorAnalizedData(data, mng.GetAnalyzer(null).NormalAnalyzer);
    }

    static int Inked(Image img)
    {
        var bmp = (Bitmap)img;
        int n = 0;
        for (int x = 0; x < bmp.Width; x++)
            for (int y = 0; y < bmp.Height; y++)
                if (bmp.GetPixel(x, y).ToArgb() != Color.White.ToArgb()) n++;
        return n;
    }

    static IEnumerable<T> All<T>(Control c) where T : Control
    {
        foreach (Control child in c.Controls)
        {
            if (child is T) yield return (T)child;
            foreach (T t in All<T>(child)) yield return t;
        }
    }

    static T Named<T>(Control c, string name) where T : Control { return (T)c.Controls.Find(name, true)[0]; }

    [Fact]
    public void ChartBoxesDrawABrandAndReportThePriceUnderTheMouse()
    {
        var data = Data();
        var config = new DratanorChartConfig(true);
        using (var form = new Form())
        {
            var main = new DratanorChartBox { Size = new Size(600, 400), Parent = form };
            main.Builder = new DratanorChartBuilder(config, new StepLineConfigEasyManager(new BrandStepLineConfigCollection()));
            main.ChartSize = new DratanorChartSize();
            main.ToolTipVisible = true;
            main.DratanorData = data;
            main.Span = new ChartSpan(data.StockData, data.StockData[data.Count - 1].MarketDate, 120, 0);
            int drawn = 0;
            main.ChartDrawed += delegate { drawn++; };
            main.Draw();
            Assert.Equal(1, drawn);
            Assert.True(Inked(main.Image) > 5000);

            ChartMouseMoveEventArgs moved = null;
            main.MouseMoveOnChart += (s, e) => moved = e;
            Rectangle r = main.ChartSize.MainChartRect;
            main.PerformMouseMove(new MouseEventArgs(MouseButtons.None, 0, r.Right + 50, r.Top - 10, 0));
            Assert.Equal(main.Span.DataEndIndex, moved.DataIndex);
            Assert.Equal(main.MainChart.ChartPriceRange.High, moved.StockPrice);
            Assert.True(main.ToolTipVisible);

            var index = new DratanorChartBox { Size = new Size(600, 150), Parent = form };
            index.Builder = new DratanorIndexChartBuilder(config) { ChartSize = new DratanorIndexChartSize() };
            index.DratanorData = data;
            index.Span = main.Span;
            index.Draw();
            Assert.True(Inked(index.Image) > 1000);
        }
    }
}
