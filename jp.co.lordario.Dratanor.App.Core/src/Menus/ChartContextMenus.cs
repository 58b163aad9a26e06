/*
 * Builds the right-click menu for the main chart and routes each item to the controller's model or
 * view. The two chart type items carry their ChartType in Tag and share one handler, which updates
 * the checks and the view's chart type and then redraws. The step line items open the model's
 * settings dialog for buy or sell, passing true for the items that start from a day and false for
 * the plain settings items. The favorites submenu works on the brand last passed to
 * SelectedBrandChanged, and saves through the shared favorite brand manager.
 */
using System;
using System.Windows.Forms;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Chart;
using jp.co.lordario.Stock.UI.FavoriteBrandControls;
using jp.co.lordario.Dratanor.Chart;
using jp.co.lordario.Dratanor.App.Core.Forms;
using jp.co.lordario.Dratanor.App.Core.Helper;

namespace jp.co.lordario.Dratanor.App.Core.Menus
{
	/// <summary>
	/// メインチャートの右クリックメニュー: チャートの種類、ステップ・トレード・ライン、現在の株価、お気に入りに追加。
	/// </summary>
	public class ChartContextMenus : ContextMenuStrip
	{
		private MainChartDialogControler _controler;
		private ToolStripMenuItem _candleMenu;
		private ToolStripMenuItem _posiNegaMenu;
		private FavoriteBrandAddSplitContextMenu _favoriteMenu;

		public ChartContextMenus(MainChartDialogControler controler)
		{
			if (controler == null) { throw new ArgumentNullException("controler"); }
			_controler = controler;

			_candleMenu = new ToolStripMenuItem("ローソク足", null, new EventHandler(ChartTypeMenu_Click));
			// ChartTypeMenu_Click casts this Tag back to ChartType, so each item routed there
			// needs one.
			_candleMenu.Tag = ChartType.Candle;
			_posiNegaMenu = new ToolStripMenuItem("ポジ・ネガ", null, new EventHandler(ChartTypeMenu_Click));
			_posiNegaMenu.Tag = ChartType.PosiNega;
			Items.Add(_candleMenu);
			Items.Add(_posiNegaMenu);
			Items.Add(new ToolStripSeparator());

			ToolStripMenuItem stepMenu = new ToolStripMenuItem("ステップ・トレード・ライン");
			stepMenu.DropDownItems.Add("買いラインをこの日から引く", null, delegate(object sender, EventArgs e) { Model.ShowStepLineSettingDialog(StepTradeLinePolicy.Buy, true); });
			stepMenu.DropDownItems.Add("売りラインをこの日から引く", null, delegate(object sender, EventArgs e) { Model.ShowStepLineSettingDialog(StepTradeLinePolicy.Sel, true); });
			stepMenu.DropDownItems.Add(new ToolStripSeparator());
			stepMenu.DropDownItems.Add("買いラインの設定...", null, delegate(object sender, EventArgs e) { Model.ShowStepLineSettingDialog(StepTradeLinePolicy.Buy, false); });
			stepMenu.DropDownItems.Add("売りラインの設定...", null, delegate(object sender, EventArgs e) { Model.ShowStepLineSettingDialog(StepTradeLinePolicy.Sel, false); });
			Items.Add(stepMenu);

			Items.Add("現在の株価...", null, delegate(object sender, EventArgs e) { Model.ShowCurrentQuote(); });
			Items.Add(new ToolStripSeparator());

			_favoriteMenu = new FavoriteBrandAddSplitContextMenu("お気に入りに追加", FavoriteBrandUIManager.BrandManager);
			_favoriteMenu.CreateNewFavoriteGroupMenuClick += new EventHandler(CreateNewFavoriteGroup_Click);
			// グループに追加した後でファイルに保存する
			_favoriteMenu.DropDownItemClicked += delegate(object sender, ToolStripItemClickedEventArgs e)
			{
				// BeginInvoke queues Update on this menu's message loop, so it runs only after the
				// current click processing has returned.
				BeginInvoke(new MethodInvoker(FavoriteBrandUIManager.BrandManager.Update));
			};
			Items.Add(_favoriteMenu);
		}

		/// <summary>
		/// Read through the controller on every use, so a replaced model is picked up.
		/// </summary>
		private MainChartDialogModel Model
		{
			get { return _controler.Model; }
		}

		/// <summary>メインチャートの種類(チェックの付く項目)</summary>
		public ChartType MainChart
		{
			set
			{
				// Both checks come from the one value, so one item is checked for Candle or
				// PosiNega, and neither for any other type.
				_candleMenu.Checked = (value == ChartType.Candle);
				_posiNegaMenu.Checked = (value == ChartType.PosiNega);
			}
		}

		/// <summary>選択銘柄の変更を受け取る</summary>
		public void SelectedBrandChanged(object sender, Brand brand)
		{
			_favoriteMenu.TargetBrand = brand;
		}

		private void ChartTypeMenu_Click(object sender, EventArgs e)
		{
			ChartType type = (ChartType)((ToolStripItem)sender).Tag;
			MainChart = type;
			// The view's chart type is set before DrawChart, which then draws with the new type.
			_controler.View.MainChart.MainChartType = type;
			Model.DrawChart();
		}

		private void CreateNewFavoriteGroup_Click(object sender, EventArgs e)
		{
			try
			{
				// Nothing happens until a brand has been set through SelectedBrandChanged.
				if (_favoriteMenu.TargetBrand == null) { return; }
				NamedBrandCollection group = new AppendFavoriGroupHelper(_controler.View).CreateNew(FavoriteBrandUIManager.BrandManager);
				// A null group means no group was created, and nothing is then added or saved.
				if (group == null) { return; }
				group.Add(_favoriteMenu.TargetBrand);
				FavoriteBrandUIManager.BrandManager.Update();
			}
			catch (Exception ex)
			{
				// Any error is shown in a message box over the view instead of escaping the click
				// handler.
				MessageBoxService.ShowErrorMessage(_controler.View, ex);
			}
		}
	}
}
