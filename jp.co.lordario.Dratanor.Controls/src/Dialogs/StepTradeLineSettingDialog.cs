/*
 * Dialog that edits the buy-side and sell-side step trade line settings of one stock on two
 * StepLineSettingTabPage tabs. SetViewData must be called before use: it binds both tabs to the
 * config and the stock data, and it enables OK and Apply, which start disabled. Apply and OK both
 * validate and commit both tabs and then raise SettingChanged. OK also asks whether to delete the
 * setting when neither side is in use, and the answer is exposed through Deleted.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using jp.co.lordario.Stock;
using jp.co.lordario.Stock.UI;
using jp.co.lordario.Stock.Chart;
using jp.co.lordario.Dratanor.Controls;

namespace jp.co.lordario.Dratanor.Controls.Dialogs
{
	/// <summary>
	/// StepTradeLineSettingDialog の概要の説明です。
	/// </summary>
	public class StepTradeLineSettingDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabControl tabMain;
		private jp.co.lordario.Stock.UI.StepLineSettingTabPage tabBuy;
		private jp.co.lordario.Stock.UI.StepLineSettingTabPage tabSel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnApply;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Holds the result of the delete prompt shown on OK; each SetViewData resets it to false.
		/// </summary>
		private bool _delete;
		public event EventHandler SettingChanged;

		#region  コンストラクタ

		public StepTradeLineSettingDialog()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// The tabs are built here rather than in InitializeComponent, and they are added with
			// buy first and sell second.
			this.tabBuy = new StepLineSettingTabPage();
			this.tabSel = new StepLineSettingTabPage();
			this.tabMain.TabPages.AddRange(new TabPage[]{this.tabBuy,this.tabSel});
			this.btnOK.Enabled = this.btnApply.Enabled = false;

			this.btnApply.Click += new EventHandler(btnApply_Click);
			this.btnOK.Click += new EventHandler(btnOK_Click);
		}

		#endregion  コンストラクタ

		#region  クリーンアップ

		/// <summary>
		/// 使用されているすべてのリソースをクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion  クリーンアップ

		#region  「設定更新系」のメソッド

		// 各タブの設定を更新
		private void UpdateConfig()
		{
			// Both tabs are verified before either is updated, so if a verify call throws, neither
			// tab's config has been changed.
			this.tabBuy.VerifyControlValues();
			this.tabSel.VerifyControlValues();

			this.tabBuy.UpdateConfig();
			this.tabSel.UpdateConfig();
		}

		// ユーザに削除するかどうか聞く
		private bool ConfirmDelete()
		{
			// The && short-circuits, so the prompt appears only when both tabs have Use turned
			// off, and the result is true only on Yes.
			return
				!this.tabBuy.Config.Use && !this.tabSel.Config.Use
				&&	MessageBox.Show(
						this,
						"買い出動および売り出動ともステップ・トレード・ラインを使用しない設定になっています。\r\nこの銘柄のステップ・トレード・ライン設定を削除しますか？",
						"確認",
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question)
						== DialogResult.Yes;
		}

		#endregion  「設定更新系」のメソッド

		/// <summary>
		/// セットする銘柄履歴データを指定し、そのデータに対するステップ・トレード・ラインの設定を
		/// 表示する状態にセットアップする。
		/// </summary>
		/// <param name="stockData">設定を表示する銘柄履歴データ</param>
		public void SetViewData(BrandStepLineConfig stepLineConfig, StockData stockData)
		{
			SetViewData(stepLineConfig, stockData, StepTradeLinePolicy.Buy);
		}

		/// <summary>
		/// セットする銘柄履歴データおよび最初に表示する設定の方法を指定し、そのデータに対する
		/// ステップ・トレード・ラインの設定を表示する状態にセットアップする。
		/// </summary>
		/// <param name="stockData">設定を表示する銘柄履歴データ</param>
		/// <param name="policy">ステップ・トレード・ラインの設定の方法</param>
		public void SetViewData(BrandStepLineConfig stepLineConfig, StockData stockData, StepTradeLinePolicy policy)
		{
			if (stepLineConfig == null)
			{
				throw new ArgumentNullException("stepLineConfig");
			}
			if (stockData == null)
			{
				throw new ArgumentNullException("stockData");
			}

			// Both tabs share the same stockData but get separate buy and sell configs.
			this.tabBuy.Config = stepLineConfig.BuyConfig;
			this.tabBuy.StockData = stockData;
			this.tabSel.Config = stepLineConfig.SelConfig;
			this.tabSel.StockData = stockData;

			// Any policy other than Buy opens the sell tab.
			if (policy == StepTradeLinePolicy.Buy)
			{
				this.tabMain.SelectedTab = this.tabBuy;
			}
			else
			{
				this.tabMain.SelectedTab = this.tabSel;
			}

			this.btnOK.Enabled = this.btnApply.Enabled = true;
			this.Text = string.Format("{0} ステップ・トレード・ライン設定",stockData.Brand);

			this._delete = false;
		}

		/// <summary>
		/// ダイアログの結果、設定が削除されたかどうかを取得する。
		/// </summary>
		public bool Deleted
		{
			get{return this._delete;}
		}

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.tabMain = new System.Windows.Forms.TabControl();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnApply = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// tabMain
			// 
			this.tabMain.Dock = System.Windows.Forms.DockStyle.Top;
			this.tabMain.Location = new System.Drawing.Point(0, 0);
			this.tabMain.Name = "tabMain";
			this.tabMain.SelectedIndex = 0;
			this.tabMain.Size = new System.Drawing.Size(386, 216);
			this.tabMain.TabIndex = 0;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(144, 224);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			// 
			// btnApply
			// 
			this.btnApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnApply.Location = new System.Drawing.Point(224, 224);
			this.btnApply.Name = "btnApply";
			this.btnApply.TabIndex = 1;
			this.btnApply.Text = "適用(&A)";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(304, 224);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "キャンセル";
			// 
			// StepTradeLineSettingDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(386, 256);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.tabMain);
			this.Controls.Add(this.btnApply);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "StepTradeLineSettingDialog";
			this.ShowInTaskbar = false;
			this.Text = "ステップ・トレード・ライン設定";
			this.ResumeLayout(false);

		}
		#region  イベントハンドラ

		private void btnApply_Click(object sender,EventArgs e)
		{
			try
			{
				this.UpdateConfig();
				if (this.SettingChanged != null)
				{
					this.SettingChanged(this,new EventArgs());
				}
			}
			catch(Exception ex)
			{
				// Apply leaves the dialog open in every case; errors from verify or update are
				// only shown to the user.
				MessageBox.Show(
					this,
					ex.Message,
					"エラー",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
		}

		private void btnOK_Click(object sender,EventArgs e)
		{
			try
			{
				this.UpdateConfig();
				// Runs after UpdateConfig, so it sees the Use flags that were just committed.
				this._delete = this.ConfirmDelete();
				if (this.SettingChanged != null)
				{
					this.SettingChanged(this,new EventArgs());
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(
					this,
					ex.Message,
					"エラー",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				// btnOK carries DialogResult.OK, which would close the form; setting None keeps it
				// open so the user can correct the input.
				this.DialogResult = DialogResult.None;
			}
		}

		#endregion  イベントハンドラ
	}
}
