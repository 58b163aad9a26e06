/*
 * Tests the main window that the shared AppFixture opens. Each test clicks menu items,
 * context-menu items or bottom buttons by their texts. An Answering instance answers the modal
 * forms and message boxes that the clicks show and records their texts. The test then checks the
 * model, snapshots of the chart's pixels, and the files saved when the window exits. Each test
 * closes its window itself, through Close, the 終了 item or 再起動. The tests share the fixture's
 * servers, the user's AppConfig.xml in the site copy and the step-line file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using jp.co.lordario;
using jp.co.lordario.Dratanor;
using jp.co.lordario.Dratanor.App.Core;
using jp.co.lordario.Dratanor.App.Core.Config;
using jp.co.lordario.Dratanor.App.Core.Forms;
using jp.co.lordario.Dratanor.App.Core.Helper;
using jp.co.lordario.Dratanor.Chart;
using jp.co.lordario.Dratanor.Config;
using jp.co.lordario.Dratanor.Controls;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Chart;
using jp.co.lordario.Stock.Data.Xml;
using jp.co.lordario.Stock.UI;
using jp.co.lordario.Stock.UI.FavoriteBrandControls;
using jp.co.lordario.UI;
using Xunit;

namespace App.Tests
{
	/// <summary>The chart's right-click menu, the 機能 and 表示 menus and the bottom button bar.</summary>
	[Collection("App")]
	public class ChartMenuTests
	{
		readonly AppFixture _app;

		public ChartMenuTests(AppFixture app)
		{
			_app = app;
		}

		/// <summary>
		/// Finds the item whose text is path[0], clicks it when it is the last element, and
		/// otherwise recurses into its drop-down with the rest of path; FindAll drops every element
		/// equal to the first, so a path never repeats a text, and an unmatched text throws
		/// ArgumentException carrying that text.
		/// </summary>
		static void Click(ToolStripItemCollection items, params string[] path)
		{
			foreach(ToolStripItem item in items)
				if(item.Text == path[0])
				{
					if(path.Length == 1)
						item.PerformClick();
					else
						Click(((ToolStripMenuItem)item).DropDownItems, Array.FindAll(path, s => s != path[0]));
					return;
				}
			throw new ArgumentException(path[0]);
		}

		static void Menu(MainChartDialogControler mcdc, params string[] path)
		{
			Click(mcdc.MainForm.MainMenuStrip.Items, path);
		}

		/// <summary>
		/// Cast throws if the bottom panel holds a control other than a Button, and Single throws
		/// unless exactly one button has the text.
		/// </summary>
		static void Bottom(MainChartDialogControler mcdc, string text)
		{
			mcdc.View.BottomMenuPanel.Controls.Cast<Button>().Single(b => b.Text == text).PerformClick();
		}

		/// <summary>
		/// Selecting the brand in BrandTextBox is what switches the model and the main chart to it;
		/// the notify handler is null.
		/// </summary>
		static MainChartDialogControler Open(AppFixture app, string brandID)
		{
			MainChartDialogControler mcdc = app.OpenMainWindow(null);
			mcdc.View.BrandTextBox.SelectedBrand = mcdc.View.BrandTextBox.FindByID(brandID);
			return mcdc;
		}

		/// <summary>
		/// Flattens the chart bitmap row by row: with a width of 100, index 250 reads x 50, y 2, so
		/// two snapshots differ whenever any pixel was redrawn.
		/// </summary>
		static int[] Pixels(DratanorChartBox chart)
		{
			Bitmap image = (Bitmap)chart.Image;
			int[] pixels = new int[image.Width * image.Height];
			for(int i = 0; i < pixels.Length; i++)
				pixels[i] = image.GetPixel(i % image.Width, i / image.Width).ToArgb();
			return pixels;
		}

		/// <summary>OK, and Yes to the message box that it may show (a timer does not tick inside its own tick).</summary>
		static void Ok(Form f)
		{
			// The timer starts before the click because the confirmation box runs its own message
			// loop inside PerformClick; it is disposed afterwards as well, in case no box was
			// shown.
			Timer yes = new Timer();
			yes.Interval = 50;
			yes.Tick += delegate
			{
				foreach(Form box in Application.OpenForms)
					if(box.Modal && box.Visible && box != f)
					{
						box.DialogResult = DialogResult.Yes;
						yes.Dispose();
						return;
					}
			};
			yes.Start();
			f.AcceptButton.PerformClick();
			yes.Dispose();
		}

		/// <summary>
		/// Searches all descendants; when nothing matches, indexing the empty result throws.
		/// </summary>
		static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true)[0];
		}

		[Fact]
		public void StepTradeLineIsSetDrawnEditedSavedOnExitAndDeleted()
		{
			// 表示のオン(システム設定の「ステップ・トレード・ライン」)
			FactoryUtil.AppConfigManager.ConfigManager.GetDataConfig().StepLineChartVisible = true;
			// The Answering delegate reads act when a form shows, so each later assignment decides
			// how the next dialog is answered.
			Action<Form> act = null;
			using(Answering forms = new Answering(f => act(f)))
			{
				MainChartDialogControler mcdc = Open(_app, "7203A");
				DratanorChartBox chart = mcdc.View.MainChart;
				Brand brand = mcdc.Model.SelectedBrand;
				// the step-line file is shared by the runs: start without a line on the brand
				IStepTradeLineConfigManager lines = FactoryUtil.AppConfigManager.StepLineConfigManager;
				lines.Delete(lines.GetConfig(brand, true));
				mcdc.Model.DrawChart();
				// Snapshot with no line on the brand, compared after the line is set.
				int[] none = Pixels(chart);
				// A right mouse-down at the chart's centre picks the day that
				// GetStockRecordAtMousePoint returns; the new line is expected to start on that
				// day's date and close.
				chart.PerformMouseDown(new MouseEventArgs(MouseButtons.Right, 1, chart.Width / 2, chart.Height / 2, 0));
				IStockRecord day = mcdc.GetStockRecordAtMousePoint();
				act = f =>
				{
					Find<PercentageUpDown>(f, "WithdrawUpDown").Value = 0.1;
					Find<PercentageUpDown>(f, "StepUpDown").Value = 0.05;
					Ok(f);
				};
				Click(chart.ContextMenuStrip.Items, "ステップ・トレード・ライン", "買いラインをこの日から引く");
				StepLineConfig line = lines.GetConfig(brand, false).BuyConfig;
				// The box that Ok answers is missing from Texts: it shows while Answering's timer
				// is still inside the tick that runs act.
				Assert.Equal(new[] { "7203 | トヨタ (東証一部) ステップ・トレード・ライン設定" }, forms.Texts);
				Assert.Equal(day.MarketDate, line.GoDate);
				Assert.Equal(day.ClosePrice, line.GoPoint);
				Assert.NotEqual(none, Pixels(chart));

				// A price 1% above that close, rounded: a close of 2000 gives 2020.
				double edited = Math.Round(day.ClosePrice * 1.01);
				act = f =>
				{
					Find<NumericUpDown>(f, "GoPriceDownUp").Value = (decimal)edited;
					Ok(f);
				};
				Click(chart.ContextMenuStrip.Items, "ステップ・トレード・ライン", "買いラインの設定...");
				// line was read before this edit, so the test expects the dialog to change that
				// same config object.
				Assert.Equal(edited, line.GoPoint);
				// Exiting saves the step-line file that is read next.
				Menu(mcdc, "機能(&F)", "終了(&X)");
				BrandStepLineConfigCollection saved = new StepLineConfigXmlReader().Read(Util.StepLineConfigFileName);
				Assert.Equal(edited, saved.Find(c => c.BrandID == "7203A").BuyConfig.GoPoint);

				// The reopened window draws the line from the saved file; that snapshot is
				// compared after the line is switched off.
				mcdc = Open(_app, "7203A");
				chart = mcdc.View.MainChart;
				int[] drawn = Pixels(chart);
				act = f =>
				{
					// Unchecking UseCheckBox removes the brand's config, so the line disappears
					// from the chart and is dropped from the file on exit.
					Find<CheckBox>(f, "UseCheckBox").Checked = false;
					Ok(f);
				};
				Click(chart.ContextMenuStrip.Items, "ステップ・トレード・ライン", "買いラインの設定...");
				Assert.Null(lines.GetConfig(brand, false));
				Assert.NotEqual(drawn, Pixels(chart));
				Menu(mcdc, "機能(&F)", "終了(&X)");
				Assert.Null(new StepLineConfigXmlReader().Read(Util.StepLineConfigFileName).Find(c => c.BrandID == "7203A"));
			}
		}
			[Fact]
		public void ChartMenuSwitchesTheMainChartTypeAndFollowsTheSelectedBrand()
		{
			using(new Answering(DialogResult.OK))
			{
				MainChartDialogControler mcdc = Open(_app, "6758A");
				ContextMenuStrip menu = mcdc.View.MainChart.ContextMenuStrip;
				Click(menu.Items, "ポジ・ネガ");
				Assert.Equal(ChartType.PosiNega, mcdc.View.MainChart.MainChartType);
				// The second context-menu item is expected to be ポジ・ネガ, now checked.
				Assert.True(((ToolStripMenuItem)menu.Items[1]).Checked);
				Assert.Equal("6758A", menu.Items.OfType<FavoriteBrandAddSplitContextMenu>().Single().TargetBrand.BrandID);
				Click(menu.Items, "ローソク足");
				mcdc.MainForm.Close();
			}
		}

		[Fact]
		public void QuoteBoxShowsTheLatestDayOfAKnownCodeAndPlaceholdersForAnUnknownOne()
		{
			using(Answering boxes = new Answering(DialogResult.OK))
			{
				MainChartDialogControler mcdc = Open(_app, "7203A");
				StockData data = mcdc.View.MainChart.DratanorData.StockData;
				// The latest and the previous day: the box shows the latest close and its change,
				// e.g. 2050 and 2000 give "2,050.00 (50.00)" in the N format.
				IStockRecord last = data[data.Count - 1], before = data[data.Count - 2];
				Click(mcdc.View.MainChart.ContextMenuStrip.Items, "現在の株価...");
				// An unknown code: this box shows the placeholder message and is the second text
				// recorded.
				new QuoteMessageBox(mcdc.View).Show(new Brand("9999", "9999A", "なし", mcdc.Model.SelectedBrand.Market, DateTime.Today, (BrandAttribute)0));
				Assert.Equal(2, boxes.Texts.Count);
				Assert.StartsWith("7203 トヨタ 東証一部", boxes.Texts[0]);
				Assert.Contains(string.Format("終値:   {0:N} ({1:N})", last.ClosePrice, last.ClosePrice - before.ClosePrice), boxes.Texts[0]);
				Assert.Equal("株価を取得できませんでした。", boxes.Texts[1]);
				mcdc.MainForm.Close();
			}
		}

		[Fact]
		public void PrintWithoutAPrinterShowsThePrintersError()
		{
			using(Answering boxes = new Answering(DialogResult.OK))
			{
				MainChartDialogControler mcdc = Open(_app, "7203A");
				Menu(mcdc, "機能(&F)", "印刷(&P)");
				Assert.Equal(new[] { "No printers are installed." }, boxes.Texts);
				mcdc.MainForm.Close();
			}
		}

		[Fact]
		public void RestartClosesTheWindowAskingForARestart()
		{
			using(new Answering(DialogResult.OK))
			{
				MainChartDialogControler mcdc = _app.OpenMainWindow(null);
				Menu(mcdc, "機能(&F)", "再起動(&R)");
				// Restart sets the flag and disposes of the window, so no Close follows.
				Assert.True(mcdc.RestartFlag);
				Assert.True(mcdc.MainForm.IsDisposed);
			}
		}

		[Fact]
		public void MarketBrandListAsksForAMarketListsItsBrandsAndAClickShowsTheChart()
		{
			using(new Answering(f =>
			{
				MarketComboBox markets = f.Controls.OfType<MarketComboBox>().Single();
				markets.SelectedIndex = markets.FindStringExact("東証一部");
				f.DialogResult = DialogResult.OK;
			}))
			{
				MainChartDialogControler mcdc = _app.OpenMainWindow(null);
				Menu(mcdc, "表示(&V)", "市場別銘柄一覧(&B)");
				Assert.Equal("市場別銘柄一覧", mcdc.View.HelperContainer.Title);
				BrandListViewControl list = (BrandListViewControl)mcdc.View.HelperContainer.HelperControl;
				Control market = Find<Control>(list, "cmbMarket");
				// The brand list loads in the background: this polls for at most 200 × 50 ms (10
				// s), pumping messages, until BrandList is set and cmbMarket is enabled again.
				for(int i = 0; (list.BrandList == null || !market.Enabled) && i < 200; i++)
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(50);
				}
				Assert.True(list.BrandList.Count > 2);
				Assert.All(list.BrandList.Cast<Brand>(), b => Assert.Equal("東証一部", b.Market.MarketName));
				ListBox brands = Find<ListBox>(list, "lbBrand");
				// Index 2 exists because of the Count assertion; selecting a brand shows its
				// chart.
				brands.SelectedIndex = 2;
				Brand clicked = (Brand)brands.SelectedItem;
				Assert.Equal(clicked.BrandID, mcdc.Model.SelectedBrand.BrandID);
				Assert.Equal(clicked.BrandID, mcdc.View.MainChart.DratanorData.StockData.Brand.BrandID);
				mcdc.MainForm.Close();
			}
		}

		/// <summary>
		/// Formats a record as a sheet row shows it: the date as yyyy/MM/dd, prices and volume with
		/// N0 and the adjust value as is, so it compares with the row's first seven cells joined
		/// the same way.
		/// </summary>
		static string Row(IStockRecord r)
		{
			return string.Join("|", r.MarketDate.ToString("yyyy/MM/dd"), r.OpenPrice.ToString("N0"), r.HighPrice.ToString("N0"),
				r.LowPrice.ToString("N0"), r.ClosePrice.ToString("N0"), r.Volume.ToString("N0"), r.AdjustValue.ToString());
		}

		static string Row(ListViewItem item)
		{
			return string.Join("|", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Take(7).Select(s => s.Text));
		}

		[Fact]
		public void DataSheetRowsMatchTheBrandsStockDataNewestFirstWithAndWithoutAdjustment()
		{
			List<string[]> sheets = new List<string[]>();
			// For a form on this thread, Answering calls act on each tick while the form stays
			// open: the first call records the adjusted rows and clicks the menu item that
			// switches to unadjusted rows, and the next call records those and cancels.
			using(new Answering(f =>
			{
				ListView rows = Find<ListView>(f, "listView1");
				sheets.Add(rows.Items.Cast<ListViewItem>().Select(Row).ToArray());
				if(sheets.Count == 1)
					f.Menu.MenuItems[1].MenuItems[0].PerformClick();
				else
					f.DialogResult = DialogResult.Cancel;
			}))
			{
				MainChartDialogControler mcdc = Open(_app, "9984A");
				Menu(mcdc, "表示(&V)", "時系列データ(&T)");
				// The expected data is built over the same day span as the sheet, with and without
				// adjustment.
				DateSpan span = DratanorUtil.CalcDateSpan(mcdc.View.MarketDateList.GetDateSpan().End, StockDataType.Day);
				foreach(bool adjust in new[] { true, false })
				{
					StockData data = FactoryUtil.StockDataFactory.CreateStockData(mcdc.Model.SelectedBrand, StockDataType.Day, span, true, adjust);
					string[] sheet = sheets[adjust ? 0 : 1];
					Assert.Equal(data.Count, sheet.Length);
					// Newest first: the sheet's first row is the last record, and its last row the
					// first.
					Assert.Equal(Row(data[data.Count - 1]), sheet[0]);
					Assert.Equal(Row(data[0]), sheet[sheet.Length - 1]);
				}
				mcdc.MainForm.Close();
			}
		}

		[Fact]
		public void DetailPanelAndIndexChartTogglesHideAndShowThemAndAreSavedOnExit()
		{
			// The first round hides both panels and the second shows them again; each exit saves
			// the user's AppConfig.xml, where bool.ToString().ToLower() gives "false" and "true".
			using(new Answering(DialogResult.OK))
				foreach(bool visible in new[] { false, true })
				{
					MainChartDialogControler mcdc = _app.OpenMainWindow(null);
					Menu(mcdc, "表示(&V)", "データ詳細パネル(&D)");
					Menu(mcdc, "表示(&V)", "指標チャート(&I)");
					Assert.Equal(visible, mcdc.View.RightPanel.Visible);
					Assert.Equal(visible, mcdc.View.IndexChart.Visible);
					Menu(mcdc, "機能(&F)", "終了(&X)");
					Assert.False(mcdc.RestartFlag);
					// the user's AppConfig.xml of the Web.WebService.DratanorService site
					string saved = System.IO.File.ReadAllText(System.IO.Path.Combine(_app.Site, "users", AppFixture.User, "AppConfig.xml"));
					Assert.Contains("<DetailInfoVisible>" + visible.ToString().ToLower() + "</DetailInfoVisible>", saved);
					Assert.Contains("<IndexChartVisible>" + visible.ToString().ToLower() + "</IndexChartVisible>", saved);
				}
		}

		[Fact]
		public void BottomBarButtonsRunTheModelMethodsOfTheirMenuItems()
		{
			// Cancel answers both the printer error box and the 時系列データ form; 終了 then disposes of
			// the window without a restart.
			using(Answering forms = new Answering(DialogResult.Cancel))
			{
				MainChartDialogControler mcdc = Open(_app, "7203A");
				Bottom(mcdc, "印刷");
				Bottom(mcdc, "時系列データ");
				Bottom(mcdc, "終了");
				Assert.Equal(new[] { "No printers are installed.", "時系列データ" }, forms.Texts);
				Assert.False(mcdc.RestartFlag);
				Assert.True(mcdc.MainForm.IsDisposed);
			}
		}
	}
}
