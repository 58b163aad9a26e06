/*
 * Hosts the system settings dialog: a tab control with eight settings pages and OK, Cancel and
 * Apply buttons. A SystemSettingModel built from the app config manager does the page work. The
 * two-argument constructor creates that model and shows the requested page. Tab changes, the
 * SelectedSettingType setter and applying all go through the model. Apply and OK both call
 * ApplyCurrentSetting and then raise SettingValueApplied; OK also closes with DialogResult.OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Analysis;
using jp.co.lordario.Stock.Chart;
using jp.co.lordario.Stock.Data.Xml;
using jp.co.lordario.Dratanor;
using jp.co.lordario.Dratanor.App.Core.Config;
using jp.co.lordario.Dratanor.Chart;
using jp.co.lordario.Dratanor.Data;

namespace jp.co.lordario.Dratanor.App.Core.Forms
{
	/// <summary>
	/// システム設定ダイアログを提供します。
	/// 設定の種類ごとに並んでいるタブページに対する処理を担当します。
	/// </summary>
	public class SystemSettingDialog : System.Windows.Forms.Form
	{
		#region フィールド定義
		/// <summary>
		/// Exposed through the ColorDialog property for color editing on the pages.
		/// </summary>
		private System.Windows.Forms.ColorDialog colorDialog1;
		/// <summary>
		/// OK is the AcceptButton, so Enter also runs btnOK_Click.
		/// </summary>
		private System.Windows.Forms.Button btnOK;
		/// <summary>
		/// Cancel is the CancelButton with DialogResult.Cancel, so Esc or a click closes without
		/// applying; settings already applied with Apply are not undone.
		/// </summary>
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnApply;
		private System.Windows.Forms.TabControl tabCon;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TabPage tabAveDay;
		private System.Windows.Forms.TabPage tabAveWeek;
		private System.Windows.Forms.TabPage tabAveMonth;
		private System.Windows.Forms.TabPage tabMLine;
		private System.Windows.Forms.TabPage tabBaseChart;
		private System.Windows.Forms.TabPage tabRiverLine;
		private System.Windows.Forms.TabPage tabActiveBuyAndBalanceBuy;
		private System.Windows.Forms.TabPage tabStepLine;
		/// <summary>
		/// Created only by the two-argument constructor; the parameterless one leaves it null, and
		/// every member that delegates to it needs it set.
		/// </summary>
		private SystemSettingModel _model;
		private SystemSettingType _selectedType;
		#endregion

		/// <summary>
		/// 設定の値が適用される際に発生します
		/// </summary>
		public event EventHandler SettingValueApplied;

		/// <summary>
		/// SystemSettingDialog クラスの新しいインスタンスを初期化します。
		/// </summary>
		public SystemSettingDialog()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			this.Load += new EventHandler(SystemSettingDialog_Load);
		}

		/// <summary>
		/// Chains to the parameterless constructor so the tab pages exist before the model, which
		/// receives this dialog, is created and asked to show defaultType.
		/// </summary>
		public SystemSettingDialog(DratanorAppConfigManagerBase appConfigMng, SystemSettingType defaultType)
			: this()
		{
			this._model = new SystemSettingModel(this,appConfigMng);
			this._selectedType = defaultType;
			// Runs before the dialog is shown; if it changes the selected tab,
			// tabControl1_SelectedIndexChanged fires and uses _model, which is why the model is
			// assigned first.
			this._model.ShowTabPage(defaultType);
		}

		/// <summary>
		/// 使用されているリソースに後始末を実行します。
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
			// Disposes the tab control and buttons as child controls.
			base.Dispose( disposing );
		}

		#region プロパティ

		/// <summary>
		/// このフォームを構成する全てのタブページを内包するタブコンテナを取得します。
		/// </summary>
		public TabControl TabControl
		{
			// Tabs appear in the order added to tabCon, not by TabIndex: 基本設定 first, then the
			// signal page, the three moving averages, Mライン, リバーライン and ステップ･トレード･ライン; index 0
			// starts selected.
			get { return this.tabCon; }
		}

		/// <summary>
		/// 株価移動平均(日足) タブページを取得します。
		/// </summary>
		public TabPage AveDayTab
		{
			get { return this.tabAveDay; }
		}

		/// <summary>
		/// 移動平均(週) タブページを取得します。
		/// </summary>
		public TabPage AveWeekTab
		{
			get { return this.tabAveWeek; }
		}

		/// <summary>
		/// 移動平均(月) タブページを取得します。
		/// </summary>
		public TabPage AveMonthTab
		{
			get { return this.tabAveMonth; }
		}

		/// <summary>
		/// 基本設定 タブページを取得します。
		/// </summary>
		public TabPage BasicSettingTab
		{
			get { return this.tabBaseChart; }
		}

		/// <summary>
		/// リバーライン タブページを取得します。
		/// </summary>
		public TabPage RiverLineTab
		{
			get { return this.tabRiverLine; }
		}

		/// <summary>
		/// 逆張り買い / 急騰直前買い / 離脱買い シグナル タブページを取得します。
		/// </summary>
		public TabPage ActiveBuyTab
		{
			get { return this.tabActiveBuyAndBalanceBuy; }
		}

		/// <summary>
		/// ステップ・トレード・ライン タブページを取得します。
		/// </summary>
		public TabPage StepLineTab
		{
			get { return this.tabStepLine; }
		}

		/// <summary>
		/// Mライン タブページを取得します。
		/// </summary>
		public TabPage MLineTab
		{
			get { return this.tabMLine; }
		}

		/// <summary>
		/// 色の編集で利用する ColorDialog を取得します。
		/// </summary>
		public ColorDialog ColorDialog
		{
			get { return this.colorDialog1; }
		}

		/// <summary>
		/// 表示するタブページの ページタイプを設定します。
		/// </summary>
		public SystemSettingType SelectedSettingType
		{
			// Write-only and forwarded straight to the model.
			set { this._model.SelectedSettingType = value; }
		}
		#endregion

		#region デザイナ生成コード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnApply = new System.Windows.Forms.Button();
			this.tabCon = new System.Windows.Forms.TabControl();
			this.tabBaseChart = new System.Windows.Forms.TabPage();
			this.tabAveDay = new System.Windows.Forms.TabPage();
			this.tabAveWeek = new System.Windows.Forms.TabPage();
			this.tabAveMonth = new System.Windows.Forms.TabPage();
			this.tabMLine = new System.Windows.Forms.TabPage();
			this.tabRiverLine = new System.Windows.Forms.TabPage();
			this.tabActiveBuyAndBalanceBuy = new System.Windows.Forms.TabPage();
			this.tabStepLine = new System.Windows.Forms.TabPage();
			this.tabCon.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(288, 392);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK(&O)";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(369, 392);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "キャンセル(&C)";
			// 
			// btnApply
			// 
			this.btnApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnApply.Location = new System.Drawing.Point(455, 392);
			this.btnApply.Name = "btnApply";
			this.btnApply.TabIndex = 3;
			this.btnApply.Text = "適用(&A)";
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// tabCon
			// 
			this.tabCon.Controls.Add(this.tabBaseChart);
			this.tabCon.Controls.Add(this.tabActiveBuyAndBalanceBuy);
			this.tabCon.Controls.Add(this.tabAveDay);
			this.tabCon.Controls.Add(this.tabAveWeek);
			this.tabCon.Controls.Add(this.tabAveMonth);
			this.tabCon.Controls.Add(this.tabMLine);
			this.tabCon.Controls.Add(this.tabRiverLine );
			this.tabCon.Controls.Add(this.tabStepLine);
			this.tabCon.Location = new System.Drawing.Point(8, 8);
			this.tabCon.Multiline = true;
			this.tabCon.Name = "tabCon";
			this.tabCon.SelectedIndex = 0;
			this.tabCon.Size = new System.Drawing.Size(528, 376);
			this.tabCon.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
			this.tabCon.TabIndex = 4;
			this.tabCon.SelectedIndexChanged +=new EventHandler(tabControl1_SelectedIndexChanged);
			// 
			// tabBaseChart
			// 
			this.tabBaseChart.Location = new System.Drawing.Point(4, 38);
			this.tabBaseChart.Name = "tabBaseChart";
			this.tabBaseChart.Size = new System.Drawing.Size(520, 334);
			this.tabBaseChart.TabIndex = 5;
			this.tabBaseChart.Text = "基本設定";
			// 
			// tabAveDay
			// 
			this.tabAveDay.Location = new System.Drawing.Point(4, 38);
			this.tabAveDay.Name = "tabAveDay";
			this.tabAveDay.Size = new System.Drawing.Size(520, 334);
			this.tabAveDay.TabIndex = 0;
			this.tabAveDay.Text = "株価移動平均(日足)";
			// 
			// tabAveWeek
			// 
			this.tabAveWeek.Location = new System.Drawing.Point(4, 38);
			this.tabAveWeek.Name = "tabAveWeek";
			this.tabAveWeek.Size = new System.Drawing.Size(520, 334);
			this.tabAveWeek.TabIndex = 1;
			this.tabAveWeek.Text = "株価移動平均(週足)";
			// 
			// tabAveMonth
			// 
			this.tabAveMonth.Location = new System.Drawing.Point(4, 38);
			this.tabAveMonth.Name = "tabAveMonth";
			this.tabAveMonth.Size = new System.Drawing.Size(520, 334);
			this.tabAveMonth.TabIndex = 2;
			this.tabAveMonth.Text = "株価移動平均(月足)";
			// 
			// tabMLine
			// 
			this.tabMLine.Location = new System.Drawing.Point(4, 38);
			this.tabMLine.Name = "tabMLine";
			this.tabMLine.Size = new System.Drawing.Size(520, 334);
			this.tabMLine.TabIndex = 3;
			this.tabMLine.Text = "Mライン";
			// 
			// tabRiverLine
			// 
			this.tabRiverLine.Location = new System.Drawing.Point(4, 38);
			this.tabRiverLine.Name = "tabRiverLine";
			this.tabRiverLine.Size = new System.Drawing.Size(520, 334);
			this.tabRiverLine.TabIndex = 6;
			this.tabRiverLine.Text = "リバーライン";
			// 
			// tabActiveBuyAndBalanceBuy
			// 
			this.tabActiveBuyAndBalanceBuy.Location = new System.Drawing.Point(4, 38);
			this.tabActiveBuyAndBalanceBuy.Name = "tabActiveBuyAndBalanceBuy";
			this.tabActiveBuyAndBalanceBuy.Size = new System.Drawing.Size(520, 334);
			this.tabActiveBuyAndBalanceBuy.TabIndex = 7;
			this.tabActiveBuyAndBalanceBuy.Text = "逆張り買い / 急騰直前買い / 離脱買い シグナル";
			// 
			// tabStepLine
			// 
			this.tabStepLine.Location = new System.Drawing.Point(4, 38);
			this.tabStepLine.Name = "tabStepLine";
			this.tabStepLine.Size = new System.Drawing.Size(520, 334);
			this.tabStepLine.TabIndex = 8;
			this.tabStepLine.Text = "ステップ･トレード･ライン";
			// 
			// SystemSettingDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(544, 425);
			this.Controls.Add(this.tabCon);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnApply);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SystemSettingDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "システム設定";
			this.tabCon.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region イベントハンドラー
		/// <summary>
		/// 「適用(Ａ)」ボタンが押されたときに呼ばれます。現在の設定を適用し、設定の適用を通知します。
		/// </summary>
		private void btnApply_Click(object sender, EventArgs e)
		{
			try
			{
				// If this throws, MessageBoxService shows the error and SettingValueApplied is not
				// raised.
				this._model.ApplyCurrentSetting();
				
				// The event field is null when nothing has subscribed.
				if (SettingValueApplied != null)
					SettingValueApplied(this, EventArgs.Empty );
			}
			catch (Exception ex)
			{
				MessageBoxService.ShowErrorMessage(this, ex);
			}
		}

		/// <summary>
		/// ダイアログを閉じます。
		/// </summary>
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// 「OK(Ｏ)」ボタンが押されたときに呼ばれます。現在の設定を適用してダイアログを閉じます。
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Errors are caught and shown inside btnApply_Click, so the dialog still closes with
			// OK when ApplyCurrentSetting throws.
			btnApply_Click(sender, e);
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// ユーザーが選択タブページを変更したときに発生します。
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Fires on any selection change, by the user or by code; the handler is attached only
			// after InitializeComponent sets the initial SelectedIndex.
			_model.ShowSelectedPage();
		}

		private void SystemSettingDialog_Load(object sender, EventArgs e)
		{
		}
		#endregion

	}

}
