/*
 * The stock board window. A top panel holds a refresh link, an edit link that starts hidden, and
 * an up-down control for the refresh interval with a label in minutes. Below it, a tab control
 * fills the rest of the window, and a menu holds an exit item. The form itself loads no data and
 * updates no quotes. It exposes the tab control, both links and the interval control through
 * properties so that StockBoardDialogControler can attach its handlers and fill the tab pages.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace jp.co.lordario.Stock.UI.FavoriteBrandControls
{
	/// <summary>
	/// StockBoardDialog の概要の説明です。
	/// </summary>
	public class StockBoardDialog : System.Windows.Forms.Form
	{
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.Container components = null;
        private Panel panel1;
		private TabControl tabMain;
        private jp.co.lordario.UI.IntegerUpDown integerUpDown1;
        private Label label1;
        /// <summary>
        /// Hidden by default; a caller that wants the edit link must set Visible on EditLabel
        /// itself.
        /// </summary>
        private LinkLabel linkEdit;
		private LinkLabel linkLabel1;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem miExit;

		public StockBoardDialog()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		/// <summary>
		/// StockBoardDialogControler adds one page per list name here and fills each page with a
		/// board control.
		/// </summary>
		public TabControl MainTab
		{
			get
			{
				return tabMain;
			}
		}

        public LinkLabel EditLabel
        {
            get
            {
                return linkEdit;
            }
        }

		/// <summary>
		/// Clicking it refreshes the quotes on the selected tab only; the controller's timer runs
		/// the same handler.
		/// </summary>
		public LinkLabel UpdateLabel
		{
			get
			{
				return linkLabel1;
			}
        }
        
        /// <summary>
        /// The value is in minutes and limited to 1 through 60; the controller converts it to timer
        /// milliseconds by multiplying by 1000 * 60.
        /// </summary>
        public jp.co.lordario.UI.IntegerUpDown UpdateIntervalControl
        {
            get
            {
                return integerUpDown1;
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
			this.panel1 = new Panel();
			this.label1 = new Label();
			this.integerUpDown1 = new jp.co.lordario.UI.IntegerUpDown();
			this.linkLabel1 = new LinkLabel();
			this.linkEdit = new LinkLabel();
			this.tabMain = new TabControl();
			this.mainMenu1 = new MainMenu();
			this.menuItem1 = new MenuItem();
			this.miExit = new MenuItem();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.integerUpDown1)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.integerUpDown1);
			this.panel1.Controls.Add(this.linkLabel1);
			this.panel1.Controls.Add(this.linkEdit);
			this.panel1.Dock = DockStyle.Top;
			this.panel1.Location = new Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(688, 32);
			this.panel1.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(260, 10);
			this.label1.Name = "label1";
			this.label1.Size = new Size(64, 15);
			this.label1.TabIndex = 3;
			this.label1.Text = "分毎に更新";
			// 
			// integerUpDown1
			// 
			this.integerUpDown1.Location = new Point(208, 6);
			this.integerUpDown1.Maximum = new decimal(new int[] {
																	60,
																	0,
																	0,
																	0});
			this.integerUpDown1.Minimum = new decimal(new int[] {
																	1,
																	0,
																	0,
																	0});
			this.integerUpDown1.Name = "integerUpDown1";
			this.integerUpDown1.Size = new Size(50, 19);
			this.integerUpDown1.TabIndex = 2;
			this.integerUpDown1.TextAlign = HorizontalAlignment.Right;
			this.integerUpDown1.Value = 1;
			// 
			// linkLabel1
			// 
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Location = new Point(8, 8);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new Size(29, 15);
			this.linkLabel1.TabIndex = 1;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "更新";
			this.linkLabel1.TextAlign = ContentAlignment.MiddleCenter;
			
			// 
			// linkEdit
			// 
			this.linkEdit.AutoSize = true;
			this.linkEdit.Location = new Point(48, 8);
			this.linkEdit.Name = "linkEdit";
			this.linkEdit.Size = new Size(116, 15);
			this.linkEdit.TabIndex = 0;
			this.linkEdit.TabStop = true;
			this.linkEdit.Text = "お気に入り銘柄の編集";
			this.linkEdit.TextAlign = ContentAlignment.MiddleCenter;
			this.linkEdit.Visible = false;
			// 
			// tabMain
			// 
			this.tabMain.Dock = DockStyle.Fill;
			this.tabMain.Location = new Point(0, 32);
			this.tabMain.Name = "tabMain";
			this.tabMain.SelectedIndex = 0;
			this.tabMain.Size = new Size(688, 233);
			this.tabMain.TabIndex = 1;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new MenuItem[] {
																 this.menuItem1});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new MenuItem[] {
																 this.miExit});
			this.menuItem1.Text = "機能(&F)";
			// 
			// miExit
			// 
			this.miExit.Index = 0;
			this.miExit.Text = "終了(&X)";
			this.miExit.Click += new EventHandler(this.miExit_Click);
			// 
			// StockBoardDialog
			// 
			this.AutoScaleBaseSize = new Size(5, 12);
			this.ClientSize = new Size(688, 265);
			this.Controls.Add(this.tabMain);
			this.Controls.Add(this.panel1);
			this.Menu = this.mainMenu1;
			this.Name = "StockBoardDialog";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "株価ボード";
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.integerUpDown1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Closing the form raises FormClosed, which the controller uses to stop and dispose its
		/// refresh timer.
		/// </summary>
		private void miExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
