/*
 * A "favorite brands" menu item with three sub-items: list, edit and add. Each click creates a new
 * FavoriteBrandUIManager over the main chart controller and opens the matching list, edit or add
 * dialog. The parameterless constructor only creates the components container. The controller
 * constructor chains to it, requires a non-null controller and only then builds the sub-items. A
 * menu built with the parameterless constructor has no sub-items and no controller.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using jp.co.lordario.Dratanor.App.Core.Forms;
using jp.co.lordario.Dratanor.App.Core.Helper;
using jp.co.lordario.Dratanor.Controls;

using jp.co.lordario.Stock;

namespace jp.co.lordario.Dratanor.App.Core.Menus
{
    /// <summary>
    /// FavoriteMenu の概要の説明です
    /// </summary>
    public class FavoriteMenu : ToolStripMenuItem
    {
        #region フィールド
        /// <summary>
        /// Designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// This is assigned only by the controller constructor and is used by every click handler.
        /// </summary>
        MainChartDialogControler _mainControler;
        #endregion

        #region 初期化
        /// <summary>
        /// メニュー作成
        /// </summary>
        public FavoriteMenu()
        {
            // This creates the components container that Dispose releases.
            InitializeComponent();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FavoriteMenu(MainChartDialogControler c):this()
        {
            if (c == null)
                throw new ArgumentNullException("c");

            _mainControler = c;

            // Init runs after the controller is stored. The items read the controller only when
            // they are clicked.
            this.Init();
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// MainChartFormが持ってるメニューバー
        /// </summary>
        private MainChartDialogControler Controler
        {
            get { return _mainControler; }
        }

        #endregion
        #region メソッド
        /// <summary>
        /// 品柄リスト生成とMainChartへのイベント登録
        /// </summary>
        private void Init()
        {

            // The parent and the "add" item both use the access key A, but they sit at different
            // menu levels.
            this.Text = "お気に入り銘柄(&A)";
            // The Add(text, image, handler) overload is used with no image, so each item gets its
            // click handler directly.
            this.DropDownItems.Add("一覧(&L)",null, this.FavoriteBrandMenu_Click);
            this.DropDownItems.Add("編集(&E)", null, this.FavoriteBrandEditMenu_Click);
            this.DropDownItems.Add("お気に入りに追加(&A)", null, this.AddFavoriteMenu_Click);
        }

        protected override void Dispose(bool disposing)
        {
            // Only the components container is released here; the base class handles the item
            // itself.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region [InitializeComponent]
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion
    #endregion
        #region イベントハンドラ
        /// <summary>
        /// 品柄リストで品柄が選択された時の操作
        /// </summary>
        private void _brandListDialog_SelectedBrandChanged(object sender, Brand brand)
        {
            // Passes the chosen brand to the main view's brand text box.
            Controler.View.BrandTextBox.SelectedBrand = brand;
        }

        /// <summary>
        /// 「株価掲示板<品柄一覧>」を表示する。
        /// </summary>
        public void FavoriteBrandMenu_Click(object sender, EventArgs e)
        {
            try
            {
                // A new manager is created per click. Its failures are shown as an error box owned
                // by the main view.
                new FavoriteBrandUIManager(Controler).ShowFavoriteBrandList();                
            }
            catch (Exception ex)
            {
                MessageBox.Show(Controler.View, ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// [お気に入りに追加]メニューのClickイベントハンドラです。
        /// お気に入りに追加ダイアログを表示します。
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント引数</param>
        private void AddFavoriteMenu_Click(object sender, EventArgs e)
        {
            // Unlike the list item, this has no catch, so any exception propagates to the caller
            // of the click event.
            new FavoriteBrandUIManager(Controler).ShowFavoriteAddDialog();
        }

        /// <summary>
        /// お気に入り編集ダイアログ画面を表示する。
        /// </summary>
        public void FavoriteBrandEditMenu_Click(object sender, EventArgs e)
        {
            // This also has no catch, and each click opens the edit dialog through a new manager.
            new FavoriteBrandUIManager(Controler).ShowFavoriteBrandEditDialog();
        }



        #endregion
    }
}
