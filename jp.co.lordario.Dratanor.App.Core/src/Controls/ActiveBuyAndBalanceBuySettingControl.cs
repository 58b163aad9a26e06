/*
 * Settings page that shows chart signal colors and box parameters from the inherited DataConfig
 * and writes edits back to it. InitControlValues copies the configuration into the colored labels
 * and the two up-down boxes, and UpdateConfigValue copies them back, so both must handle the same
 * set of properties. Each color is held in a label's BackColor, and every color label shares the
 * ColorLabel_Click handler. One box-span control and one height-rate control serve all three box
 * signals: they are loaded from BalanceBuy1 only, and on save the same values are copied to
 * BalanceBuy2 and DefectBuyLine.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace jp.co.lordario.Dratanor.App.Core.Controls
{
	public class ActiveBuyAndBalanceBuySettingControl : jp.co.lordario.Dratanor.App.Core.DratanorDataConfigControlBase
	{
        private System.Windows.Forms.GroupBox gbBalanceBuy;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label lblBalanceBuy2VolumeColor;
        private System.Windows.Forms.Label lblBalanceBuy2BoxColor;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label8;
        /// <summary>
        /// Box span in days, with a range of 0 to 240, since only Maximum is set.
        /// </summary>
        private System.Windows.Forms.NumericUpDown udBalanceBuyBoxSpan;
        private System.Windows.Forms.Label lblBalanceBuy1VolumeColor;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblBalanceBuy1BoxColor;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label9;
        /// <summary>
        /// Box height as a percentage of the close, with a range of 1 to 100 (Maximum is left at
        /// its default). The configuration holds this value as a fraction.
        /// </summary>
        private System.Windows.Forms.NumericUpDown udBalanceBuyHeightRate;
        private System.Windows.Forms.Label label16;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label lblActiveBuy4;
		private System.Windows.Forms.Label lblActiveBuy3;
		private System.Windows.Forms.Label lblActiveBuy2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label lblDefectVolColor;
		private System.Windows.Forms.Label lblDefectBoxColor;
        private System.Windows.Forms.Label lblActiveBuy1;

		public ActiveBuyAndBalanceBuySettingControl()
		{
			// この呼び出しはデザイナ用です。
			InitializeComponent();
		}

		#region コンポーネント デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.gbBalanceBuy = new System.Windows.Forms.GroupBox();
            this.label11 = new System.Windows.Forms.Label();
            this.lblDefectVolColor = new System.Windows.Forms.Label();
            this.lblDefectBoxColor = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.lblBalanceBuy2VolumeColor = new System.Windows.Forms.Label();
            this.lblBalanceBuy2BoxColor = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.udBalanceBuyBoxSpan = new System.Windows.Forms.NumericUpDown();
            this.lblBalanceBuy1VolumeColor = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblBalanceBuy1BoxColor = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.udBalanceBuyHeightRate = new System.Windows.Forms.NumericUpDown();
            this.label16 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lblActiveBuy4 = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.lblActiveBuy3 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.lblActiveBuy2 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.lblActiveBuy1 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.gbBalanceBuy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udBalanceBuyBoxSpan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udBalanceBuyHeightRate)).BeginInit();
            this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbBalanceBuy
			// 
			this.gbBalanceBuy.Controls.Add(this.label11);
			this.gbBalanceBuy.Controls.Add(this.lblDefectVolColor);
			this.gbBalanceBuy.Controls.Add(this.lblDefectBoxColor);
			this.gbBalanceBuy.Controls.Add(this.label3);
			this.gbBalanceBuy.Controls.Add(this.label4);
			this.gbBalanceBuy.Controls.Add(this.label17);
			this.gbBalanceBuy.Controls.Add(this.label15);
			this.gbBalanceBuy.Controls.Add(this.lblBalanceBuy2VolumeColor);
			this.gbBalanceBuy.Controls.Add(this.lblBalanceBuy2BoxColor);
			this.gbBalanceBuy.Controls.Add(this.label12);
			this.gbBalanceBuy.Controls.Add(this.label13);
			this.gbBalanceBuy.Controls.Add(this.label14);
			this.gbBalanceBuy.Controls.Add(this.label8);
			this.gbBalanceBuy.Controls.Add(this.udBalanceBuyBoxSpan);
			this.gbBalanceBuy.Controls.Add(this.lblBalanceBuy1VolumeColor);
			this.gbBalanceBuy.Controls.Add(this.label5);
			this.gbBalanceBuy.Controls.Add(this.lblBalanceBuy1BoxColor);
			this.gbBalanceBuy.Controls.Add(this.label2);
			this.gbBalanceBuy.Controls.Add(this.label6);
			this.gbBalanceBuy.Controls.Add(this.label7);
			this.gbBalanceBuy.Controls.Add(this.label9);
			this.gbBalanceBuy.Controls.Add(this.udBalanceBuyHeightRate);
			this.gbBalanceBuy.Controls.Add(this.label16);
			this.gbBalanceBuy.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.gbBalanceBuy.Location = new System.Drawing.Point(8, 112);
			this.gbBalanceBuy.Name = "gbBalanceBuy";
			this.gbBalanceBuy.Size = new System.Drawing.Size(480, 184);
			this.gbBalanceBuy.TabIndex = 4;
			this.gbBalanceBuy.TabStop = false;
			this.gbBalanceBuy.Text = "急騰直前買い && 離脱買いシグナル";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(40, 105);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(52, 15);
			this.label11.TabIndex = 25;
			this.label11.Text = "離脱買い";
			// 
			// lblDefectVolColor
			// 
			this.lblDefectVolColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblDefectVolColor.Location = new System.Drawing.Point(304, 101);
			this.lblDefectVolColor.Name = "lblDefectVolColor";
			this.lblDefectVolColor.Size = new System.Drawing.Size(48, 23);
			this.lblDefectVolColor.TabIndex = 24;
			this.lblDefectVolColor.Click += new System.EventHandler(this.ColorLabel_Click);
			// 
			// lblDefectBoxColor
			// 
			this.lblDefectBoxColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblDefectBoxColor.Location = new System.Drawing.Point(176, 101);
			this.lblDefectBoxColor.Name = "lblDefectBoxColor";
			this.lblDefectBoxColor.Size = new System.Drawing.Size(48, 23);
			this.lblDefectBoxColor.TabIndex = 22;
			this.lblDefectBoxColor.Click += new System.EventHandler(this.ColorLabel_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(104, 105);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(75, 15);
			this.label3.TabIndex = 21;
			this.label3.Text = "ボックス、ライン";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(264, 105);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(42, 15);
			this.label4.TabIndex = 23;
			this.label4.Text = "出来高";
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(216, 152);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(17, 15);
			this.label17.TabIndex = 12;
			this.label17.Text = "日";
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(56, 152);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(29, 15);
			this.label15.TabIndex = 11;
			this.label15.Text = "共通";
			// 
			// lblBalanceBuy2VolumeColor
			// 
			this.lblBalanceBuy2VolumeColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblBalanceBuy2VolumeColor.Location = new System.Drawing.Point(304, 60);
			this.lblBalanceBuy2VolumeColor.Name = "lblBalanceBuy2VolumeColor";
			this.lblBalanceBuy2VolumeColor.Size = new System.Drawing.Size(48, 23);
			this.lblBalanceBuy2VolumeColor.TabIndex = 10;
			this.lblBalanceBuy2VolumeColor.Click += new System.EventHandler(this.ColorLabel_Click);
			// 
			// lblBalanceBuy2BoxColor
			// 
			this.lblBalanceBuy2BoxColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblBalanceBuy2BoxColor.Location = new System.Drawing.Point(176, 60);
			this.lblBalanceBuy2BoxColor.Name = "lblBalanceBuy2BoxColor";
			this.lblBalanceBuy2BoxColor.Size = new System.Drawing.Size(48, 23);
			this.lblBalanceBuy2BoxColor.TabIndex = 8;
			this.lblBalanceBuy2BoxColor.Click += new System.EventHandler(this.ColorLabel_Click);
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(104, 64);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(75, 15);
			this.label12.TabIndex = 6;
			this.label12.Text = "ボックス、ライン";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(264, 64);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(42, 15);
			this.label13.TabIndex = 9;
			this.label13.Text = "出来高";
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(8, 64);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(83, 15);
			this.label14.TabIndex = 7;
			this.label14.Text = "急騰直前買い2";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(240, 152);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(151, 15);
			this.label8.TabIndex = 5;
			this.label8.Text = "ボックス高さ（終値からの比率）";
			// 
			// udBalanceBuyBoxSpan
			// 
			this.udBalanceBuyBoxSpan.Location = new System.Drawing.Point(168, 150);
			this.udBalanceBuyBoxSpan.Maximum = new decimal(new int[] {
																		 240,
																		 0,
																		 0,
																		 0});
			this.udBalanceBuyBoxSpan.Name = "udBalanceBuyBoxSpan";
			this.udBalanceBuyBoxSpan.Size = new System.Drawing.Size(48, 19);
			this.udBalanceBuyBoxSpan.TabIndex = 4;
			this.udBalanceBuyBoxSpan.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.udBalanceBuyBoxSpan.Value = new decimal(new int[] {
																	   3,
																	   0,
																	   0,
																	   0});
			// 
			// lblBalanceBuy1VolumeColor
			// 
			this.lblBalanceBuy1VolumeColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblBalanceBuy1VolumeColor.Location = new System.Drawing.Point(304, 20);
			this.lblBalanceBuy1VolumeColor.Name = "lblBalanceBuy1VolumeColor";
			this.lblBalanceBuy1VolumeColor.Size = new System.Drawing.Size(48, 23);
			this.lblBalanceBuy1VolumeColor.TabIndex = 3;
			this.lblBalanceBuy1VolumeColor.Click += new System.EventHandler(this.ColorLabel_Click);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(104, 152);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(65, 15);
			this.label5.TabIndex = 2;
			this.label5.Text = "ボックス期間";
			// 
			// lblBalanceBuy1BoxColor
			// 
			this.lblBalanceBuy1BoxColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblBalanceBuy1BoxColor.Location = new System.Drawing.Point(176, 20);
			this.lblBalanceBuy1BoxColor.Name = "lblBalanceBuy1BoxColor";
			this.lblBalanceBuy1BoxColor.Size = new System.Drawing.Size(48, 23);
			this.lblBalanceBuy1BoxColor.TabIndex = 1;
			this.lblBalanceBuy1BoxColor.Click += new System.EventHandler(this.ColorLabel_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(104, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(75, 15);
			this.label2.TabIndex = 0;
			this.label2.Text = "ボックス、ライン";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(264, 24);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(42, 15);
			this.label6.TabIndex = 2;
			this.label6.Text = "出来高";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(240, 152);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(17, 15);
			this.label7.TabIndex = 2;
			this.label7.Text = "日";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(8, 24);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(83, 15);
			this.label9.TabIndex = 0;
			this.label9.Text = "急騰直前買い1";
			// 
			// udBalanceBuyHeightRate
			// 
			this.udBalanceBuyHeightRate.Location = new System.Drawing.Point(392, 150);
			this.udBalanceBuyHeightRate.Minimum = new decimal(new int[] {
																			1,
																			0,
																			0,
																			0});
			this.udBalanceBuyHeightRate.Name = "udBalanceBuyHeightRate";
			this.udBalanceBuyHeightRate.Size = new System.Drawing.Size(48, 19);
			this.udBalanceBuyHeightRate.TabIndex = 4;
			this.udBalanceBuyHeightRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.udBalanceBuyHeightRate.Value = new decimal(new int[] {
																		  11,
																		  0,
																		  0,
																		  65536});
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(440, 152);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(11, 15);
			this.label16.TabIndex = 2;
			this.label16.Text = "%";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lblActiveBuy4);
			this.groupBox1.Controls.Add(this.label20);
			this.groupBox1.Controls.Add(this.lblActiveBuy3);
			this.groupBox1.Controls.Add(this.label18);
			this.groupBox1.Controls.Add(this.lblActiveBuy2);
			this.groupBox1.Controls.Add(this.label10);
			this.groupBox1.Controls.Add(this.lblActiveBuy1);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(480, 80);
			this.groupBox1.TabIndex = 5;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "逆張り買いシグナル";
			// 
			// lblActiveBuy4
			// 
			this.lblActiveBuy4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblActiveBuy4.Location = new System.Drawing.Point(416, 36);
			this.lblActiveBuy4.Name = "lblActiveBuy4";
			this.lblActiveBuy4.Size = new System.Drawing.Size(48, 23);
			this.lblActiveBuy4.TabIndex = 7;
			this.lblActiveBuy4.Click += new System.EventHandler(this.ColorLabel_Click);
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(352, 40);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(65, 15);
			this.label20.TabIndex = 6;
			this.label20.Text = "レベル4以降";
			// 
			// lblActiveBuy3
			// 
			this.lblActiveBuy3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblActiveBuy3.Location = new System.Drawing.Point(280, 36);
			this.lblActiveBuy3.Name = "lblActiveBuy3";
			this.lblActiveBuy3.Size = new System.Drawing.Size(48, 23);
			this.lblActiveBuy3.TabIndex = 5;
			this.lblActiveBuy3.Click += new System.EventHandler(this.ColorLabel_Click);
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(240, 40);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(40, 15);
			this.label18.TabIndex = 4;
			this.label18.Text = "レベル3";
			// 
			// lblActiveBuy2
			// 
			this.lblActiveBuy2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblActiveBuy2.Location = new System.Drawing.Point(168, 36);
			this.lblActiveBuy2.Name = "lblActiveBuy2";
			this.lblActiveBuy2.Size = new System.Drawing.Size(48, 23);
			this.lblActiveBuy2.TabIndex = 3;
			this.lblActiveBuy2.Click += new System.EventHandler(this.ColorLabel_Click);
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(128, 40);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(40, 15);
			this.label10.TabIndex = 2;
			this.label10.Text = "レベル2";
			// 
			// lblActiveBuy1
			// 
			this.lblActiveBuy1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblActiveBuy1.Location = new System.Drawing.Point(56, 36);
			this.lblActiveBuy1.Name = "lblActiveBuy1";
			this.lblActiveBuy1.Size = new System.Drawing.Size(48, 23);
			this.lblActiveBuy1.TabIndex = 1;
			this.lblActiveBuy1.Click += new System.EventHandler(this.ColorLabel_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(16, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 15);
			this.label1.TabIndex = 0;
			this.label1.Text = "レベル1";
			// 
			// ActiveBuyAndBalanceBuySettingControl
			// 
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.gbBalanceBuy);
			this.Name = "ActiveBuyAndBalanceBuySettingControl";
			this.Size = new System.Drawing.Size(504, 320);
			this.gbBalanceBuy.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.udBalanceBuyBoxSpan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udBalanceBuyHeightRate)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Does nothing when DataConfig is null. A configured span or percentage outside the
		/// up-down ranges makes the Value setter throw ArgumentOutOfRangeException.
		/// </summary>
		protected override void InitControlValues()
		{
			if(DataConfig != null)
			{
				this.lblActiveBuy1.BackColor = DataConfig.ActiveBuyLine.Level1;
				this.lblActiveBuy2.BackColor = DataConfig.ActiveBuyLine.Level2;
				this.lblActiveBuy3.BackColor = DataConfig.ActiveBuyLine.Level3;
				this.lblActiveBuy4.BackColor = DataConfig.ActiveBuyLine.Level4;

				this.lblBalanceBuy1BoxColor.BackColor = DataConfig.BalanceBuy1.BoxColor;
				this.lblBalanceBuy1VolumeColor.BackColor = DataConfig.BalanceBuy1.VolumeColor;
				this.lblBalanceBuy2BoxColor.BackColor = DataConfig.BalanceBuy2.BoxColor;
				this.lblBalanceBuy2VolumeColor.BackColor = DataConfig.BalanceBuy2.VolumeColor;
				this.lblDefectBoxColor.BackColor = DataConfig.DefectBuyLine.BoxColor;
				this.lblDefectVolColor.BackColor = DataConfig.DefectBuyLine.VolumeColor;

				this.udBalanceBuyBoxSpan.Value = (decimal)DataConfig.BalanceBuy1.BoxSpan;
				// Fraction to percent: a stored rate of 0.011 shows as 1.1.
				this.udBalanceBuyHeightRate.Value = (decimal)DataConfig.BalanceBuy1.BoxHeightRate * 100;
			}
		}

		public override void UpdateConfigValue()
		{
			if(DataConfig != null)
			{
				DataConfig.ActiveBuyLine.Level1 = this.lblActiveBuy1.BackColor;
				DataConfig.ActiveBuyLine.Level2 = this.lblActiveBuy2.BackColor;
				DataConfig.ActiveBuyLine.Level3 = this.lblActiveBuy3.BackColor;
				DataConfig.ActiveBuyLine.Level4 = this.lblActiveBuy4.BackColor;

				DataConfig.BalanceBuy1.BoxColor = this.lblBalanceBuy1BoxColor.BackColor;
				DataConfig.BalanceBuy1.VolumeColor = this.lblBalanceBuy1VolumeColor.BackColor;
				// The (int) cast drops any fractional part of the decimal value.
				DataConfig.BalanceBuy1.BoxSpan = (int)this.udBalanceBuyBoxSpan.Value;
				// Percent back to fraction: 1.1 is saved as 0.011, the inverse of the scaling in
				// InitControlValues.
				DataConfig.BalanceBuy1.BoxHeightRate = (double)(this.udBalanceBuyHeightRate.Value / 100);
				
				DataConfig.BalanceBuy2.BoxColor = this.lblBalanceBuy2BoxColor.BackColor;
				DataConfig.BalanceBuy2.VolumeColor = this.lblBalanceBuy2VolumeColor.BackColor;
				// Must run after BalanceBuy1 is assigned above, because it copies those fresh
				// values. DefectBuyLine in turn copies from BalanceBuy2, so reordering these
				// blocks would spread stale values.
				DataConfig.BalanceBuy2.BoxSpan = DataConfig.BalanceBuy1.BoxSpan;
				DataConfig.BalanceBuy2.BoxHeightRate = DataConfig.BalanceBuy1.BoxHeightRate;
				
				DataConfig.DefectBuyLine.BoxColor = this.lblDefectBoxColor.BackColor;
				DataConfig.DefectBuyLine.VolumeColor = this.lblDefectVolColor.BackColor;
				DataConfig.DefectBuyLine.BoxSpan = DataConfig.BalanceBuy2.BoxSpan;
				DataConfig.DefectBuyLine.BoxHeightRate = DataConfig.BalanceBuy2.BoxHeightRate;
				// The top rate has no control on this page and is reset to 0 on every save.
				DataConfig.DefectBuyLine.BoxTopRate = 0;
            }
		}
	}
}
