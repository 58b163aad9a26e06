/*
 * Edits a BrandStepLineConfig in two StepLineSettingTabPage tabs, one for the buy config and one
 * for the sell config. SetViewData must be called before use, because it binds both tabs and
 * enables OK and Apply. Both buttons verify both tabs, then write them back and raise
 * SettingChanged. OK can also ask to delete the brand's settings when neither side is in use, and
 * it reports that choice through Deleted.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using jp.co.lordario.Stock.Chart;

namespace jp.co.lordario.Stock.UI
{
    public class StepTradeLineSettingDialog : Form
    {
        private System.Windows.Forms.TabControl tabMain;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnCancel;
        private System.ComponentModel.Container components;
        private StepLineSettingTabPage tabBuy;
        private StepLineSettingTabPage tabSel;
        /// <summary>
        /// Set by OK to the answer from ConfirmDelete, and cleared by SetViewData.
        /// </summary>
        private bool _delete;

        /// <summary>
        /// Raised after Apply or OK has written the tab values into the configs.
        /// </summary>
        public event EventHandler SettingChanged;

        public StepTradeLineSettingDialog()
        {
            InitializeComponent();

            this.tabBuy = new StepLineSettingTabPage();
            this.tabSel = new StepLineSettingTabPage();

            this.tabMain.TabPages.AddRange(new TabPage[] {this.tabBuy, this.tabSel });
            // Stays disabled until SetViewData binds both tabs to configs.
            this.btnOK.Enabled = this.btnApply.Enabled = false;

            this.btnApply.Click += new EventHandler(this.btnApply_Click);
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
        }

        #region プロテクトメソッド

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null) 
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region プライベートメソッド

        /// <summary>
        /// Verifies both tabs before writing either, so if a check throws, this call changes
        /// neither config.
        /// </summary>
        private void UpdateConfig()
        {
            this.tabBuy.VerifyControlValues();
            this.tabSel.VerifyControlValues();

            this.tabBuy.UpdateConfig();
            this.tabSel.UpdateConfig();
        }

        /// <summary>
        /// Asks only when both configs have Use off; in every other case the answer is false
        /// without a prompt.
        /// </summary>
        private bool ConfirmDelete()
        {
            if (!this.tabBuy.Config.Use && !this.tabSel.Config.Use)
            {
                // Yes means delete; No keeps the settings as they were saved.
                return MessageBox.Show(this, "買い出動および売り出動ともステップ・トレード・ラインを使用しない設定になっています。\r\nこの銘柄のステップ・トレード・ライン設定を削除しますか？", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
            }

            return false;
        }

        #endregion

        #region パブリックメソッド

        /// <summary>
        /// Opens on the buy tab.
        /// </summary>
        public void SetViewData(jp.co.lordario.Stock.Chart.BrandStepLineConfig stepLineConfig, StockData stockData)
        {
            this.SetViewData(stepLineConfig, stockData, StepTradeLinePolicy.Buy);
        }

        public void SetViewData(jp.co.lordario.Stock.Chart.BrandStepLineConfig stepLineConfig, StockData stockData, StepTradeLinePolicy policy)
        {
            if (stepLineConfig == null)
            {
                throw new ArgumentNullException("stepLineConfig");
            }

            if (stockData == null)
            {
                throw new ArgumentNullException("stockData");
            }

            this.tabBuy.Config = stepLineConfig.BuyConfig;
            this.tabBuy.StockData = stockData;
            this.tabSel.Config = stepLineConfig.SelConfig;
            this.tabSel.StockData = stockData;

            if (policy == StepTradeLinePolicy.Buy)
            {
                this.tabMain.SelectedTab = this.tabBuy;
            }
            else
            {
                this.tabMain.SelectedTab = this.tabSel;
            }

            this.btnOK.Enabled = this.btnApply.Enabled = true;
            // The title starts with the stock data's brand.
            this.Text = string.Format("{0} ステップ・トレード・ライン設定", stockData.Brand);
            // Clears an earlier deletion answer when the dialog is reused.
            this._delete = false;
        }

        public bool Deleted
        {
            get { return this._delete; }
        }
        #endregion

        #region Windows フォーム デザイナで生成されたコード 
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
            this.AutoScaleDimensions = new System.Drawing.SizeF(5F, 12F);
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
		#endregion

        #region イベント ハンドラ

        /// <summary>
        /// Keeps the dialog open and shows any exception as an error message.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            try
            {
                this.UpdateConfig();

                if (this.SettingChanged != null)
                {
                    this.SettingChanged(this, new EventArgs());
                }
            }
            catch (Exception x)
            {
                MessageBox.Show(this, x.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                this.UpdateConfig();
                // Set before SettingChanged, so its handlers can already read Deleted.
                this._delete = this.ConfirmDelete();

                if (this.SettingChanged != null)
                {
                    this.SettingChanged(this, new EventArgs());
                }
            }
            catch (Exception x)
            {
                MessageBox.Show(this, x.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The button's DialogResult is OK, so setting None here keeps the dialog open
                // after an error.
                this.DialogResult = DialogResult.None;
            }
        }
        #endregion
    }
}
