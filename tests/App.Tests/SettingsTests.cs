/*
 * Tests the settings menu: system settings reaching the chart and surviving a restart, range
 * limits, analysis conditions redrawing signals, new condition files, and clearing the cache. Each
 * test opens its own main window and ends with Exit, which asserts that closing showed no message.
 * Modal arms a polling timer, calls the opener (which blocks while the dialog is up), then
 * disposes the timer and asserts the dialog was seen, so a dialog that never opened fails the
 * test. Nested dialogs, such as the colour picker and the new-condition dialog, use Modal again
 * from inside an outer act.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using jp.co.lordario.Dratanor;
using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.Dratanor.App.Core;
using jp.co.lordario.Dratanor.App.Core.Forms;
using jp.co.lordario.Dratanor.App.Core.Menus;
using jp.co.lordario.Dratanor.Controls.ConditionViews;
using jp.co.lordario.Dratanor.Controls.Dialogs;
using jp.co.lordario.Stock.Chart;
using Xunit;

namespace App.Tests
{
	/// <summary>設定(&amp;S): システム設定, 分析条件設定 and キャッシュファイルを削除, from the main window's menu.</summary>
	[Collection("App")]
	public class SettingsTests
	{
		readonly AppFixture _app;

		public SettingsTests(AppFixture app)
		{
			_app = app;
		}

		/// <summary>Clicks an item of the 設定 menu; act runs on the first visible form that which picks while it is open.</summary>
		static void Click(MainChartDialogControler main, string item, Func<Form, bool> which, Action<Form> act)
		{
			// Item text includes the access key, for example "システム設定(&S)".
			Modal(which, act, () => Item(main, item).PerformClick());
		}

		static ToolStripItem Item(MainChartDialogControler main, string item)
		{
			ToolStripMenuItem menu = main.MainForm.MainMenuStrip.Items.OfType<SettingMenu>().First();
			return menu.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == item);
		}

		static void Modal(Func<Form, bool> which, Action<Form> act, Action open)
		{
			bool seen = false;
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += delegate
			{
				Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && which(x));
				if (f == null) return;
				// The timer stops before act, so a modal dialog opened by act does not let this
				// tick match again.
				timer.Stop();
				seen = true;
				act(f);
			};
			timer.Start();
			open();
			// open() has returned, so the dialog is closed. seen shows it actually appeared.
			timer.Dispose();
			Assert.True(seen);
		}

		static T Named<T>(Control c, string name) where T : Control
		{
			return (T)c.Controls.Find(name, true)[0];
		}

		static System.Collections.Generic.IEnumerable<T> All<T>(Control c)
		{
			// Descendants are listed depth-first, each control's children before the control
			// itself.
			return c.Controls.Cast<Control>().SelectMany(x => All<T>(x).Concat(x is T ? new[] { (T)(object)x } : new T[0]));
		}

		static void Press(Form f, string button)
		{
			// A button is found by name first. When none has that name, the first direct child
			// button whose text equals it is used instead, for example "OK" on the colour dialog.
			f.Controls.Find(button, true).Cast<Button>().DefaultIfEmpty(f.Controls.OfType<Button>().FirstOrDefault(b => b.Text == button)).First().PerformClick();
		}

		/// <summary>The first moving-average row of the daily tab whose period can be changed.</summary>
		static NumericUpDown Period(SystemSettingDialog dlg)
		{
			dlg.TabControl.SelectedTab = dlg.AveDayTab;
			// Disabled rows cannot change their period, so the first enabled nupDay is used.
			return dlg.AveDayTab.Controls.Find("nupDay", true).Cast<NumericUpDown>().First(n => n.Enabled);
		}

		/// <summary>Closes the main window as the user exits; the save must show no message.</summary>
		static void Exit(MainChartDialogControler main)
		{
			using (Answering boxes = new Answering(DialogResult.OK))
			{
				main.MainForm.Close();
				Assert.Empty(boxes.Texts);
			}
		}

		static int[] Periods(MainChartDialogControler main)
		{
			// One entry per visible price average, giving its period in days.
			return main.View.MainChart.DratanorData.PriceAves.Cast<VisiblePriceMoveAverage>().Select(a => a.Day).ToArray();
		}

		[Fact]
		public void NewPeriodAndColourReachTheChartOnApplyAndStayAfterARestart()
		{
			MainChartDialogControler main = _app.OpenMainWindow(delegate { });
			int[] applied = null;
			Color back = Color.Empty;
			TabPage first = null;
			Click(main, "システム設定(&S)", f => f is SystemSettingDialog, f =>
			{
				SystemSettingDialog dlg = (SystemSettingDialog)f;
				first = dlg.TabControl.SelectedTab;
				Label swatch = Named<Label>(dlg.BasicSettingTab, "lblChartBackColor");
				// The colour dialog's form type is nested in CommonDialog. Clicking the swatch
				// through OnClick opens it, and Orange is set before OK.
				Modal(c => c.GetType().DeclaringType == typeof(CommonDialog), c => { dlg.ColorDialog.Color = Color.Orange; Press(c, "OK"); },
					() => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(swatch, new object[] { EventArgs.Empty }));
				Period(dlg).Value = 37;
				// Apply comes before OK, so the chart is read while the dialog is still open.
				Press(dlg, "btnApply");
				applied = Periods(main);
				back = main.View.MainChart.Config.BackColor;
				Press(dlg, "btnOK");
			});
			Assert.Equal("基本設定", first.Text);
			Assert.Contains(37, applied);
			Assert.Equal(Color.Orange.ToArgb(), back.ToArgb());

			Exit(main);
			// Clearing the static _appConfigManager makes the next window load its configuration
			// afresh, so the values checked come from what was saved on exit.
			typeof(FactoryUtil).GetField("_appConfigManager", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			MainChartDialogControler again = _app.OpenMainWindow(delegate { });
			Assert.Contains(37, Periods(again));
			Assert.Equal(Color.Orange.ToArgb(), again.View.MainChart.Config.BackColor.ToArgb());
			Exit(again);
		}

		[Fact]
		public void PeriodOutsideTheRowsRangeIsRefused()
		{
			MainChartDialogControler main = _app.OpenMainWindow(delegate { });
			Click(main, "システム設定(&S)", f => f is SystemSettingDialog, f =>
			{
				// "0" is below the row's range. After OK the chart has no 0-day average, and a
				// 1-day average is expected.
				Period((SystemSettingDialog)f).Text = "0";
				Press(f, "btnOK");
			});
			Assert.DoesNotContain(0, Periods(main));
			Assert.Contains(1, Periods(main));
			Exit(main);
		}

		static string Signals(MainChartDialogControler main)
		{
			DratanorAnalizedData data = (DratanorAnalizedData)main.View.MainChart.DratanorData;
			// One value per bar, joined with commas, so any change in any bar's signal changes the
			// string.
			return string.Join(",", Enumerable.Range(0, data.Count).Select(i => data[i]));
		}

		[Fact]
		public void ChangedConditionValueRedrawsTheChartWithIt()
		{
			MainChartDialogControler main = _app.OpenMainWindow(delegate { });
			// Brand 9432A is chosen before the signals are taken.
			main.Model.SelectedBrand = main.View.BrandTextBox.FindByID("9432A");
			// the shipped conditions are read-only: the user's own copy, chosen in the condition list
			DratanorAnalyzerItem mine = (DratanorAnalyzerItem)main.Model.SelectedAnalyzer.Clone();
			mine.Name = "設定テスト";
			// The copy is made writable so the condition dialog can edit it.
			mine.ReadOnly = false;
			FactoryUtil.AppConfigManager.ConfigManager.GetAnalyzers().Add(mine);
			main.Model.SelectedAnalyzer = mine;
			string before = Signals(main);
			Click(main, "分析条件設定(&A)", f => f is AnalysisConditionDialog, f =>
			{
				TreeView tree = Named<TreeView>(f, "tvConditions");
				// From the selected node, the Unqualified condition node under its second child is
				// selected.
				tree.SelectedNode = tree.SelectedNode.Nodes[1].Nodes.Cast<ConditionNode>().First(c => c.Condition.Type == EnumAnalysisType.Unqualified);
				// Every check box on tpPreMain is switched on, which changes the condition the
				// signals come from.
				foreach (CheckBox c in All<CheckBox>(Named<TabPage>(f, "tpPreMain"))) c.Checked = true;
				Press(f, "btnOK");
			});
			Assert.NotEqual(before, Signals(main));
			Exit(main);
		}

		[Fact]
		public void NewConditionIsInTheUsersFilesOnTheSiteAfterExit()
		{
			MainChartDialogControler main = _app.OpenMainWindow(delegate { });
			string name = null;
			Click(main, "分析条件設定(&A)", f => f is AnalysisConditionDialog, f =>
			{
				// The new-condition dialog is nested: Modal arms it before btnNew and keeps the
				// name it proposes.
				Modal(d => d is NewConditionDialog, d => { name = Named<TextBox>(d, "txtNewName").Text; Press(d, "btnOK"); }, () => Press(f, "btnNew"));
				Press(f, "btnOK");
			});
			Assert.Contains(name, main.View.ConditionList.Items.Cast<DratanorAnalyzerItem>().Select(a => a.Name));
			Exit(main);
			// On exit the condition is written to users/<user>/<name>.condition under the site
			// folder.
			Assert.True(File.Exists(Path.Combine(_app.Site, "users", AppFixture.User, name + ".condition")));
		}

		[Fact]
		public void DeletingTheCacheLeavesNoneOfItsFiles()
		{
			MainChartDialogControler main = _app.OpenMainWindow(delegate { });
			// Opening the window with brand 1001A leaves daily cache files for it in the temp
			// folder.
			string[] cached = Directory.GetFiles(Path.GetTempPath(), "1001A*.Day");
			Assert.NotEmpty(cached);
			using (Answering boxes = new Answering(DialogResult.OK))
			{
				Item(main, "キャッシュファイルを削除(&D)").PerformClick();
				// Exactly one message confirms the deletion.
				Assert.Equal(new[] { "ローカルキャッシュファイルを削除しました。" }, boxes.Texts);
			}
			// None of the files found before the deletion still exists.
			Assert.DoesNotContain(cached, File.Exists);
			Exit(main);
		}
	}
}
