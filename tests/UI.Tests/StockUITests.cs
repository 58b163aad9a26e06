/*
 * Drives the stock UI controls and dialogs without a user, through their members and the TestData
 * helpers. Typing is simulated by a BrandTextBox subclass that sets the text and raises the Enter
 * key press, and modal dialogs are answered by callbacks passed to TestData.OnDialog before the
 * step that opens them. ValueColumn and Same compare the value area of the price panel pixel by
 * pixel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using jp.co.lordario;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Chart;
using jp.co.lordario.Stock.UI;
using jp.co.lordario.Stock.UI.FavoriteBrandControls;
using jp.co.lordario.UI;
using Xunit;

namespace UI.Tests
{
    public class StockUITests
    {
        /// <summary>BrandTextBox with the Enter key reachable, as a user types it.</summary>
        class KeyBrandTextBox : BrandTextBox
        {
            /// <summary>
            /// Calls the protected OnKeyPress with a carriage return, the character the Enter key
            /// produces, after setting the text.
            /// </summary>
            public void Enter(string text) { Text = text; OnKeyPress(new KeyPressEventArgs('\r')); }
        }

        [Fact]
        public void BrandTextBox_FindsByCodeAndName_StepsAndReportsListEnds()
        {
            var box = new KeyBrandTextBox();
            box.BrandDictionary = TestData.BrandDic;
            var ends = new List<int>();
            // Records the attribute each time a move runs past an end of the list.
            box.NotifyHasNoMoreBrandException += (s, att) => ends.Add((int)att);
            box.SelectedBrandChanged += (s, b) => { };

            // A name with one match selects it, and a code selects its brand directly.
            box.Enter("日産");
            Assert.Equal("7201", box.SelectedBrand.Code);
            box.Enter("9984");
            Assert.Equal("9984", box.SelectedBrand.Code);
            // 9984 is the last brand, so stepping next reports NotNextBrand.
            box.MoveNextBrand();
            Assert.Equal(new[] { (int)BrandAttribute.NotNextBrand }, ends);

            // The brands before 9984 in TestData's dictionary, nearest first.
            string[] codes = { "7267", "7203", "7201", "1001" };
            foreach (string code in codes)
            {
                box.MovePrevBrand();
                Assert.Equal(code, box.SelectedBrand.Code);
            }
            // Stepping back from 1001 reports NotPreviousBrand and keeps 1001 selected.
            box.MovePrevBrand();
            Assert.Equal(new[] { (int)BrandAttribute.NotNextBrand, (int)BrandAttribute.NotPreviousBrand }, ends);
            Assert.Equal("1001", box.SelectedBrand.Code);
        }

        [Fact]
        public void BrandTextBox_SeveralMatches_OpenTheChooser()
        {
            var box = new KeyBrandTextBox();
            box.BrandDictionary = TestData.BrandDic;
            string[] listed = null;
            // The handler records the first two entries the chooser lists, picks the second and
            // closes with OK.
            TestData.OnDialog<jp.co.lordario.Stock.UI.BrandSelectDialog>(d =>
            {
                var list = (BrandListBox)d.Controls[0];
                listed = new[] { list[0].Code, list[1].Code };
                list.SelectedIndex = 1;
                d.DialogResult = DialogResult.OK;
            });

            // A name matching more than one brand opens the chooser instead of selecting.
            box.Enter("自動車");

            Assert.Equal(new[] { "7201", "7203" }, listed);
            Assert.Equal("7203", box.SelectedBrand.Code);
        }

        [Fact]
        public void MarketDateComboBox_CalendarAndSpanPickers()
        {
            StockData data = TestData.Daily(10);
            var form = new Form();
            var cmb = new MarketDateComboBox();
            form.Controls.Add(cmb);
            cmb.SetDateList(data, 0);
            // After loading, the selection is the last date in the data.
            Assert.Equal(data[9].MarketDate, cmb.SelectedDate);

            // カレンダー: a listed trading date picked in the calendar becomes the selection.
            TestData.OnDialog<CalenderDialog>(d => { d.SelectedDate = data[2].MarketDate; d.DialogResult = DialogResult.OK; });
            // With span changes off, the first context-menu item opens the calendar.
            cmb.ContextMenu.MenuItems[0].PerformClick();
            Assert.Equal(data[2].MarketDate, cmb.SelectedDate);

            // 期間選択: the chosen span is reported, ending at the last listed date.
            cmb.EnableChangeSpan = true;
            DateSpan? reported = null;
            cmb.SelectedSpanChanged += (s, span) => reported = span;
            TestData.OnDialog<FormTargetSpanCalender>(d => d.DialogResult = DialogResult.OK);
            cmb.ContextMenu.MenuItems[0].PerformClick();
            // Closing with OK and no changes reports a span ending at the data's last date.
            Assert.Equal(data[9].MarketDate, reported.Value.End);
            form.Dispose();
        }

        [Fact]
        public void MultiMarketSelectControl_ChecksTheGivenMarkets()
        {
            var ctl = new MultiMarketSelectControl();
            ctl.SetMarketList(TestData.MarketDic.GetMarketCollection());
            var pick = new MarketCollection();
            pick.Add(TestData.MarketDic.FindByCode("OS"));

            // Select checks only the given markets; GetSelectedMarkets reads the checks back.
            ctl.Select(pick);

            MarketCollection sel = ctl.GetSelectedMarkets();
            Assert.Equal(1, sel.Count);
            Assert.Equal("OS", sel[0].MarketCode);
        }

        [Fact]
        public void StepLineSettingTabPage_ValuesIn_Verify_UpdateConfig()
        {
            StockData data = TestData.Daily(10);
            var tabs = new TabControl();
            var page = new StepLineSettingTabPage();
            tabs.TabPages.Add(page);
            // A sell config with entry price 0 and withdraw point 0.05; the page title follows the
            // policy.
            var config = new StepLineConfig(StepTradeLinePolicy.Sel, true, data[3].MarketDate, 0, 0.05, 0.1);

            page.Config = config;
            page.StockData = data;
            Assert.Equal("売り出動", page.Text);
            // VerifyControlValues runs before UpdateConfig, which writes the control values back
            // into the config instance that was assigned.
            page.VerifyControlValues();
            page.UpdateConfig();
            // The empty entry price was filled from that day's close and written back.
            Assert.Equal(data[3].ClosePrice, config.GoPoint);
            Assert.Equal(0.05, config.WithdrawPoint, 6);

            // A buy config with entry price 1000 but withdraw point 0 fails verification.
            page.Config = new StepLineConfig(StepTradeLinePolicy.Buy, true, data[3].MarketDate, 1000, 0, 0.1);
            Assert.Equal("買い出動", page.Text);
            Assert.Throws<InvalidOperationException>(() => page.VerifyControlValues());
        }

        static Bitmap ValueColumn(StockPriceInfo info)
        {
            // Crops out the title and everything left of x 90, keeping only the drawn values.
            return ((Bitmap)info.Image).Clone(new Rectangle(90, info.TitleHeight, info.Width - 90, info.Height - info.TitleHeight), info.Image.PixelFormat);
        }

        static bool Same(Bitmap a, Bitmap b)
        {
            // Compares every pixel of a; b must be at least as large.
            for (int x = 0; x < a.Width; x++)
                for (int y = 0; y < a.Height; y++)
                    if (a.GetPixel(x, y) != b.GetPixel(x, y)) return false;
            return true;
        }

        [Fact]
        public void StockPriceInfo_DrawsADaysValues_HidesDetail_MovesFromItsMenu()
        {
            var info = new StockPriceInfo();
            info.Width = 220;
            info.Title = "株価";
            info.StockData = TestData.Daily(3);
            info.Clear();
            Assert.Equal(info.Height, info.Image.Height);
            // After Clear the image matches the panel height, which exceeds the title plus seven
            // item rows.
            Assert.True(info.Height > info.TitleHeight + 7 * info.ItemHeight);

            info.Draw(0);
            Bitmap day0 = ValueColumn(info);
            info.Draw(1);
            Bitmap day1 = ValueColumn(info);
            info.Draw(0);
            Assert.False(Same(day0, day1));
            // Redrawing day 0 after day 1 reproduces its pixels exactly, so each Draw repaints the
            // whole value area.
            Assert.True(Same(day0, ValueColumn(info)));

            info.HideDetail = true;
            // Hiding the detail collapses the panel to its title height.
            Assert.Equal(info.TitleHeight, info.Height);

            int up = 0;
            info.MoveUp += (s, e) => up++;
            info.ContextMenuVisible = true;
            // The first context-menu item raises MoveUp once.
            info.ContextMenuStrip.Items[0].PerformClick();
            Assert.Equal(1, up);
        }

        [Fact]
        public void BrandListViewControl_MarketChoiceLoadsItsBrands()
        {
            var form = new Form();
            var view = new BrandListViewControl();
            form.Controls.Add(view);
            view.BrandDictionary = TestData.BrandDic;
            view.MarketDictionary = TestData.MarketDic;
            form.Show();

            view.SelectedMarket = TestData.MarketDic.FindByCode("OS");
            // The brand list fills in later, so messages are pumped until it is set and the
            // control is enabled again.
            TestData.PumpUntil(() => view.BrandList != null && view.Enabled);

            var ids = new List<string>();
            foreach (Brand b in view.BrandList) ids.Add(b.BrandID);
            // Only the brands of market OS are listed.
            Assert.Equal(new[] { "7267OS", "9984OS" }, ids);
            form.Dispose();
        }

        [Fact]
        public void AppendFavoriGroupHelper_AsksAgainKeepingTheTypedName()
        {
            // A manager on a new temporary .xml path, seeded with a group named 私の銘柄.
            var manager = new jp.co.lordario.Stock.Data.Xml.NamedBrandManager(System.IO.Path.GetTempFileName() + ".xml");
            manager.CreateNew("私の銘柄");
            string shownAgain = null;
            // The handlers nest in the order the dialogs open: the prompt, then the message box
            // refusing the duplicate name, then the prompt again.
            TestData.OnDialog<InputDialog>(d =>
            {
                d.InputText = "私の銘柄";
                d.DialogResult = DialogResult.OK;
                // The duplicate name is refused in a message box, then the prompt comes back.
                TestData.OnDialog<Form>(box =>
                {
                    // Closing the message box brings the prompt back; the innermost handler reads
                    // its text and answers with a new name.
                    box.Close();
                    TestData.OnDialog<InputDialog>(again =>
                    {
                        shownAgain = again.InputText;
                        again.InputText = "自動車";
                        again.DialogResult = DialogResult.OK;
                    });
                }, f => !(f is InputDialog));
            });

            NamedBrandCollection created = new AppendFavoriGroupHelper(null).CreateNew(manager);

            // The second prompt opens with the refused name still typed in.
            Assert.Equal("私の銘柄", shownAgain);
            Assert.Equal("自動車", created.Name);
            // The returned group is the same instance the manager now holds under the new name.
            Assert.Same(created, manager.GetBrands("自動車"));
        }
    }
}
