/*
 * Tests the extraction menu of the main window by driving WinForms on the test thread. Each test
 * opens a fresh main window, presses menu items or links, and answers the modal dialogs through
 * timers that poll Application.OpenForms. A timer started in the constructor answers every visible
 * message box with Yes and records its text in _messages, so tests can assert which messages
 * appeared. The OnDialog helpers must be armed before the call that opens a dialog, because that
 * call blocks until the dialog closes and only timers run in the meantime. Results are checked
 * against the list's tree, the extracted-data file and analyzer output recomputed in the test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using jp.co.lordario;
using jp.co.lordario.Dratanor;
using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.Dratanor.App.Core;
using jp.co.lordario.Dratanor.App.Core.Config;
using jp.co.lordario.Dratanor.App.Core.Controls;
using jp.co.lordario.Dratanor.App.Core.Forms;
using jp.co.lordario.Dratanor.App.Core.Menus;
using jp.co.lordario.Dratanor.App.Core.Validator;
using jp.co.lordario.Stock;
using Xunit;

namespace App.Tests
{
	/// <summary>
	/// 抽出 menu from the main window: the extracted brand list (SQL stand-in rows, span, click, open, print), brand
	/// extraction into the .extracted file, and the extraction-result check (ValidateMainDialog).
	/// </summary>
	[Collection("App")]
	public class ExtractTests : IDisposable
	{
		/// <summary>
		/// Wednesday to Friday, 9 to 11 December 2026. The list test chooses this span, and the
		/// no-market extraction runs over it.
		/// </summary>
		static readonly DateSpan Week = new DateSpan(new DateTime(2026, 12, 9), new DateTime(2026, 12, 11));
		readonly MainChartDialogControler _c;
		/// <summary>The texts of the message boxes shown so far; each is answered Yes (or OK).</summary>
		readonly List<string> _messages = new List<string>();
		/// <summary>
		/// A 50 ms tick runs on this thread inside any modal loop, so each box shown during a
		/// blocking call is answered while that call still waits.
		/// </summary>
		readonly Timer _boxes = new Timer { Interval = 50 };

		public ExtractTests(AppFixture fx)
		{
			_boxes.Tick += delegate
			{
				// ToList takes a snapshot, so OpenForms is not enumerated while the boxes are
				// being answered. Checking Visible skips boxes that are already closing.
				foreach(Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
				{
					// The box text is read from the non-public msgbox_text field. The type-name
					// check above restricts this to forms that have that field.
					_messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
					// Setting DialogResult on a modal form ends its ShowDialog. The call that
					// raised the box then returns with Yes.
					f.DialogResult = DialogResult.Yes;
				}
			};
			_boxes.Start();
			// a new program: its own extracted-list control
			typeof(BrandListViewControlFactory).GetField("_extractedBrands", BindingFlags.Instance | BindingFlags.NonPublic)
				.SetValue(BrandListViewControlFactory.Default, new WeakReference(null));
			// The empty delegate ignores progress reports. Boxes raised while the window opens are
			// answered like all others.
			_c = fx.OpenMainWindow(delegate { });
			// Messages from opening the window are dropped, so each test counts only the messages
			// it caused.
			_messages.Clear();
			// Each test starts without an extracted-data file. File.Delete does nothing when the
			// file is absent.
			File.Delete(Util.ExtractedDataFileName);
		}

		public void Dispose()
		{
			// The box timer is stopped before the window goes, so no later tick answers boxes for
			// a finished test.
			_boxes.Dispose();
			_c.MainForm.Dispose();
		}

		static T Named<T>(Control parent, string name) where T : Control
		{
			// Find searches nested controls. Indexing [0] throws when no control has the name,
			// which fails the test at that point.
			return (T)parent.Controls.Find(name, true)[0];
		}

		static void Click(LinkLabel l)
		{
			// Invoking the protected OnLinkClicked raises LinkClicked for the label's first link,
			// the same path a user click takes.
			typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(l, new object[] { new LinkLabelLinkClickedEventArgs(l.Links[0]) });
		}

		/// <summary>Runs act on the next visible form that matches (a modal dialog), from a timer of this thread.</summary>
		static void OnDialog(Func<Form, bool> match, Action<Form> act)
		{
			// Each call gets its own timer, so several dialogs can be awaited at once, for example
			// a span dialog inside the builder dialog.
			Timer t = new Timer { Interval = 50 };
			t.Tick += delegate
			{
				Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && match(x));
				if(f == null)
					return;
				// The timer is disposed before act runs. If act opens another modal dialog, a tick
				// during that dialog's loop would otherwise run act again on the same form.
				t.Dispose();
				act(f);
			};
			t.Start();
		}

		static void OnSpanDialog(DateSpan span)
		{
			// The span is set and OK pressed, so the link click that opened the dialog returns
			// with this span.
			OnDialog(f => f is SpanSelectDialog, f =>
			{
				((SpanSelectDialog)f).SelectedSpan = span;
				Named<Button>(f, "btnOK").PerformClick();
			});
		}

		/// <summary>Answers the next open-file dialog with path.</summary>
		static void OnFileDialog(string path)
		{
			OnDialog(f => f.GetType().Name == "DialogForm", f =>
			{
				// The lambda is declared null first so it can call itself to flatten the whole
				// control tree.
				Func<Control, IEnumerable<Control>> all = null;
				all = c => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(all(x)));
				// The file dialog's path goes into its one editable (DropDown) combo box, and its
				// AcceptButton confirms it.
				all(f).OfType<ComboBox>().First(x => x.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
				((Button)f.AcceptButton).PerformClick();
			});
		}

		static void PumpUntil(Func<bool> done)
		{
			Stopwatch sw = Stopwatch.StartNew();
			// Messages are pumped every 10 ms until done() holds or 60 seconds pass. The assert
			// below reports a timeout instead of hanging the run.
			while(!done() && sw.ElapsedMilliseconds < 60000)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}
			Assert.True(done(), "timed out");
		}

		ToolStripItem ExtractMenu(int i)
		{
			// Single fails unless exactly one ExtractedMenu exists. Item 0 opens the list and item
			// 1 starts brand extraction.
			return _c.MainForm.MainMenuStrip.Items.OfType<ExtractedMenu>().Single().DropDownItems[i];
		}

		ExtractedBrandListViewControl ShowList()
		{
			ExtractMenu(0).PerformClick();
			// The menu puts the list control into the view's helper container, which is where it
			// is read from.
			return (ExtractedBrandListViewControl)_c.View.HelperContainer.HelperControl;
		}

		static string Tree(TreeView tree)
		{
			// Nodes are joined with " / " and their children with ", ". For example, a node "A
			// (2件)" with children x and y gives "A (2件): x, y".
			return string.Join(" / ", tree.Nodes.Cast<TreeNode>().Select(n => n.Text + ": " + string.Join(", ", n.Nodes.Cast<TreeNode>().Select(b => b.Text))));
		}

		/// <summary>The list shows the newest stored day, then the chosen span, the rows of the selected analyzer grouped by result.</summary>
		[Fact]
		public void ListShowsTheStoredRowsOfTheSpanGroupedByResult()
		{
			ExtractedBrandListViewControl list = ShowList();
			TreeView tree = Named<TreeView>(list, "tvBrands");
			// Rows load after the menu click, so messages are pumped until the first group node
			// exists.
			PumpUntil(() => tree.Nodes.Count > 0);
			Assert.Equal("大幅高始動銘柄限定型 (2件): 7203 トヨタ(東証一部), 9984 ＳＢＧ(東証一部)", Tree(tree));
			// The dialog answer is armed before the click, because the click blocks inside the
			// span dialog.
			OnSpanDialog(Week);
			Click(Named<LinkLabel>(list, "lnkSpan"));
			// More than one node means the rows of the whole span have replaced the single-day
			// list.
			PumpUntil(() => tree.Nodes.Count > 1);
			Assert.Equal("大幅高始動銘柄限定型 (5件): 6501 日立(東証一部), 7203 トヨタ(東証一部), 3003 ヒューリック(東証二部), 7203 トヨタ(東証一部), 9984 ＳＢＧ(東証一部)"
				+ " / 急騰後売り転換限定型 (1件): 6758 ソニー(東証一部)", Tree(tree));
			// The span link shows the chosen span as yyyy/MM/dd ～ yyyy/MM/dd.
			Assert.Equal("2026/12/09 ～ 2026/12/11", Named<LinkLabel>(list, "lnkSpan").Text);
			Assert.Empty(_messages);
		}
		[Fact]
		public void ClickingARowSelectsTheBrandAndTheAnalyzer()
		{
			ExtractedBrandListViewControl list = ShowList();
			TreeView tree = Named<TreeView>(list, "tvBrands");
			PumpUntil(() => tree.Nodes.Count > 0);
			// Setting SelectedNode raises AfterSelect as a user selection would. The second row of
			// the first group is brand 9984.
			tree.SelectedNode = tree.Nodes[0].Nodes[1];
			// The row carries both the brand and the name of the analyzer that produced it, and
			// selecting it moves the model to both.
			Assert.Equal("9984", _c.Model.SelectedBrand.Code);
			Assert.Equal("標準型", _c.Model.SelectedAnalyzer.Name);
		}

		static string SavedFile(params object[][] rows)
		{
			// The file lives in the user data directory with the extracted-file extension. With no
			// rows it is written as a valid file holding no data.
			string path = Path.Combine(Util.UserDataDirectory, "saved" + Util.ExtractedFileExtension);
			DratanorExtractedDataSet ds = new DratanorExtractedDataSet();
			foreach(object[] r in rows)
				ds.ExtractData.AddExtractDataRow((DateTime)r[0], (string)r[1], (string)r[1] + "A", "A", "東証一部", (string)r[2], (int)r[3],
					AnalysisConditionName.FromType((EnumAnalysisType)r[3]), 1000, 1, 0, 0, 0, 0, 0, 0, 0, 0, "", "標準型");
			new DratanorExtractedXmlDataManager(path).UpdateExtractedDataSet(ds);
			return path;
		}

		[Fact]
		public void OpenShowsASavedFileOverItsDates()
		{
			string path = SavedFile(new object[] { new DateTime(2026, 6, 1), "2914", "ＪＴ", (int)EnumAnalysisType.DefectBuy },
				new object[] { new DateTime(2026, 6, 5), "8306", "三菱ＵＦＪ", (int)EnumAnalysisType.DefectBuy });
			ExtractedBrandListViewControl list = ShowList();
			TreeView tree = Named<TreeView>(list, "tvBrands");
			PumpUntil(() => tree.Nodes.Count > 0);
			// a file that is no result file gives a message and keeps the list
			string listed = Tree(tree), broken = Path.Combine(Path.GetDirectoryName(path), "broken" + Path.GetExtension(path));
			File.WriteAllText(broken, "not xml");
			OnFileDialog(broken);
			Click(Named<LinkLabel>(list, "lnkFromFile"));
			// The unreadable file gives exactly one message, and the tree text stays as it was.
			Assert.Single(_messages);
			Assert.Equal(listed, Tree(tree));
			File.Delete(broken);
			OnFileDialog(path);
			Click(Named<LinkLabel>(list, "lnkFromFile"));
			// Opening the file replaces the list with the file's rows. The span link then runs
			// from its earliest date to its latest, 06/01 to 06/05.
			Assert.Equal("離脱買い限定型 (2件): 2914 ＪＴ(東証一部), 8306 三菱ＵＦＪ(東証一部)", Tree(tree));
			Assert.Equal("2026/06/01 ～ 2026/06/05", Named<LinkLabel>(list, "lnkSpan").Text);
		}

		[Fact]
		public void PrintWritesTheListedRowsAsHtml()
		{
			ExtractedBrandListViewControl list = ShowList();
			TreeView tree = Named<TreeView>(list, "tvBrands");
			PumpUntil(() => tree.Nodes.Count > 0);
			// The file is deleted first, so the read below proves that this print wrote it.
			File.Delete("ExtractedData.html");
			Click(Named<LinkLabel>(list, "lnkPrint"));
			string html = File.ReadAllText("ExtractedData.html");
			Assert.Contains("抽出銘柄一覧 標準型", html);
			Assert.Contains("<td>ＳＢＧ</td>", html);
			// Printing shows exactly one box, with this text. The HTML file is already written
			// when it appears.
			Assert.Equal("Access denied", _messages.Single());
		}

		/// <summary>A user copy of the standard analyzer that signals a close 5 % under the 5-day high (SuddenFallSel).</summary>
		static DratanorAnalyzerItem UserAnalyzer()
		{
			DratanorAnalyzerCollection all = FactoryUtil.AppConfigManager.ConfigManager.GetAnalyzers();
			// The first configured analyzer is cloned, so the shared item is left as it was.
			DratanorAnalyzerItem item = (DratanorAnalyzerItem)all[0].Clone();
			item.Name = "急落";
			// ReadOnly false makes it count as the user's own condition. Without such a condition,
			// extraction refuses to run (see ExtractionWithoutAUserAnalyzerGivesTheMessage).
			item.ReadOnly = false;
			foreach(DratanorAnalysisCondition c in new[] { item.NormalAnalyzer.Condition, item.IndexAnalyzer.Condition })
			{
				// Pre and Main are both switched on with 0.05, in the normal and the index
				// condition alike, so both analyses use the same rule.
				c.SuddenFallSel.Pre.Use = c.SuddenFallSel.Main.Use = true;
				c.SuddenFallSel.Pre.Value = c.SuddenFallSel.Main.Value = 0.05;
			}
			return item;
		}

		/// <summary>Opens 銘柄抽出 through the menu; ready runs on the dialog once it is shown, the market 東証二部 chosen.</summary>
		void Extract(DratanorAnalyzerItem analyzer, DateSpan span, Action<ExtractedDataBuilderDialog> ready)
		{
			DratanorAnalyzerCollection all = FactoryUtil.AppConfigManager.ConfigManager.GetAnalyzers();
			// The analyzer joins the live collection only for this run. The finally block removes
			// it even when the dialog code throws.
			all.Add(analyzer);
			try
			{
				// Armed before the menu click, which blocks until the builder dialog closes.
				OnDialog(f => f is ExtractedDataBuilderDialog, f =>
				{
					ExtractedDataBuilderDialog d = (ExtractedDataBuilderDialog)f;
					foreach(CheckBox m in d.MarketPanel.Controls)
						m.Checked = m.Text.Contains("二部");
					OnSpanDialog(span);
					Click(d.LinkSpan);
					ready(d);
					// The dialog stays open until the progress label says 完了! and the model has
					// stopped. The menu click below therefore returns only after the run has
					// ended.
					PumpUntil(() => d.ProgressLabel.Text == "完了!" && !d.Model.IsRunning);
					d.Close();
				});
				ExtractMenu(1).PerformClick();
			}
			finally
			{
				all.Remove(analyzer);
			}
		}

		[Fact]
		public void ExtractionSavesTheSignalsOfTheAnalyzerAndTheyLoadBack()
		{
			DateSpan span = new DateSpan(new DateTime(2026, 4, 1), new DateTime(2026, 6, 30));
			DratanorAnalyzerItem analyzer = UserAnalyzer();
			ListBox hits = null;
			// hits keeps the result list after the dialog has closed, and pressing start begins
			// the run at once.
			Extract(analyzer, span, d => { hits = d.ResultListBox; d.StartStopButton.PerformClick(); });
			// Exactly one box appears, a notice that begins with this text.
			Assert.StartsWith("この機能は独自の分析条件による抽出", _messages.Single());

			// the same analyzer over the same data
			IStockDataFactory fac = FactoryUtil.GetLocalStockDataFactory();
			Brand brand = fac.CreateBrandDictionary().FindByCode("3003")[0];
			// CalcDateSpan gives the bars to load, so this analysis sees the same data as the
			// extraction did.
			DratanorStockData zd = new DratanorStockData(fac.CreateStockData(brand, StockDataType.Day, DratanorUtil.CalcDateSpan(span, StockDataType.Day)),
				FactoryUtil.AppConfigManager.ConfigManager.GetDataConfig());
			List<string> expected = new List<string>();
			for(int i = 0; i < zd.StockData.Count; i++)
			{
				EnumAnalysisType t = analyzer.NormalAnalyzer.DoAnalyze(zd, i);
				// Only bars inside the span count, and only results other than None and
				// Unqualified. Each becomes "yyyy/MM/dd n", where n is the integer result.
				if(zd.StockData[i].MarketDate >= span.Start && zd.StockData[i].MarketDate <= span.End && t != EnumAnalysisType.None && t != EnumAnalysisType.Unqualified)
					expected.Add(zd.StockData[i].MarketDate.ToString("yyyy/MM/dd") + " " + (int)t);
			}
			// A non-empty expectation keeps the comparison below from passing vacuously.
			Assert.NotEmpty(expected);
			DratanorExtractedDataSet saved = new DratanorExtractedXmlDataManager(Util.ExtractedDataFileName).GetExtractedDataSet(span);
			// Only rows of the 急落 analyzer are taken, in date order, formatted the same way as the
			// expected list.
			Assert.Equal(expected, saved.ExtractData.Select("AnalysisName = '急落'", "MarketDate ASC").Cast<DratanorExtractedDataSet.ExtractDataRow>()
				.Select(r => r.MarketDate.ToString("yyyy/MM/dd") + " " + r.AnalysisResult));
			// The dialog labels each hit with its analyzer name in parentheses at the end.
			List<string> ours = hits.Items.Cast<string>().Where(h => h.EndsWith("(急落)")).ToList();
			Assert.Equal(expected.Count, ours.Count);
			// A hit line reads: date, two spaces, code | name (market), a tab, then the result
			// name and (analyzer).
			Assert.Equal("2026/06/01  3003 | ヒューリック (東証二部)\t急騰後売り転換限定型 (急落)", ours[0]);
		}

		[Fact]
		public void ExtractionWithoutAUserAnalyzerGivesTheMessage()
		{
			// conditions that other tests saved for the user are set aside
			List<DratanorAnalyzerItem> own = FactoryUtil.AppConfigManager.ConfigManager.GetAnalyzers().Cast<DratanorAnalyzerItem>().Where(a => !a.ReadOnly).ToList();
			// Every user condition is made read-only, so none counts as the user's own. The
			// finally block gives them back for later tests.
			own.ForEach(a => a.ReadOnly = true);
			try
			{
				// With no user condition the menu item only shows the message, so this click
				// returns without a dialog.
				ExtractMenu(1).PerformClick();
			}
			finally
			{
				own.ForEach(a => a.ReadOnly = false);
			}
			Assert.Equal("ユーザー独自の分析条件が設定されていないため、この処理は実行できません。", _messages.Single());
		}

		[Fact]
		public void ExtractionWithNoMarketGivesTheMessageAndTheNextRunWorks()
		{
			Extract(UserAnalyzer(), Week, d =>
			{
				foreach(CheckBox m in d.MarketPanel.Controls)
					m.Checked = false;
				d.StartStopButton.PerformClick();
				// Two messages are expected, the opening notice and the no-market one. The run
				// must also have stopped and the market panel be enabled again before a second
				// start.
				PumpUntil(() => _messages.Count == 2 && !d.Model.IsRunning && d.MarketPanel.Enabled);
				foreach(CheckBox m in d.MarketPanel.Controls)
					m.Checked = m.Text.Contains("二部");
				// The second start has a market. Extract then waits for 完了! before closing the
				// dialog.
				d.StartStopButton.PerformClick();
			});
			Assert.Equal("市場が選択されていません。", _messages[1]);
			// The constructor deleted the file, so its presence shows that the second run saved.
			Assert.True(File.Exists(Util.ExtractedDataFileName));
		}

		[Fact]
		public void StopCancelsTheRunAndSavesNothing()
		{
			ListBox hits = null;
			Extract(UserAnalyzer(), new DateSpan(new DateTime(2026, 4, 1), new DateTime(2026, 6, 30)), d =>
			{
				hits = d.ResultListBox;
				d.ProgressLabel.TextChanged += delegate
				{
					// The stop is pressed once the progress text names brand 3003, while the run
					// is still going.
					if(d.Model.IsRunning && d.ProgressLabel.Text.Contains("3003"))
						d.StartStopButton.PerformClick();
				};
				d.StartStopButton.PerformClick();
			});
			// A cancelled run writes no file, and the hit list is cleared.
			Assert.False(File.Exists(Util.ExtractedDataFileName));
			Assert.Empty(hits.Items);
		}

		[Fact]
		public void CheckGivesThePriceMovesOverTheHoldingDays()
		{
			DateTime day = new DateTime(2026, 6, 1);
			// The extracted-data file becomes a single row for 7203 on 1 June 2026.
			File.Copy(SavedFile(new object[] { day, "7203", "トヨタ", (int)EnumAnalysisType.DefectBuy }), Util.ExtractedDataFileName, true);
			// The validator's open-file dialog is answered with that file.
			OnFileDialog(Util.ExtractedDataFileName);
			OnDialog(f => f is ValidateMainDialog, f =>
			{
				// The holding period is set to 5 bars before start; closing the dialog lets the
				// call below return.
				Named<NumericUpDown>(f, "nudSpan").Value = 5;
				Named<Button>(f, "btnStart").PerformClick();
				f.Close();
			});
			// This call blocks until ValidateMainDialog closes.
			_c.Model.ShowDratanorValidatorDialog();
			// The completion question is answered Yes, which opens the result browser checked
			// below.
			Assert.Contains("検証が完了しました。検証結果を表示しますか?", _messages);

			// The title includes a trailing space.
			WebBrowserDialog browser = Application.OpenForms.OfType<WebBrowserDialog>().Single(f => f.Text == "急騰予知 検証結果 ");
			browser.Close();
			Assert.Contains("<h1>検証結果</h1>", File.ReadAllText(Util.ValidatedDataXsltFilePath));

			StockData data = FactoryUtil.GetLocalStockDataFactory().CreateStockData(
				FactoryUtil.StockDataFactory.CreateBrandDictionary().FindByCode("7203")[0], StockDataType.Day, new DateSpan(day, day.AddDays(20)));
			int i = data.IndexOf(day, true);
			KenshouResultDataSet result = new KenshouResultDataSet();
			result.ReadXml(Util.ValidatedDataXmlFilePath);
			System.Data.DataRow r = result.Result.Rows.Cast<System.Data.DataRow>().Single();
			// For a close of 1000 at bar i and 1050 at bar i+5, LastRate is 5.00 and LastDate is
			// the date of bar i+5. High and low are taken over bars i+1 through i+5 only, not bar
			// i.
			Assert.Equal(data[i].ClosePrice, r["ClosePrice"]);
			Assert.Equal(data[i + 5].MarketDate, r["LastDate"]);
			Assert.Equal(data[i + 5].ClosePrice, r["LastClosePrice"]);
			Assert.Equal(Enumerable.Range(i + 1, 5).Max(k => data[k].HighPrice), r["HighPrice"]);
			Assert.Equal(Enumerable.Range(i + 1, 5).Min(k => data[k].LowPrice), r["LowPrice"]);
			Assert.Equal(Math.Round((data[i + 5].ClosePrice - data[i].ClosePrice) / data[i].ClosePrice * 100, 2), r["LastRate"]);
		}

		[Fact]
		public void CheckWithoutSavedResultsGivesTheMessage()
		{
			// SavedFile with no rows gives an empty result file, which leaves the validator
			// nothing to check.
			File.Copy(SavedFile(), Util.ExtractedDataFileName, true);
			OnFileDialog(Util.ExtractedDataFileName);
			_c.Model.ShowDratanorValidatorDialog();
			Assert.Equal("ローカル抽出結果データが見つかりません。検証にはローカルに保存された抽出結果データが必要です。先に銘柄抽出を実行してください。", _messages.Single());
		}
	}
}
