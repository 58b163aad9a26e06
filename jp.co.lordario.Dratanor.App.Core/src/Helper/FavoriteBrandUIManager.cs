/*
 * Opens the favorite brand screens for the main chart controller. All of them share one static
 * NamedBrandManager, created from the favorite file name on first access. The board dialog is
 * modeless; it forwards selection changes to the controller and its edit menu to the edit dialog.
 * The add and edit dialogs are modal and call BrandManager.Update when they close.
 */
using System;
using System.Windows.Forms;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Data.Xml;
using jp.co.lordario.Stock.UI.FavoriteBrandControls;
using jp.co.lordario.Dratanor.App.Core.Forms;

namespace jp.co.lordario.Dratanor.App.Core.Helper
{
	/// <summary>
	/// お気に入り銘柄の一覧(株価掲示板)、編集、追加の画面を出す。
	/// お気に入り銘柄はローカルのファイル(favoriteXmlFileName)に置く。
	/// </summary>
	public class FavoriteBrandUIManager
	{
		/// <summary>
		/// Static, so every instance here and the chart context menu work on the same manager and
		/// its in-memory groups.
		/// </summary>
		private static INamedBrandManager _brandManager;
		private MainChartDialogControler _controler;

		public FavoriteBrandUIManager(MainChartDialogControler controler)
		{
			if (controler == null) { throw new ArgumentNullException("controler"); }
			_controler = controler;
		}

		/// <summary>お気に入り銘柄の管理(アプリケーションで一つ)</summary>
		public static INamedBrandManager BrandManager
		{
			get
			{
				if (_brandManager == null)
				{
					_brandManager = new NamedBrandManager(Config.Util.FavoriteBrandXmlFileName);
				}
				return _brandManager;
			}
		}

		/// <summary>「株価掲示板&lt;銘柄一覧&gt;」を表示する。</summary>
		public void ShowFavoriteBrandList()
		{
			StockBoardDialog dlg = new StockBoardDialog();
			// The board's controller uses the shared manager, so groups edited elsewhere show up
			// in the board.
			StockBoardDialogControler c = new StockBoardDialogControler(dlg, BrandManager, new StockBoardQuoteManager());
			c.OnEditMenuClick += delegate(object sender, EventArgs e) { ShowFavoriteBrandEditDialog(); };
			c.SelectedBrandChanged += new BrandChangeEventHandler(_controler.BrandList_SelectedBrandChanged);
			dlg.StartPosition = FormStartPosition.CenterParent;
			// Shown modeless with the view's parent form as owner, so it stays above the main
			// window while both remain usable.
			dlg.Show(_controler.View.ParentForm);
		}

		/// <summary>選択中の銘柄をお気に入りに追加するダイアログを表示する。</summary>
		public void ShowFavoriteAddDialog()
		{
			using (FavoriteBrandAppendDialog dlg = new FavoriteBrandAppendDialog())
			{
				dlg.Manager = BrandManager;
				dlg.Brand = _controler.View.BrandTextBox.SelectedBrand;
				dlg.StartPosition = FormStartPosition.CenterParent;
				if (dlg.ShowDialog(_controler.View) == DialogResult.OK)
				{
					// Update runs only when the user confirms with OK.
					BrandManager.Update();
				}
			}
		}

		/// <summary>お気に入り銘柄の編集ダイアログを表示し、閉じたら保存する。</summary>
		public void ShowFavoriteBrandEditDialog()
		{
			using (FavoriteBrandEditDialog dlg = new FavoriteBrandEditDialog())
			{
				// A fresh brand dictionary is built from the stock data factory each time the
				// dialog opens.
				dlg.BrandDictionary = FactoryUtil.StockDataFactory.CreateBrandDictionary();
				dlg.Manager = BrandManager;
				dlg.StartPosition = FormStartPosition.CenterParent;
				dlg.ShowDialog(_controler.View);
				// Update is called whatever the dialog result is.
				BrandManager.Update();
			}
		}
	}
}
