/*
 * A settings panel for a pair of step-line chart configurations, one for buying and one for
 * selling. SetConfig stores both configs and copies their colours, line lengths and visibility
 * into the controls. Clicking a colour label opens the inherited ColorDialog to change that
 * label's background. UpdateConfigValue writes the control values back into both configs. One
 * check box drives the visibility of both configs.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using jp.co.lordario.Stock.Chart;
using jp.co.lordario.UI;

namespace jp.co.lordario.Stock.UI
{
	public class StepLineSettingControl : ChartLineSettingControlBase
	{
		private System.Windows.Forms.GroupBox gbBuy;
		private jp.co.lordario.UI.IntegerUpDown iudBuyDays;
		private System.Windows.Forms.Label lblBuyGo;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label lblBuyWithdraw;
		private System.Windows.Forms.Label lblBuyStep;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label lblSelGo;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label lblSelWithdraw;
		private System.Windows.Forms.Label lblSelStep;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		private StepLineChartConfig _buyConfig;
		private StepLineChartConfig _selConfig;
		private System.Windows.Forms.GroupBox gbSel;
		private System.Windows.Forms.CheckBox chkUse;
		private jp.co.lordario.UI.IntegerUpDown iudSelDays;

		public StepLineSettingControl()
		{
			InitializeComponent();
			// FlatStyle.System is set after InitializeComponent so the check box and both group
			// boxes draw with the system style.
			this.chkUse.FlatStyle = FlatStyle.System;
			this.gbSel.FlatStyle = this.gbBuy.FlatStyle = FlatStyle.System;
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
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

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.gbBuy = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.iudBuyDays = new jp.co.lordario.UI.IntegerUpDown();
			this.lblBuyGo = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.lblBuyWithdraw = new System.Windows.Forms.Label();
			this.lblBuyStep = new System.Windows.Forms.Label();
			this.gbSel = new System.Windows.Forms.GroupBox();
			this.label9 = new System.Windows.Forms.Label();
			this.iudSelDays = new jp.co.lordario.UI.IntegerUpDown();
			this.lblSelGo = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.lblSelWithdraw = new System.Windows.Forms.Label();
			this.lblSelStep = new System.Windows.Forms.Label();
			this.chkUse = new System.Windows.Forms.CheckBox();
			this.gbBuy.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.iudBuyDays)).BeginInit();
			this.gbSel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.iudSelDays)).BeginInit();
			this.SuspendLayout();
			// 
			// gbBuy
			// 
			this.gbBuy.Controls.Add(this.label1);
			this.gbBuy.Controls.Add(this.iudBuyDays);
			this.gbBuy.Controls.Add(this.lblBuyGo);
			this.gbBuy.Controls.Add(this.label2);
			this.gbBuy.Controls.Add(this.label3);
			this.gbBuy.Controls.Add(this.label4);
			this.gbBuy.Controls.Add(this.label5);
			this.gbBuy.Controls.Add(this.lblBuyWithdraw);
			this.gbBuy.Controls.Add(this.lblBuyStep);
			this.gbBuy.Location = new System.Drawing.Point(16, 56);
			this.gbBuy.Name = "gbBuy";
			this.gbBuy.Size = new System.Drawing.Size(184, 152);
			this.gbBuy.TabIndex = 12;
			this.gbBuy.TabStop = false;
			this.gbBuy.Text = "買い出動";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(141, 120);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(15, 12);
			this.label1.TabIndex = 12;
			this.label1.Text = "日";
			// 
			// iudBuyDays
			// 
			this.iudBuyDays.Location = new System.Drawing.Point(88, 118);
			this.iudBuyDays.Maximum = new System.Decimal(new int[] {
																	   1000,
																	   0,
																	   0,
																	   0});
			this.iudBuyDays.Minimum = new System.Decimal(new int[] {
																	   1,
																	   0,
																	   0,
																	   0});
			this.iudBuyDays.Name = "iudBuyDays";
			this.iudBuyDays.Size = new System.Drawing.Size(50, 19);
			this.iudBuyDays.TabIndex = 11;
			this.iudBuyDays.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.iudBuyDays.Value = 1;
			// 
			// lblBuyGo
			// 
			this.lblBuyGo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblBuyGo.Location = new System.Drawing.Point(88, 19);
			this.lblBuyGo.Name = "lblBuyGo";
			this.lblBuyGo.Size = new System.Drawing.Size(48, 23);
			this.lblBuyGo.TabIndex = 10;
			this.lblBuyGo.Click += new System.EventHandler(this.ColorLabel_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(16, 23);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(63, 12);
			this.label2.TabIndex = 6;
			this.label2.Text = "出動ポイント";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(16, 56);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(63, 12);
			this.label3.TabIndex = 3;
			this.label3.Text = "撤退ポイント";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(10, 88);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(68, 12);
			this.label4.TabIndex = 4;
			this.label4.Text = "ステップ･ライン";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(20, 120);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(59, 12);
			this.label5.TabIndex = 5;
			this.label5.Text = "ラインの長さ";
			// 
			// lblBuyWithdraw
			// 
			this.lblBuyWithdraw.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblBuyWithdraw.Location = new System.Drawing.Point(88, 52);
			this.lblBuyWithdraw.Name = "lblBuyWithdraw";
			this.lblBuyWithdraw.Size = new System.Drawing.Size(48, 23);
			this.lblBuyWithdraw.TabIndex = 8;
			this.lblBuyWithdraw.Click += new System.EventHandler(this.ColorLabel_Click);
			// 
			// lblBuyStep
			// 
			this.lblBuyStep.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblBuyStep.Location = new System.Drawing.Point(88, 85);
			this.lblBuyStep.Name = "lblBuyStep";
			this.lblBuyStep.Size = new System.Drawing.Size(48, 23);
			this.lblBuyStep.TabIndex = 9;
			this.lblBuyStep.Click += new System.EventHandler(this.ColorLabel_Click);
			// 
			// gbSel
			// 
			this.gbSel.Controls.Add(this.label9);
			this.gbSel.Controls.Add(this.iudSelDays);
			this.gbSel.Controls.Add(this.lblSelGo);
			this.gbSel.Controls.Add(this.label11);
			this.gbSel.Controls.Add(this.label12);
			this.gbSel.Controls.Add(this.label13);
			this.gbSel.Controls.Add(this.label14);
			this.gbSel.Controls.Add(this.lblSelWithdraw);
			this.gbSel.Controls.Add(this.lblSelStep);
			this.gbSel.Location = new System.Drawing.Point(216, 56);
			this.gbSel.Name = "gbSel";
			this.gbSel.Size = new System.Drawing.Size(184, 152);
			this.gbSel.TabIndex = 13;
			this.gbSel.TabStop = false;
			this.gbSel.Text = "売り出動";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(141, 120);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(15, 12);
			this.label9.TabIndex = 12;
			this.label9.Text = "日";
			// 
			// iudSelDays
			// 
			this.iudSelDays.Location = new System.Drawing.Point(88, 118);
			this.iudSelDays.Maximum = new System.Decimal(new int[] {
																	   1000,
																	   0,
																	   0,
																	   0});
			this.iudSelDays.Minimum = new System.Decimal(new int[] {
																	   1,
																	   0,
																	   0,
																	   0});
			this.iudSelDays.Name = "iudSelDays";
			this.iudSelDays.Size = new System.Drawing.Size(50, 19);
			this.iudSelDays.TabIndex = 11;
			this.iudSelDays.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.iudSelDays.Value = 1;
			// 
			// lblSelGo
			// 
			this.lblSelGo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblSelGo.Location = new System.Drawing.Point(88, 19);
			this.lblSelGo.Name = "lblSelGo";
			this.lblSelGo.Size = new System.Drawing.Size(48, 23);
			this.lblSelGo.TabIndex = 10;
			this.lblSelGo.Click += new System.EventHandler(this.ColorLabel_Click);
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(16, 23);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(63, 12);
			this.label11.TabIndex = 6;
			this.label11.Text = "出動ポイント";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(16, 56);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(63, 12);
			this.label12.TabIndex = 3;
			this.label12.Text = "撤退ポイント";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(10, 88);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(68, 12);
			this.label13.TabIndex = 4;
			this.label13.Text = "ステップ･ライン";
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(20, 120);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(59, 12);
			this.label14.TabIndex = 5;
			this.label14.Text = "ラインの長さ";
			// 
			// lblSelWithdraw
			// 
			this.lblSelWithdraw.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblSelWithdraw.Location = new System.Drawing.Point(88, 52);
			this.lblSelWithdraw.Name = "lblSelWithdraw";
			this.lblSelWithdraw.Size = new System.Drawing.Size(48, 23);
			this.lblSelWithdraw.TabIndex = 8;
			this.lblSelWithdraw.Click += new System.EventHandler(this.ColorLabel_Click);
			// 
			// lblSelStep
			// 
			this.lblSelStep.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblSelStep.Location = new System.Drawing.Point(88, 85);
			this.lblSelStep.Name = "lblSelStep";
			this.lblSelStep.Size = new System.Drawing.Size(48, 23);
			this.lblSelStep.TabIndex = 9;
			this.lblSelStep.Click += new System.EventHandler(this.ColorLabel_Click);
			// 
			// chkUse
			// 
			this.chkUse.AutoSize = true;
			this.chkUse.Location = new System.Drawing.Point(16, 16);
			this.chkUse.Name = "chkUse";
			this.chkUse.Size = new System.Drawing.Size(180, 16);
			this.chkUse.TabIndex = 14;
			this.chkUse.Text = "ステップ･トレード･ラインを使用する";
			// 
			// StepLineSettingControl
			// 
			this.Controls.Add(this.chkUse);
			this.Controls.Add(this.gbSel);
			this.Controls.Add(this.gbBuy);
			this.Name = "StepLineSettingControl";
			this.Size = new System.Drawing.Size(416, 224);
			this.gbBuy.ResumeLayout(false);
			this.gbBuy.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.iudBuyDays)).EndInit();
			this.gbSel.ResumeLayout(false);
			this.gbSel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.iudSelDays)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void UpdateControlValues()
		{
			// Does nothing until SetConfig has supplied both configs.
			if(BuyConfig == null || SelConfig == null) return;

			lblBuyGo.BackColor = BuyConfig.GoColor;
			lblBuyWithdraw.BackColor = BuyConfig.WithdrawColor;
			lblBuyStep.BackColor = BuyConfig.StepColor;
			iudBuyDays.Value = BuyConfig.LineDays;

			lblSelGo.BackColor = SelConfig.GoColor;
			lblSelWithdraw.BackColor = SelConfig.WithdrawColor;
			lblSelStep.BackColor = SelConfig.StepColor;
			iudSelDays.Value = SelConfig.LineDays;

			// Either config being visible ticks the box. UpdateConfigValue then writes that single
			// value to both, so mixed visibility becomes uniform when saved.
			chkUse.Checked = BuyConfig.Visible || SelConfig.Visible;

		}

		private void ColorLabel_Click(object sender, EventArgs e)
		{
			// Without a ColorDialog, clicks on colour labels do nothing.
			if(ColorDialog == null) return;

			Label s = sender as Label;
			if(s == null) return;

			// The dialog opens on the label's current colour. The label's background holds the
			// chosen colour until UpdateConfigValue copies it into the config.
			ColorDialog.Color = s.BackColor;
			if(ColorDialog.ShowDialog(this) == DialogResult.OK)
				s.BackColor = ColorDialog.Color;
		}

		public override void UpdateConfigValue()
		{
			// Without both configs, nothing is written back.
			if(BuyConfig == null || SelConfig == null) return;

			BuyConfig.GoColor = lblBuyGo.BackColor;
			BuyConfig.WithdrawColor = lblBuyWithdraw.BackColor;
			BuyConfig.StepColor = lblBuyStep.BackColor;
			BuyConfig.LineDays = iudBuyDays.Value;
			BuyConfig.Visible = chkUse.Checked;

			SelConfig.GoColor = lblSelGo.BackColor;
			SelConfig.WithdrawColor = lblSelWithdraw.BackColor;
			SelConfig.StepColor = lblSelStep.BackColor;
			SelConfig.LineDays = iudSelDays.Value;
			SelConfig.Visible = chkUse.Checked;
		}

		public void SetConfig(StepLineChartConfig buyConfig, StepLineChartConfig selConfig)
		{
			// Both configs are required, and a null argument throws before either field changes.
			if(buyConfig == null) throw new ArgumentNullException("buyConfig");
			if(selConfig == null) throw new ArgumentNullException("selConfig");

			_buyConfig = buyConfig;
			_selConfig = selConfig;

			UpdateControlValues();
		}

		protected StepLineChartConfig BuyConfig
		{
			get { return _buyConfig; }
		}

		protected StepLineChartConfig SelConfig
		{
			get { return _selConfig; }
		}
	}
}
