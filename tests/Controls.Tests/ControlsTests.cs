/*
 * Builds chart boxes, the index-chart menu, the analyzer combo box, the detail panels and the
 * condition dialogs on a made-up brand and on a copy of the service's default site files, then
 * checks what they draw, select and write back. Site copies the default site folder into a new
 * temp directory on every call, so each Manager and Texts call works on its own files. Data makes
 * 160 weekdays of prices and analyses them. Inked counts non-white pixels as a rough measure of
 * drawing, and All and Named find controls anywhere in a control tree. Dialogs are disposed with
 * using, and the tests run in the WinForms collection.
 */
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

/// <summary>Dratanor.Controls's controls as Dratanor.App.Core joins them, on data from Dratanor and the files of Web.WebService.DratanorService's site/default.</summary>
[Collection("WinForms")]
public class ControlsTests
{
    static string Site()
    {
        // Walks up to the folder holding the solution file. TrimEnd is needed because the base
        // directory ends in '/', and GetDirectoryName of "/x/bin/Debug/" would give "/x/bin/Debug"
        // rather than "/x/bin".
        string root = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "Lordario.slnx"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
        // A fresh copy: removing an analyzer from the manager's collection deletes its file.
        string dir = Path.Combine(Path.GetTempPath(), "controls-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        foreach (string f in Directory.GetFiles(Path.Combine(root, "jp.co.lordario.Web.WebService.DratanorService/site/default")))
            File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
        return dir;
    }

    /// <summary>
    /// Each call copies the site again, so two managers in one test never share a file.
    /// </summary>
    static DratanorConfigXmlManager Manager() { return new DratanorConfigXmlManager(Path.Combine(Site(), "GoldenRule.config")); }

    static ConditionTextXmlReader Texts() { return new ConditionTextXmlReader(File.ReadAllText(Path.Combine(Site(), "ConditionText.xml"))); }

    /// <summary>160 weekdays of a brand whose close swings around 1000; analysed with the standard condition, as Dratanor.App.Core's data factory hands it on.</summary>
    static DratanorAnalizedData Data()
    {
        // The brand's code is used as the key of the made-up data.
        var brand = new Brand("1301", "1301A", "銘柄1301", new Market("A", "東証一部"), new DateTime(2024, 1, 1), BrandAttribute.None);
        var list = new List<IStockRecord>();
        for (DateTime d = new DateTime(2024, 1, 1); list.Count < 160; d = d.AddDays(1))
        {
            if (d.DayOfWeek == DayOfWeek.Saturday || d.DayOfWeek == DayOfWeek.Sunday) continue;
            // The close follows a sine wave of amplitude 100 around 1000 with a period of 2π·9,
            // about 57 records, so 160 records cover nearly three swings. Open is close − 3, high
            // and low are ±10, and volume steps by 1000 over a 7-record cycle.
            double c = 1000 + 100 * Math.Sin(list.Count / 9.0);
            list.Add(new StockRecord(d, c - 3, c + 10, c - 10, c, 100000 + 1000 * (list.Count % 7)));
        }
        var mng = Manager();
        // The day records go through the plain StockData reader and then gain the manager's data
        // config.
        var data = new DratanorStockData(new StockData(new StockRecordArrayReader(brand, EnumStockDataType.Day, list.ToArray())), mng.GetDataConfig());
        // The item that GetAnalyzer(null) returns supplies the NormalAnalyzer used for the
        // analysis.
        return new DratanorAnalizedData(data, mng.GetAnalyzer(null).NormalAnalyzer);
    }

    static int Inked(Image img)
    {
        // The cast requires a Bitmap. Pixels are compared as ARGB, so transparent or off-white
        // pixels also count as inked.
        var bmp = (Bitmap)img;
        int n = 0;
        for (int x = 0; x < bmp.Width; x++)
            for (int y = 0; y < bmp.Height; y++)
                if (bmp.GetPixel(x, y).ToArgb() != Color.White.ToArgb()) n++;
        return n;
    }

    static IEnumerable<T> All<T>(Control c) where T : Control
    {
        // Depth-first with each parent before its descendants; controls that are not of type T are
        // still searched inside.
        foreach (Control child in c.Controls)
        {
            if (child is T) yield return (T)child;
            foreach (T t in All<T>(child)) yield return t;
        }
    }

    /// <summary>
    /// Searches all descendants and takes the first match; with no match, indexing [0] throws.
    /// </summary>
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
            // The span ends at the last record's date and spans 120.
            main.Span = new ChartSpan(data.StockData, data.StockData[data.Count - 1].MarketDate, 120, 0);
            int drawn = 0;
            main.ChartDrawed += delegate { drawn++; };
            main.Draw();
            // One Draw call must raise ChartDrawed exactly once.
            Assert.Equal(1, drawn);
            // 5000 of the 600 × 400 = 240000 pixels is the bar for having drawn the brand.
            Assert.True(Inked(main.Image) > 5000);

            ChartMouseMoveEventArgs moved = null;
            main.MouseMoveOnChart += (s, e) => moved = e;
            Rectangle r = main.ChartSize.MainChartRect;
            // The pointer is placed 50 px right of and 10 px above the main chart area, which is
            // outside it; the assertions expect it clamped to the span's last index and to the top
            // of the price range.
            main.PerformMouseMove(new MouseEventArgs(MouseButtons.None, 0, r.Right + 50, r.Top - 10, 0));
            Assert.Equal(main.Span.DataEndIndex, moved.DataIndex);
            Assert.Equal(main.MainChart.ChartPriceRange.High, moved.StockPrice);
            Assert.True(main.ToolTipVisible);

            var index = new DratanorChartBox { Size = new Size(600, 150), Parent = form };
            index.Builder = new DratanorIndexChartBuilder(config) { ChartSize = new DratanorIndexChartSize() };
            index.DratanorData = data;
            // The index box shares the main box's span so both show the same records.
            index.Span = main.Span;
            index.Draw();
            Assert.True(Inked(index.Image) > 1000);
        }
    }

    [Fact]
    public void IndexChartMenuSwitchesTheIndexChartType()
    {
        var data = Data();
        var builder = new DratanorIndexChartBuilder(new DratanorChartConfig(true)) { ChartSize = new DratanorIndexChartSize() };
        var menu = new DratanorIndexChartSelectMenu();
        var box = new DratanorChartBox { Size = new Size(600, 150), Builder = builder, DratanorData = data, ContextMenu = menu };
        box.Span = new ChartSpan(data.StockData, data.StockData[data.Count - 1].MarketDate, 120, 0);
        // The handler pushes the chosen type into the builder and redraws, so the image changes
        // with the menu.
        menu.SelectedMenuChanged += delegate { builder.ChartType = menu.SelectedChart; box.Draw(); };
        // MUpDown is the menu's initial choice.
        Assert.Equal(DratanorIndexChartType.MUpDown, menu.SelectedChart);

        menu.MenuItems[2].PerformClick();
        Assert.Equal(DratanorIndexChartType.SmActive, builder.ChartType);
        // The clicked item becomes the only checked one.
        Assert.Equal(new[] { false, false, true }, menu.MenuItems.Cast<MenuItem>().Select(m => m.Checked));
        // Two chart types are told apart by their inked-pixel counts.
        int brisk = Inked(box.Image);
        menu.MenuItems[1].PerformClick();
        Assert.Equal(DratanorIndexChartType.LmDeviation, builder.ChartType);
        Assert.NotEqual(brisk, Inked(box.Image));
    }

    [Fact]
    public void AnalyzerComboBoxListsEditableItemsOnlyWhenAskedAndFollowsTheCollection()
    {
        var items = Manager().GetAnalyzers();
        var standard = items[0];
        // The first shipped analyzer is read-only; the combo lists only read-only items until
        // VisibleEditableItem is set.
        Assert.True(standard.ReadOnly);
        var user = (DratanorAnalyzerItem)standard.Clone();
        user.Name = "ユーザー";
        user.ReadOnly = false;
        items.Add(user);
        var combo = new AnalyzerComboBox { Analyzers = items };
        Assert.Equal(new[] { standard }, combo.Items.Cast<object>());
        combo.VisibleEditableItem = true;
        combo.SelectedItem = user;
        // The combo must follow removals from the collection it was given, and the selection
        // survives because the removed item was not selected.
        items.Remove(standard);
        Assert.Equal(new[] { user }, combo.Items.Cast<object>());
        Assert.Same(user, combo.SelectedItem);
    }

    [Fact]
    public void DetailPanelsDrawADay()
    {
        var data = Data();
        var panels = new StockPriceInfoEx[] { new StockPriceInfoEx(), new BalanceBuy1Info(), new BalanceBuy2Info(), new BalanceBuy3Info(), new BalanceBuyCommonInfo(), new LowPirceAlertInfo() };
        var dratanor = new DratanorDataInfo();
        foreach (StockPriceInfoBase p in panels.Cast<StockPriceInfoBase>().Concat(new[] { dratanor }))
        {
            p.Width = 200;
            // The StockPriceInfoEx panels take data through their own property, while the one
            // DratanorDataInfo takes it through its property.
            if (p is StockPriceInfoEx) ((StockPriceInfoEx)p).DratanorData = data; else dratanor.DratanorData = data;
            p.Clear();
            // The cleared image is cloned as the blank reference each panel's drawing is compared
            // against.
            var blank = (Bitmap)p.Image.Clone();
            // Draws the record 30 before the end, which is index 130 of 160.
            p.Draw(data.Count - 30);
            var bmp = (Bitmap)p.Image;
            bool changed = false;
            // The search stops at the first pixel that differs.
            for (int x = 0; x < bmp.Width && !changed; x++)
                for (int y = 0; y < bmp.Height && !changed; y++)
                    changed = bmp.GetPixel(x, y) != blank.GetPixel(x, y);
            Assert.True(changed, p.GetType().Name);
        }
    }

    [Fact]
    public void ConditionDialogAppliesAnEditedValueToTheAnalyzer()
    {
        var items = Manager().GetAnalyzers();
        var item = (DratanorAnalyzerItem)items[0].Clone();
        item.ReadOnly = false;
        items.Add(item);
        using (var dlg = new AnalysisConditionDialog())
        {
            dlg.TextReader = Texts();
            dlg.Analyzers = items;
            int applied = 0;
            dlg.ConditionApplied += delegate { applied++; };
            // BalanceBuy opens the condition whose pre-main tab holds the value edited below.
            dlg.SetDefaultAnalyzer(item, EnumAnalysisType.BalanceBuy);
            dlg.Show();

            // The first PercentageUpDown inside the tab is taken as BalanceBuy1's pre value, which
            // the assertion then checks.
            var pre = All<PercentageUpDown>(Named<TabPage>(dlg, "tpPreMain")).First();
            pre.Value = 0.25;
            Named<Button>(dlg, "btnApply").PerformClick();
            Assert.Equal(1, applied);
            // Compared to 9 decimal places because the value is a double.
            Assert.Equal(0.25, item.IndexAnalyzer.Condition.BalanceBuy1.Pre.Value, 9);
            // The written XML must carry the value, so the edit reached the item itself and not
            // only the view.
            Assert.Contains("Value=\"0.25\"", new DratanorAnalysisConditionXmlWriter().Write(item));
        }
    }

    [Fact]
    public void DefaultAnalyzerOpensTheFirstConditionOfTheTypeOrTheAnalyzerAlone()
    {
        var items = Manager().GetAnalyzers();
        using (var dlg = new AnalysisConditionDialog { TextReader = Texts(), Analyzers = items })
        {
            var tree = Named<TreeView>(dlg, "tvConditions");
            // For NoAction, a condition of type Unqualified is expected to be selected and its
            // views fill the pre-main tab; for Usr, the analyzer node itself is selected and the
            // tab is left empty.
            dlg.SetDefaultAnalyzer(items[0], EnumAnalysisType.NoAction);
            Assert.Equal(EnumAnalysisType.Unqualified, ((ConditionNode)tree.SelectedNode).Condition.Type);
            Assert.NotEmpty(Named<TabPage>(dlg, "tpPreMain").Controls);
            dlg.SetDefaultAnalyzer(items[0], EnumAnalysisType.Usr);
            Assert.IsType<AnalyzerItemNode>(tree.SelectedNode);
            Assert.Empty(Named<TabPage>(dlg, "tpPreMain").Controls);
        }
    }

    [Fact]
    public void EveryConditionOfTheStandardAnalyzerGetsItsViewsFromTheShippedTexts()
    {
        var node = new AnalyzerItemNode(Manager().GetAnalyzer(null), Texts());
        var conditions = node.Nodes.Cast<RootConditionNode>().SelectMany(r => r.Nodes.Cast<ConditionNode>()).ToList();
        // The standard analyzer's root nodes hold 19 conditions in all; each must get both views
        // from the shipped texts and start out unedited.
        Assert.Equal(19, conditions.Count);
        foreach (ConditionNode c in conditions)
        {
            c.CreateView();
            Assert.NotNull(c.PreMainView);
            Assert.NotNull(c.UnqualifiedView);
            Assert.False(c.IsConditionEdited, c.Text);
        }
        // Type None has no pre-main texts at all.
        Assert.Empty(Texts().Read(EnumAnalysisType.None).PreMain);
    }

    [Fact]
    public void NewConditionIsACopyOfTheSelectedAnalyzerUnderAFreeName()
    {
        var items = Manager().GetAnalyzers();
        using (var dlg = new AnalysisConditionDialog())
        {
            dlg.TextReader = Texts();
            dlg.Analyzers = items;
            // The new-condition dialog is modal, so a WinForms timer, which ticks on the UI thread
            // inside the modal loop, finds it and presses OK, stopping itself once the dialog is
            // found.
            var timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                var create = Application.OpenForms.OfType<NewConditionDialog>().FirstOrDefault();
                if (create == null) return;
                timer.Stop();
                Named<Button>(create, "btnOK").PerformClick();
            };
            dlg.Show();
            timer.Start();
            // PerformClick returns only after the modal dialog has closed.
            Named<Button>(dlg, "btnNew").PerformClick();
            Assert.Equal(2, items.Count);
            // The free name is ユーザー定義1 because the shipped collection held only the standard item.
            Assert.Equal("ユーザー定義1", items[1].Name);
            Assert.False(items[1].ReadOnly);
            // The copy has its own condition object, so editing it leaves the standard analyzer
            // unchanged.
            Assert.NotSame(items[0].NormalAnalyzer.Condition, items[1].NormalAnalyzer.Condition);
            Assert.Equal(2, Named<TreeView>(dlg, "tvConditions").Nodes.Count);
        }
    }

    [Fact]
    public void StepPriceChooserGivesTheCheckedPrice()
    {
        // Open 1000, high 1100, low 900, close 1050; the dialog starts on the close and then
        // follows the checked radio button.
        var rec = new StockRecord(new DateTime(2024, 1, 4), 1000, 1100, 900, 1050, 1000);
        using (var dlg = new StockPriceSelectDialog(rec))
        {
            Assert.Equal(1050, dlg.SelectedValue);
            Named<RadioButton>(dlg, "rbHigh").Checked = true;
            Assert.Equal(1100, dlg.SelectedValue);
        }
    }
}
