/*
 * Shows the stock extraction dialog. One tab has a start/stop button, a period link, a progress
 * label and bar, and a black result list. The other tab has the condition group and market
 * selection. The form holds little logic of its own: Init builds an ExtractedDataBuilderFormModel
 * bound to this form, and the public control properties let that model read and drive the
 * controls. Button clicks, the close request and the condition button are forwarded to the model.
 * The print checkbox is mirrored into the shared application config.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using jp.co.lordario;
using jp.co.lordario.Stock;

using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.Stock.Data.Xml;
using jp.co.lordario.Stock.UI;

namespace jp.co.lordario.Dratanor.App.Core.Forms
{
    /// <summary>
    /// 銘柄抽出ダイアログ
    /// </summary>
    public class ExtractedDataBuilderDialog : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button btnStartStop;
        private System.Windows.Forms.LinkLabel lnkSpan;
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem mItemFunction;
        private System.Windows.Forms.MenuItem mItemClose;
        private System.Windows.Forms.TabControl tabMain;
        private System.Windows.Forms.TabPage pageMain;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.ProgressBar proBar;
        private System.Windows.Forms.ListBox lbResult;
        private System.Windows.Forms.TabPage pageOption;
        private System.Windows.Forms.GroupBox gbConditon;
        private System.Windows.Forms.GroupBox gbMarket;
        private jp.co.lordario.Stock.UI.MultiMarketSelectControl mkPanel;
        private System.Windows.Forms.Button btnCondition;
        private System.Windows.Forms.CheckBox chkPrint;
        /// <summary>
        /// Created in Init with a reference to this form, so the model can reach the controls
        /// exposed by the properties below.
        /// </summary>
        private ExtractedDataBuilderFormModel _model;

        public ExtractedDataBuilderDialog()
        {
            InitializeComponent();

            // Init must run after InitializeComponent because it reads and hooks chkPrint, which
            // only exists once the designer code has run.
            Init();
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private void Init() {
            _model = new ExtractedDataBuilderFormModel(this);
            // The checkbox is set from config before the handler is attached, so this first
            // assignment does not write the same value back.
            chkPrint.Checked = FactoryUtil.AppConfigManager.AppConfig.ShowPrintViewAfterExtract;
            chkPrint.CheckedChanged += new EventHandler(chkPrint_CheckedChanged);
        }

        public ExtractedDataBuilderFormModel Model {
            get { return _model; }
        }

        /// <summary>
        /// Both factories go straight to the model; the dialog itself keeps no reference to them.
        /// </summary>
        public void SetFactories(IStockDataFactory stockFac, IDratanorDataFactory dratanorFac) {
            _model.SetFactories(stockFac, dratanorFac);
        }

        /// <summary>
        /// These accessors exist for the model, which drives the extraction through the designer
        /// controls.
        /// </summary>
        public LinkLabel LinkSpan {
            get { return lnkSpan; }
        }

        public CheckBox PrintCheckBox {
            get { return chkPrint; }
        }

        public ProgressBar ProBar {
            get { return proBar; }
        }

        public ListBox ResultListBox {
            get { return lbResult; }
        }

        public Label ProgressLabel {
            get { return lblProgress; }
        }

        public GroupBox ConditionGroupBox {
            get { return gbConditon; }
        }

        public MultiMarketSelectControl MarketPanel {
            get { return mkPanel; }
        }

        public Button StartStopButton {
            get { return btnStartStop; }
        }

        public Button ConditionEditButton {
            get { return btnCondition; }
        }

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ExtractedDataBuilderDialog));
            this.btnStartStop = new System.Windows.Forms.Button();
            this.lnkSpan = new System.Windows.Forms.LinkLabel();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.mItemFunction = new System.Windows.Forms.MenuItem();
            this.mItemClose = new System.Windows.Forms.MenuItem();
            this.tabMain = new System.Windows.Forms.TabControl();
            this.pageMain = new System.Windows.Forms.TabPage();
            this.chkPrint = new System.Windows.Forms.CheckBox();
            this.lblProgress = new System.Windows.Forms.Label();
            this.proBar = new System.Windows.Forms.ProgressBar();
            this.lbResult = new System.Windows.Forms.ListBox();
            this.pageOption = new System.Windows.Forms.TabPage();
            this.btnCondition = new System.Windows.Forms.Button();
            this.gbMarket = new System.Windows.Forms.GroupBox();
            this.mkPanel = new jp.co.lordario.Stock.UI.MultiMarketSelectControl();
            this.gbConditon = new System.Windows.Forms.GroupBox();
            this.tabMain.SuspendLayout();
            this.pageMain.SuspendLayout();
            this.pageOption.SuspendLayout();
            this.gbMarket.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnStartStop
            // 
            this.btnStartStop.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnStartStop.Location = new System.Drawing.Point(8, 17);
            this.btnStartStop.Name = "btnStartStop";
            this.btnStartStop.Size = new System.Drawing.Size(75, 24);
            this.btnStartStop.TabIndex = 3;
            this.btnStartStop.Text = "抽出実行";
            this.btnStartStop.Click += new System.EventHandler(this.btnStartStop_Click);
            // 
            // lnkSpan
            // 
            this.lnkSpan.AutoSize = true;
            this.lnkSpan.Location = new System.Drawing.Point(96, 22);
            this.lnkSpan.Name = "lnkSpan";
            this.lnkSpan.Size = new System.Drawing.Size(150, 15);
            this.lnkSpan.TabIndex = 4;
            this.lnkSpan.TabStop = true;
            this.lnkSpan.Text = "yyyy/MM/dd～yyyy/MM/dd";
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                        this.mItemFunction});
            // 
            // mItemFunction
            // 
            this.mItemFunction.Index = 0;
            this.mItemFunction.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                        this.mItemClose});
            this.mItemFunction.Text = "機能(&F)";
            // 
            // mItemClose
            // 
            this.mItemClose.Index = 0;
            this.mItemClose.Text = "終了(&X)";
            this.mItemClose.Click += new System.EventHandler(this.CloseMenu_Click);
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.pageMain);
            this.tabMain.Controls.Add(this.pageOption);
            this.tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabMain.Location = new System.Drawing.Point(0, 0);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.Size = new System.Drawing.Size(480, 303);
            this.tabMain.TabIndex = 10;
            // 
            // pageMain
            // 
            this.pageMain.Controls.Add(this.chkPrint);
            this.pageMain.Controls.Add(this.lblProgress);
            this.pageMain.Controls.Add(this.proBar);
            this.pageMain.Controls.Add(this.lbResult);
            this.pageMain.Controls.Add(this.lnkSpan);
            this.pageMain.Controls.Add(this.btnStartStop);
            this.pageMain.Location = new System.Drawing.Point(4, 21);
            this.pageMain.Name = "pageMain";
            this.pageMain.Size = new System.Drawing.Size(472, 278);
            this.pageMain.TabIndex = 0;
            this.pageMain.Text = "抽出";
            // 
            // chkPrint
            // 
            this.chkPrint.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkPrint.Location = new System.Drawing.Point(272, 17);
            this.chkPrint.Name = "chkPrint";
            this.chkPrint.Size = new System.Drawing.Size(184, 24);
            this.chkPrint.TabIndex = 13;
            this.chkPrint.Text = "完了後、印刷用画面を表示する";
            // 
            // lblProgress
            // 
            this.lblProgress.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblProgress.Location = new System.Drawing.Point(0, 50);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(472, 16);
            this.lblProgress.TabIndex = 12;
            // 
            // proBar
            // 
            this.proBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.proBar.Location = new System.Drawing.Point(0, 66);
            this.proBar.Name = "proBar";
            this.proBar.Size = new System.Drawing.Size(472, 16);
            this.proBar.TabIndex = 10;
            // 
            // lbResult
            // 
            this.lbResult.BackColor = System.Drawing.Color.Black;
            this.lbResult.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lbResult.ForeColor = System.Drawing.Color.Lime;
            this.lbResult.ItemHeight = 12;
            this.lbResult.Location = new System.Drawing.Point(0, 82);
            this.lbResult.Name = "lbResult";
            this.lbResult.Size = new System.Drawing.Size(472, 196);
            this.lbResult.TabIndex = 11;
            // 
            // pageOption
            // 
            this.pageOption.Controls.Add(this.btnCondition);
            this.pageOption.Controls.Add(this.gbMarket);
            this.pageOption.Controls.Add(this.gbConditon);
            this.pageOption.Location = new System.Drawing.Point(4, 21);
            this.pageOption.Name = "pageOption";
            this.pageOption.Size = new System.Drawing.Size(472, 278);
            this.pageOption.TabIndex = 1;
            this.pageOption.Text = "抽出条件オプション";
            // 
            // btnCondition
            // 
            this.btnCondition.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCondition.Location = new System.Drawing.Point(360, 16);
            this.btnCondition.Name = "btnCondition";
            this.btnCondition.Size = new System.Drawing.Size(88, 23);
            this.btnCondition.TabIndex = 11;
            this.btnCondition.Text = "分析条件設定";
            this.btnCondition.Click += new System.EventHandler(this.btnCondition_Click);
            // 
            // gbMarket
            // 
            this.gbMarket.Controls.Add(this.mkPanel);
            this.gbMarket.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbMarket.Location = new System.Drawing.Point(192, 8);
            this.gbMarket.Name = "gbMarket";
            this.gbMarket.Size = new System.Drawing.Size(152, 256);
            this.gbMarket.TabIndex = 10;
            this.gbMarket.TabStop = false;
            this.gbMarket.Text = "対象市場";
            // 
            // mkPanel
            // 
            this.mkPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mkPanel.Location = new System.Drawing.Point(3, 15);
            this.mkPanel.Name = "mkPanel";
            this.mkPanel.Size = new System.Drawing.Size(146, 238);
            this.mkPanel.TabIndex = 0;
            // 
            // gbConditon
            // 
            this.gbConditon.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbConditon.Location = new System.Drawing.Point(8, 8);
            this.gbConditon.Name = "gbConditon";
            this.gbConditon.Size = new System.Drawing.Size(168, 256);
            this.gbConditon.TabIndex = 9;
            this.gbConditon.TabStop = false;
            this.gbConditon.Text = "使用する分析条件";
            // 
            // ExtractedDataBuilderDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(480, 303);
            this.Controls.Add(this.tabMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "ExtractedDataBuilderDialog";
            this.Text = "銘柄抽出";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.ExtractedDataBuilderDialog_Closing);
            this.tabMain.ResumeLayout(false);
            this.pageMain.ResumeLayout(false);
            this.pageOption.ResumeLayout(false);
            this.gbMarket.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion

        private void CloseMenu_Click(object sender, EventArgs e)
        {
            this.Close(); 
        }

        /// <summary>
        /// A single button toggles the run. While the model reports a run in progress, a click
        /// stops it; otherwise a click starts a new extraction. An exception from either call is
        /// shown in an error box instead of leaving the handler.
        /// </summary>
        private void btnStartStop_Click(object sender, EventArgs e)
        {
            try {
                if (Model.IsRunning){
                    Model.Stop();
                    return;
                }
                Model.Execute();
            } catch (System.Exception exce) {
                MessageBoxService.ShowErrorMessage(this, exce);
            }
        }

        /// <summary>
        /// Confirmation is asked only while an extraction runs. No cancels the close, and Yes stops
        /// the model before the form closes.
        /// </summary>
        private void ExtractedDataBuilderDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (Model.IsRunning) {
                DialogResult res = MessageBox.Show(this,"抽出処理が実行中です。終了しますか？","確認",
                        MessageBoxButtons.YesNo,MessageBoxIcon.Question);
                if (res == DialogResult.No) {
                    e.Cancel = true; return;
                }
                Model.Stop();
            } 
        }

        private void btnCondition_Click(object sender, EventArgs e)
        {
            Model.ShowConditionDialog();
        }

        /// <summary>
        /// Each change is written to the shared config object, so a later dialog's Init reads the
        /// updated value.
        /// </summary>
        private void chkPrint_CheckedChanged(object sender, EventArgs e)
        {
            FactoryUtil.AppConfigManager.AppConfig.ShowPrintViewAfterExtract = chkPrint.Checked;
        }
    }
}
