/*
 * Tests startup through Starter.Main and the main window that AppFixture opens. The startup tests
 * cover the single-copy check, the login loop with its refusal, and the login dialog's input
 * checks. The window tests cover brand entry and stepping, chart parameters, the index chart,
 * mouse detail panels, and the settings saved on close. Answering handles the modal boxes and
 * dialogs, either with a fixed result or a callback, and records their texts for the asserts.
 * Windows are closed inside Answering when closing may ask something.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using jp.co.lordario.Dratanor;
using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.Dratanor.App;
using jp.co.lordario.Dratanor.App.Core;
using jp.co.lordario.Dratanor.App.Core.Config;
using jp.co.lordario.Dratanor.App.Core.Controls;
using jp.co.lordario.Dratanor.App.Core.Forms;
using jp.co.lordario.Dratanor.Controls;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.UI;
using Xunit;

namespace App.Tests
{
	/// <summary>Start and login; behind the login, the main window's jobs as Starter.Main builds it.</summary>
	[Collection("App")]
	public class StartTests
	{
		readonly AppFixture _app;

		public StartTests(AppFixture app)
		{
			_app = app;
		}

		[Fact]
		public void ASecondCopyGetsItsMessage()
		{
			ManualResetEvent held = new ManualResetEvent(false), done = new ManualResetEvent(false);
			// A second thread holds the "yochi" mutex, as a running copy would. It releases on
			// that same thread only after done is set, so the mutex stays held while Main runs.
			new Thread(() => { using(Mutex m = new Mutex(false, "yochi")) { m.WaitOne(); held.Set(); done.WaitOne(30000); m.ReleaseMutex(); } }).Start();
			Assert.True(held.WaitOne(30000));
			using(Answering boxes = new Answering(DialogResult.OK))
			{
				// Main finds the mutex taken, shows its message and returns.
				Starter.Main();
				done.Set();
				Assert.Equal(new[] { "すでに別の急騰予知が起動しています。" }, boxes.Texts);
			}
		}

		[Fact]
		public void TheLicenceStandInRefusesTheLoginAndTheUserIsTold()
		{
			// Starter.Main: splash, DoLogin's dialog (OK), the refusal, the dialog again (キャンセル), the end.
			int logins = 0;
			bool splash = false;
			// The first LoginDialog gets OK and every later form gets Cancel. splash records
			// whether a visible SplashDialog existed when any form was answered.
			using(Answering boxes = new Answering(f =>
			{
				splash |= Application.OpenForms.OfType<SplashDialog>().Any(s => s.Visible);
				f.DialogResult = f is LoginDialog && logins++ == 0 ? DialogResult.OK : DialogResult.Cancel;
			}))
			{
				// Starter.Main turns WinForms' SynchronizationContext off before its first form (the fixture has it off too).
				WindowsFormsSynchronizationContext.AutoInstall = true;
				Starter.Main();
				bool contextOff = !WindowsFormsSynchronizationContext.AutoInstall;
				// It is restored before the asserts, so a failing assert leaves the setting as the
				// fixture expects.
				WindowsFormsSynchronizationContext.AutoInstall = false;
				Assert.True(contextOff);
				Assert.True(splash);
				// Three texts are expected: the login caption, the refusal, then the login caption
				// again.
				Assert.Equal(3, boxes.Texts.Count);
				Assert.Equal("ログイン", boxes.Texts[0]);
				Assert.StartsWith("ログインできませんでした。\r\n", boxes.Texts[1]);
				Assert.Contains("ご利用期間は終了しています", boxes.Texts[1]);
				Assert.Equal("ログイン", boxes.Texts[2]);
			}
		}

		[Fact]
		public void AnEmptyUserNameOrPasswordGetsTheDialogsOwnMessage()
		{
			// Two cases: an empty user name, then an empty password.
			foreach(string[] input in new[] { new[] { "", "pswd" }, new[] { "taro", "" } })
				using(Answering boxes = new Answering(DialogResult.OK))
				using(LoginDialog dialog = new LoginDialog())
				{
					dialog.UserName = input[0];
					dialog.Password = input[1];
					// After its message the dialog opens the product home page; with no browser here Mono throws.
					Record.Exception(() => dialog.Login());
					Assert.Equal(input[0] == "" ? "ユーザー名を入力してください。" : "パスワードを入力してください。", boxes.Texts[0]);
				}
		}

		[Fact]
		public void TheMainWindowShowsTheStartUpBrandWithTheServicesAnalyzersAndATypedBrand()
		{
			List<string> progress = new List<string>();
			using(Answering boxes = new Answering(DialogResult.OK))
			{
				// The callback collects each progress message shown while the window opens.
				MainChartDialogControler mcdc = _app.OpenMainWindow((s, m) => progress.Add(m));
				Assert.Equal("1001A", mcdc.View.MainChart.DratanorData.StockData.Brand.BrandID);
				Assert.Equal(FactoryUtil.AppConfigManager.ConfigManager.GetAnalyzers()[0].Name, mcdc.Model.SelectedAnalyzer.Name);
				Assert.Contains("分析条件を読み込んでいます...", progress);

				mcdc.View.BrandTextBox.Text = "6758";
				// Invoking OnKeyPress with Enter commits the typed code, as pressing Enter in the
				// box would.
				typeof(TextBox).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(mcdc.View.BrandTextBox, new object[] { new KeyPressEventArgs('\r') });
				Assert.Equal("6758A", mcdc.View.MainChart.DratanorData.StockData.Brand.BrandID);
				Assert.Empty(boxes.Texts);
				mcdc.MainForm.Close();
			}
		}

		[Fact]
		public void UpAndDownStepThroughTheBrandsAndTheEndsSayNoMore()
		{
			using(Answering boxes = new Answering(DialogResult.No))
			{
				MainChartDialogControler mcdc = _app.OpenMainWindow(null);
				BrandTextBox box = mcdc.View.BrandTextBox;
				box.SelectedBrand = box.FindByID("1001A");
				// Before 1001A there is no brand, so a message is shown. Next then moves to 1332A.
				box.MovePrevBrand();
				box.MoveNextBrand();
				Assert.Equal("1332A", mcdc.View.MainChart.DratanorData.StockData.Brand.BrandID);
				box.SelectedBrand = box.FindByID("9984A");
				// After 9984A the wrap question is answered No, so the chart stays on 9984A.
				box.MoveNextBrand();
				Assert.Equal(new[] { "これ以上前の銘柄はありません。", "これ以降の銘柄はありません。最初の銘柄に戻りますか?" }, boxes.Texts);
				Assert.Equal("9984A", mcdc.View.MainChart.DratanorData.StockData.Brand.BrandID);
				mcdc.MainForm.Close();
			}
		}

		[Fact]
		public void EachChartParameterRedrawsWithTheNewData()
		{
			using(Answering boxes = new Answering(f =>
			{
				// the date-list span picker: the list ends on 2025/06/30
				((DateTimePicker)f.Controls.Find("date2", true)[0]).Value = new DateTime(2025, 6, 30);
				// This callback answers the one dialog the test opens.
				f.DialogResult = DialogResult.OK;
			}))
			{
				DratanorAnalyzerCollection analyzers = FactoryUtil.AppConfigManager.ConfigManager.GetAnalyzers();
				// A second analyzer is added when there is only one, so ConditionList index 1
				// exists.
				if(analyzers.Count == 1)
				{
					DratanorAnalyzerItem mine = (DratanorAnalyzerItem)analyzers[0].Clone();
					mine.Name = "私の条件";
					analyzers.Add(mine);
				}
				MainChartDialogControler mcdc = _app.OpenMainWindow(null);
				MainChartControl view = mcdc.View;

				// Indexes 0, 1 and 2 select day, week and month data.
				view.DataTypeList.SelectedIndex = 1;
				Assert.Equal(StockDataType.Week, view.MainChart.DratanorData.StockData.DataType);
				view.DataTypeList.SelectedIndex = 2;
				Assert.Equal(StockDataType.Month, view.MainChart.DratanorData.StockData.DataType);
				view.DataTypeList.SelectedIndex = 0;

				// The 21st date from the end becomes the chart's end date and the scroll position.
				view.MarketDateList.SelectedIndex = view.MarketDateList.Items.Count - 21;
				Assert.Equal(view.MarketDateList.SelectedDate, view.MainChart.Span.EndDate);
				Assert.Equal(view.MarketDateList.SelectedIndex, view.ChartScrollBar.Value);

				view.ChartSpanList.SelectedIndex = 0;
				// Span index 0 gives 30 session days.
				Assert.Equal(30, view.MainChart.Span.ChartSessionDays);

				view.ConditionList.SelectedIndex = 1;
				Assert.Same(view.ConditionList.SelectedItem.IndexAnalyzer, ((DratanorAnalizedData)view.MainChart.DratanorData).Analyzer);

				// 期間選択 opens the span picker that the callback above answers.
				view.MarketDateList.ContextMenu.MenuItems.Cast<MenuItem>().First(i => i.Text == "期間選択").PerformClick();
				Assert.Equal(new DateTime(2025, 6, 30), view.MarketDateList.LastDate);
				Assert.Equal(new DateTime(2025, 6, 30), view.MainChart.Span.EndDate);
				Assert.Single(boxes.Texts);
				mcdc.MainForm.Close();
			}
		}

		[Fact]
		public void TheIndexChartDrawsAndItsMenuSwitchesIt()
		{
			MainChartDialogControler mcdc = _app.OpenMainWindow(null);
			DratanorIndexChartSelectMenu menu = (DratanorIndexChartSelectMenu)mcdc.View.IndexChart.ContextMenu;
			Assert.NotNull(mcdc.View.IndexChart.Image);
			Assert.Equal(menu.SelectedChart, mcdc.IndexChartBuilder.ChartType);
			// An unchecked, enabled item without sub-items picks a chart other than the current
			// one.
			MenuItem other = menu.MenuItems.Cast<MenuItem>().First(i => !i.Checked && i.Enabled && i.MenuItems.Count == 0);
			other.PerformClick();
			Assert.NotEqual(FactoryUtil.AppConfigManager.AppConfig.DefaultIndexChart, mcdc.IndexChartBuilder.ChartType);
			Assert.Equal(menu.SelectedChart, mcdc.IndexChartBuilder.ChartType);
			using(new Answering(DialogResult.OK))
				mcdc.MainForm.Close();
		}

		[Fact]
		public void TheMouseOverTheChartShowsThatDayAndSectionsMoveUpAndDown()
		{
			MainChartDialogControler mcdc = _app.OpenMainWindow(null);
			DratanorChartBox chart = mcdc.View.MainChart;
			Control panel = mcdc.View.DetailPanel;
			StockPriceInfoBase top = (StockPriceInfoBase)panel.Controls[panel.Controls.Count - 1];
			// Points at one third and two thirds of the width fall on different days, so the panel
			// images must differ.
			chart.PerformMouseMove(new MouseEventArgs(MouseButtons.None, 0, chart.Width / 3, chart.Height / 2, 0));
			byte[] one = Png(top.Image);
			chart.PerformMouseMove(new MouseEventArgs(MouseButtons.None, 0, chart.Width * 2 / 3, chart.Height / 2, 0));
			Assert.NotEqual(one, Png(top.Image));

			// Item 1 moves the panel down one place, and item 0 moves it back to the top.
			top.ContextMenuStrip.Items[1].PerformClick();
			Assert.Equal(panel.Controls.Count - 2, panel.Controls.IndexOf(top));
			top.ContextMenuStrip.Items[0].PerformClick();
			Assert.Equal(panel.Controls.Count - 1, panel.Controls.IndexOf(top));
			using(new Answering(DialogResult.OK))
				mcdc.MainForm.Close();
		}

		static byte[] Png(Image image)
		{
			using(MemoryStream s = new MemoryStream())
			{
				image.Save(s, ImageFormat.Png);
				return s.ToArray();
			}
		}

		[Fact]
		public void ClosingSavesTheSettingsAndBoundsAndTheNextStartShowsThem()
		{
			using(Answering boxes = new Answering(DialogResult.OK))
			{
				MainChartDialogControler mcdc = _app.OpenMainWindow(null);
				// Choosing a value other than the current one means the restart proves the save;
				// the window size below works the same way.
				int span = mcdc.View.ChartSpanList.SelectedIndex == 3 ? 4 : 3;
				mcdc.View.ChartSpanList.SelectedIndex = span;
				Control panel = mcdc.View.DetailPanel;
				StockPriceInfoBase top = (StockPriceInfoBase)panel.Controls[panel.Controls.Count - 1];
				top.ContextMenuStrip.Items[1].PerformClick();
				Size size = new Size(mcdc.MainForm.Width == 700 ? 720 : 700, 560);
				mcdc.MainForm.Size = size;
				mcdc.MainForm.Close();
				// The fixture stores the window bounds as closing would.
				_app.SaveMainWindowBounds(mcdc.MainForm);

				// A new manager reads the saved configuration from disk.
				DratanorAppConfig saved = new DratanorAppConfigManagerXml().AppConfig;
				Assert.Equal(span, saved.ChartSpanListIndex);
				MainChartDialogControler next = _app.OpenMainWindow(null);
				Assert.Equal(span, next.View.ChartSpanList.SelectedIndex);
				Assert.Equal(size, next.MainForm.Size);
				Control moved = next.View.DetailPanel;
				// The panel moved down before closing sits second from the top again.
				Assert.Same(top.GetType(), moved.Controls[moved.Controls.Count - 2].GetType());

				// Restart sets the flag and hides the window.
				next.Restart();
				Assert.True(next.RestartFlag);
				Assert.False(next.MainForm.Visible);
				Assert.Empty(boxes.Texts);
			}
		}
	}
}
