/*
 * Builds the "表示" menu. Two entries open the market brand list and the time series dialog through
 * the controller's model, and two toggle the detail panel and the index chart on the controller's
 * view. The constructor rejects a null controller and then runs Init, which creates the items and
 * sets both toggle check marks from the application configuration. Each toggle click flips its own
 * check mark and then copies it to the view.
 */
using System;
using System.Windows.Forms;


namespace jp.co.lordario.Dratanor.App.Core.Menus
{
	/// <summary>
	/// ViewMenu の概要の説明です。
	/// </summary>
	public class ViewMenu : System.Windows.Forms.ToolStripMenuItem
	{
		private Forms.MainChartDialogControler _mainControler;
		private System.Windows.Forms.ToolStripMenuItem miBrandList;
		private System.Windows.Forms.ToolStripMenuItem miDataSheet;
		private System.Windows.Forms.ToolStripMenuItem miDetailPanel;
		private System.Windows.Forms.ToolStripMenuItem miIndexChart;

		/// <summary>
		/// The null check runs before Init because Init and every click handler go through
		/// Controler.
		/// </summary>
		public ViewMenu(Forms.MainChartDialogControler c)
		{
			if(c == null){
				throw new ArgumentNullException("c");
			}
			_mainControler = c;
			Init();
		}

		/// <summary>
		/// メインウィンドウのコントローラを取得する。
		/// </summary>
		private Forms.MainChartDialogControler Controler{
			get{
				return _mainControler;
			}
		}
		/// <summary>
		/// 初期化
		/// </summary>
		private void Init(){
			this.Text = "表示(&V)";
			// DropDownItems.Add returns a ToolStripItem, so the as-cast keeps a typed reference to
			// each item; the "-" entries become separators and are not kept.
			miBrandList = DropDownItems.Add("市場別銘柄一覧(&B)",null,new EventHandler(BrandListView_Click)) as ToolStripMenuItem;
			DropDownItems.Add("-");
			miDataSheet = DropDownItems.Add("時系列データ(&T)",null,new EventHandler(DataSheetView_Click)) as ToolStripMenuItem;
			DropDownItems.Add("-");
			miDetailPanel = DropDownItems.Add("データ詳細パネル(&D)",null,new EventHandler(DetailInfoPanelVisible_Click)) as ToolStripMenuItem;
			// Only the check mark is taken from configuration here; the panels' actual visibility
			// is not changed.
			miDetailPanel.Checked = FactoryUtil.AppConfigManager.AppConfig.DetailBarVisible;
			miIndexChart = DropDownItems.Add("指標チャート(&I)",null, new EventHandler(IndexChartVisible_Click)) as ToolStripMenuItem;
			miIndexChart.Checked = FactoryUtil.AppConfigManager.AppConfig.IndexChartVisible;
		}

		private void ShowWaitCursor(){
			Controler.View.Cursor = Cursors.WaitCursor;
		}
		private void ShowDefaultCursor(){
			Controler.View.Cursor = Cursors.Default;
		}

		/// <summary>
		/// 銘柄一覧メニューをクリック時の処理を行う。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void BrandListView_Click(object sender,EventArgs e){
			Controler.Model.ShowMarketBrandListView();
		}

		/// <summary>
		/// 時系列データメニューをクリック時の処理を行う。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void DataSheetView_Click(object sender,EventArgs e){
			Controler.Model.ShowDataSheetDialog();
		}

		/// <summary>
		/// データ詳細パネルメニューをクリック時の処理を行う。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DetailInfoPanelVisible_Click(object sender,EventArgs e){
			// The menu item is taken from sender, so the handler acts on whichever item raised the
			// click; a sender that is not a menu item is ignored.
			ToolStripMenuItem mItem = sender as ToolStripMenuItem;
			if(mItem == null) return;
			mItem.Checked = ! mItem.Checked;
			// One check mark drives both the detail panel and the right panel, so they are always
			// shown or hidden together.
			Controler.View.DetailPanel.Visible = mItem.Checked;
			Controler.View.RightPanel.Visible = mItem.Checked;
		}
		/// <summary>
		/// 指標チャートメニューをクリック時の処理を行う。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void IndexChartVisible_Click(object sender, EventArgs e){
			ToolStripMenuItem mItem = sender as ToolStripMenuItem;
			if(mItem == null) return;
			mItem.Checked = ! mItem.Checked;
			Controler.View.IndexChart.Visible = mItem.Checked;
		}


		private void _brandListDialog_SelectedBrandChanged(object sender,jp.co.lordario.Stock.Brand brand)
		{
			Controler.View.BrandTextBox.SelectedBrand = brand;
		}


	}
}
