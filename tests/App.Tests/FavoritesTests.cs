/*
 * Tests the favourites menu: adding the current brand, editing groups, and the stock board with
 * its quotes, refresh timer and double-click. The favourites file persists between runs, so each
 * test works only on a group named G plus eight hex digits of a new GUID. Dialogs opened by a menu
 * item are answered through OnForm timers, armed before the blocking click, that find the next
 * visible matching form. Inside a handler, further OnForm calls arm the next nested dialog before
 * the button that opens it is clicked. Results are read back with a fresh NamedBrandManager over
 * the favourites file, or from the board's list view.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using jp.co.lordario.Dratanor.App.Core;
using jp.co.lordario.Dratanor.App.Core.Config;
using jp.co.lordario.Dratanor.App.Core.Forms;
using jp.co.lordario.Dratanor.App.Core.Helper;
using jp.co.lordario.Dratanor.App.Core.Menus;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Data.Xml;
using jp.co.lordario.Stock.UI;
using jp.co.lordario.Stock.UI.FavoriteBrandControls;
using jp.co.lordario.UI;
using Xunit;

namespace App.Tests
{
	/// <summary>お気に入り銘柄 menu: add, edit, the stock board, on the main window as Starter.Main builds it.</summary>
	[Collection("App")]
	public class FavoritesTests : IDisposable
	{
		readonly MainChartDialogControler _main;
		// The favourites file stays between runs: each test works on groups of its own.
		readonly string _group = "G" + Guid.NewGuid().ToString("N").Substring(0, 8);

		public FavoritesTests(AppFixture fixture)
		{
			// The empty delegate ignores progress reports while the window opens.
			_main = fixture.OpenMainWindow(delegate { });
		}

		public void Dispose()
		{
			_main.MainForm.Dispose();
		}

		[Fact]
		public void AddsTheCurrentBrandToANewGroup()
		{
			Brand brand = _main.Model.SelectedBrand;
			// Armed before Menu(2) opens the append dialog. Inside it, Input arms the input dialog
			// before btnNewGroup opens it.
			OnForm<FavoriteBrandAppendDialog>(d =>
			{
				Input(_group);
				Click(d, "btnNewGroup");
				ListBox groups = Find<ListBox>(d);
				// The new group is selected by its name, so OK adds the brand to it.
				groups.SelectedIndex = groups.Items.IndexOf(_group);
				Click(d, "btnOK");
			});
			Menu(2);
			// A new manager reads the file from disk, which shows the add was saved and not only
			// held in memory.
			Assert.True(new NamedBrandManager(Util.FavoriteBrandXmlFileName).GetBrands(_group).IndexOf(brand.BrandID) >= 0);
		}

		[Fact]
		public void EditRenamesTheGroupAddsABrandBySearchAndRemovesOne()
		{
			Brand first = _main.Model.SelectedBrand;
			// The group is made in the shared manager before the edit dialog reads it.
			NamedBrandCollection group = FavoriteBrandUIManager.BrandManager.CreateNew(_group);
			group.Add(first);
			OnForm<FavoriteBrandEditDialog>(d =>
			{
				NamedBrandTreeView tree = Find<NamedBrandTreeView>(d);
				// The group node is found by reference to the collection in its Tag.
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Tag == group);
				Input(_group + "改");
				Click(d, "btnRenameGroup");
				// The search dialog is armed before btnAddNewBrand opens it. The Enter key press
				// lets the box resolve code 6758 before OK.
				OnForm<BrandSearchDialog>(s =>
				{
					BrandTextBox box = Find<BrandTextBox>(s);
					box.Text = "6758";
					typeof(TextBox).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { new KeyPressEventArgs('\r') });
					Click(s, "OKButton");
				});
				Click(d, "btnAddNewBrand");
				// The first brand's node under the group is selected, so delete removes that
				// brand.
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Tag == group).Nodes.Cast<TreeNode>().Single(n => n.Tag == first);
				// Mono's message box gives its Yes button no DialogResult: it is the first button.
				OnMessage(m => m.Controls.OfType<Button>().First().PerformClick());
				Click(d, "btnDeleteBrand");
				d.Close();
			});
			Menu(1);
			NamedBrandManager saved = new NamedBrandManager(Util.FavoriteBrandXmlFileName);
			// After the rename only the new name exists, holding just 6758.
			Assert.Null(saved.GetBrands(_group));
			Assert.Equal(new[] { "6758" }, saved.GetBrands(_group + "改").Cast<Brand>().Select(b => b.Code));
		}

		[Fact]
		public void TheBoardListsTheGroupsBrandsWithQuotesFromTheStandIn()
		{
			FavoriteBrandUIManager.BrandManager.CreateNew(_group).Add(_main.Model.SelectedBrand);
			StockBoardDialog board = OpenBoard();
			// The tab named after the group is selected, and its first row is the one brand added.
			ListViewItem row = Find<BrandBoardListViewControl>(board.MainTab.SelectedTab).ListView.Items[0];
			StockData chart = _main.View.MainChart.DratanorData.StockData;
			IStockRecord last = chart[chart.Count - 1];
			Assert.StartsWith(_main.Model.SelectedBrand.Code + " ", row.Text);
			// The date column (1) and the close column (5) must match the chart's last bar.
			Assert.Equal(last.MarketDate.ToString("yyyy/MM/dd HH:mm"), row.SubItems[1].Text);
			Assert.Equal(last.ClosePrice.ToString("N0"), row.SubItems[5].Text);
			board.Close();
		}

		[Fact]
		public void ADoubleClickOnABoardRowShowsThatBrandsChart()
		{
			Brand other = FactoryUtil.StockDataFactory.CreateBrandDictionary().FindByCode("9432")[0];
			// the group is the board's first tab: the other tests' groups are set aside while it opens
			INamedBrandManager groups = FavoriteBrandUIManager.BrandManager;
			// All groups are kept and deleted, so this group is the only tab and becomes
			// TabPages[0]. The finally block restores them even if opening fails.
			NamedBrandCollection[] kept = groups.GetNames().Select(groups.GetBrands).ToArray();
			Array.ForEach(groups.GetNames(), groups.Delete);
			groups.CreateNew(_group).Add(other);
			StockBoardDialog board;
			try
			{
				board = OpenBoard();
			}
			finally
			{
				Array.ForEach(kept, groups.Add);
			}
			ListView list = Find<BrandBoardListViewControl>(board.MainTab.TabPages[0]).ListView;
			list.Items[0].Selected = true;
			// The protected OnDoubleClick raises DoubleClick on the list with row 0 selected.
			typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
			Assert.Equal("9432", _main.View.MainChart.DratanorData.StockData.Brand.Code);
			board.Close();
		}

		[Fact]
		public void AnEmptyGroupNameGetsTheDialogsOwnMessage()
		{
			string shown = null;
			OnForm<FavoriteBrandAppendDialog>(d =>
			{
				Input("");
				OnMessage(m =>
				{
					// The caption and the non-public msgbox_text are joined with ":" so one assert
					// checks both.
					shown = m.Text + ":" + m.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m);
					m.Close();
				});
				Click(d, "btnNewGroup");
				d.Close();
			});
			Menu(2);
			// The dialog's own error box has caption エラー and text starting "param is empty".
			Assert.StartsWith("エラー:param is empty", shown);
		}

		[Fact]
		public void TheBoardsTimerRefreshesTheQuotesAndStopsWhenTheBoardCloses()
		{
			FavoriteBrandUIManager.BrandManager.CreateNew(_group).Add(_main.Model.SelectedBrand);
			StockBoardDialog board = new StockBoardDialog();
			// The board is built here rather than through the menu, so its controller is at hand
			// for reading the private _timer.
			StockBoardDialogControler c = new StockBoardDialogControler(board, FavoriteBrandUIManager.BrandManager, new StockBoardQuoteManager());
			board.Show(_main.MainForm);
			Application.DoEvents();
			board.MainTab.SelectedTab = board.MainTab.TabPages.Cast<TabPage>().Single(p => p.Text == _group);
			ListViewItem row = Find<BrandBoardListViewControl>(board.MainTab.SelectedTab).ListView.Items[0];
			// Writing "0" into the close column means only a refresh can bring the real close
			// back.
			row.SubItems[5].Text = "0";
			Timer timer = (Timer)typeof(StockBoardDialogControler).GetField("_timer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(c);
			// The protected OnTick runs one refresh now instead of waiting for the interval.
			typeof(Timer).GetMethod("OnTick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(timer, new object[] { EventArgs.Empty });
			StockData chart = _main.View.MainChart.DratanorData.StockData;
			Assert.Equal(chart[chart.Count - 1].ClosePrice.ToString("N0"), row.SubItems[5].Text);
			board.Close();
			// a tick on the closed board would throw ObjectDisposedException every minute
			Assert.False(timer.Enabled);
		}

		void Menu(int item)
		{
			// As these tests use them, item 0 opens the board, 1 the edit dialog and 2 the append
			// dialog.
			_main.MainForm.MainMenuStrip.Items.OfType<FavoriteMenu>().Single().DropDownItems[item].PerformClick();
		}

		StockBoardDialog OpenBoard()
		{
			Menu(0);
			// Last takes the board just opened when an older one is still open.
			StockBoardDialog board = Application.OpenForms.OfType<StockBoardDialog>().Last();
			// Pending messages run before the tab is chosen.
			Application.DoEvents();
			board.MainTab.SelectedTab = board.MainTab.TabPages.Cast<TabPage>().Single(p => p.Text == _group);
			return board;
		}

		static void Input(string text)
		{
			OnForm<InputDialog>(d =>
			{
				d.InputText = text;
				d.AcceptButton.PerformClick();
			});
		}

		static void Click(Control form, string button)
		{
			((Button)form.Controls.Find(button, true)[0]).PerformClick();
		}

		static T Find<T>(Control parent) where T : Control
		{
			foreach(Control c in parent.Controls)
			{
				// The search is depth-first and returns the first match in control order, or null.
				T found = c as T ?? Find<T>(c);
				if(found != null)
					return found;
			}
			return null;
		}

		static void OnMessage(Action<Form> act)
		{
			OnForm(f => f.GetType().Name == "MessageBoxForm", act);
		}

		static void OnForm<T>(Action<T> act) where T : Form
		{
			OnForm(f => f is T, f => act((T)f));
		}

		/// <summary>Runs act on the next visible form that matches (a modal dialog) from a timer of this thread.</summary>
		static void OnForm(Func<Form, bool> match, Action<Form> act)
		{
			// This uses the same timer pattern as ExtractTests.OnDialog: disposing before act
			// keeps a nested dialog's loop from running act twice.
			Timer t = new Timer { Interval = 50 };
			t.Tick += delegate
			{
				Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(o => o.Visible && match(o));
				if(f == null)
					return;
				t.Dispose();
				act(f);
			};
			t.Start();
		}
	}
}
