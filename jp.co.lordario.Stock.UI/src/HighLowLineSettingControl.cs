/*
 * A row editor for one HighLowLineChartConfig, made of a day spinner, a visibility check box and
 * two color swatch labels for the high and low lines. Values go from the config into the controls
 * whenever a config is assigned, and back into it only when UpdateConfigValue is called. Clicking
 * a swatch opens the shared ColorDialog and recolors that label.
 */
using jp.co.lordario.Stock.Chart;

namespace jp.co.lordario.Stock.UI
{
	public class HighLowLineSettingControl : ChartLineSettingControlBase
	{
		#region 初期化コード
		private System.Windows.Forms.NumericUpDown nupDay;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Label lblHighColor;
		private System.Windows.Forms.CheckBox chkVisible;
		private System.Windows.Forms.Label lblLowColor;
		private System.Windows.Forms.Label lblHighLine;
		private System.Windows.Forms.Label lblLowLine;

		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		private HighLowLineChartConfig _config;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public HighLowLineSettingControl()
		{
			InitializeComponent();

			// Both swatches share one handler, which finds the clicked label through the sender.
			lblHighColor.Click += new System.EventHandler(this.lblColor_Click);
			lblLowColor.Click += new System.EventHandler(this.lblColor_Click);
		}

		public HighLowLineSettingControl(HighLowLineChartConfig config)
			: this()
		{
			if (config == null)
			{
				throw new System.ArgumentNullException("config");
			}

			this._config = config;
			// Loads the config into the controls; the default constructor keeps the designer
			// values until Config is set.
			this.UpdateControlValues();
		}

		/// <summary> 
		/// 使用されているリソースに後処理を実行します。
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

		private void UpdateControlValues()
		{
			if (this.Config == null)
			{
				return;
			}

			// NumericUpDown throws if Day lies outside the designer range of 1 to 300.
			this.nupDay.Value = this.Config.Day;
			// A fixed day count only disables the spinner; UpdateConfigValue still writes its
			// value back.
			this.nupDay.Enabled = !this.Config.DaysFixed;
			this.chkVisible.Checked = this.Config.Visible;
			this.lblHighColor.BackColor = this.Config.HighColor;
			this.lblLowColor.BackColor = this.Config.LowColor;
		}

		private void lblColor_Click(object sender, System.EventArgs e)
		{
			// With no dialog assigned, clicks do nothing.
			if (ColorDialog != null)
			{
				System.Windows.Forms.Label lbl = sender as System.Windows.Forms.Label;
				if (lbl == null)
				{
					return;
				}

				ColorDialog.Color = lbl.BackColor;

				// The dialog is shown owned by the parent; on Cancel the label keeps its old
				// color.
				if (ColorDialog.ShowDialog(this.Parent) == System.Windows.Forms.DialogResult.OK)
				{
					lbl.BackColor = ColorDialog.Color;
				}
			}
		}

		protected override void OnColorDialogChanged()
		{
			base.OnColorDialogChanged();

			// The hand cursor is set on every dialog assignment, including null.
			lblHighColor.Cursor = System.Windows.Forms.Cursors.Hand;
			lblLowColor.Cursor = System.Windows.Forms.Cursors.Hand;
		}

		public override void UpdateConfigValue()
		{
			if (Config == null)
			{
				return;
			}

			Config.Day = (int)nupDay.Value;
			Config.Visible = chkVisible.Checked;
			Config.HighColor = lblHighColor.BackColor;
			Config.LowColor = lblLowColor.BackColor;
		}

		#region プロパティ
		public HighLowLineChartConfig Config
		{
			get { return this._config; }
			set
			{
				// Null is ignored, leaving the current config and control values in place.
				if (value == null)
				{
					return;
				}

				this._config = value;
				this.UpdateControlValues();
			}
		}

		public string LineName
		{
			get { return lblName.Text; }
			set
			{
				// Null or empty names are ignored, so the label keeps its text.
				if (value != null && value.Length > 0)
				{
					this.lblName.Text = value;
				}
			}
		}
		#endregion

		#region コンポーネント デザイナで生成されたコード 
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.nupDay = new System.Windows.Forms.NumericUpDown();
			this.lblName = new System.Windows.Forms.Label();
			this.lblHighColor = new System.Windows.Forms.Label();
			this.chkVisible = new System.Windows.Forms.CheckBox();
			this.lblLowColor = new System.Windows.Forms.Label();
			this.lblHighLine = new System.Windows.Forms.Label();
			this.lblLowLine = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.nupDay)).BeginInit();
			this.SuspendLayout();
			// 
			// nupDay
			// 
			this.nupDay.Location = new System.Drawing.Point(2, 7);
			this.nupDay.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
			this.nupDay.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nupDay.Name = "nupDay";
			this.nupDay.Size = new System.Drawing.Size(56, 19);
			this.nupDay.TabIndex = 0;
			this.nupDay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nupDay.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// lblName
			// 
			this.lblName.AutoSize = true;
			this.lblName.Location = new System.Drawing.Point(58, 9);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(93, 15);
			this.lblName.TabIndex = 1;
			this.lblName.Text = "日高値安値ライン";
			// 
			// lblHighColor
			// 
			this.lblHighColor.BackColor = System.Drawing.Color.Green;
			this.lblHighColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblHighColor.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblHighColor.Location = new System.Drawing.Point(280, 5);
			this.lblHighColor.Name = "lblHighColor";
			this.lblHighColor.Size = new System.Drawing.Size(48, 23);
			this.lblHighColor.TabIndex = 2;
			// 
			// chkVisible
			// 
			this.chkVisible.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkVisible.Location = new System.Drawing.Point(162, 4);
			this.chkVisible.Name = "chkVisible";
			this.chkVisible.Size = new System.Drawing.Size(46, 24);
			this.chkVisible.TabIndex = 3;
			this.chkVisible.Text = "表示";
			// 
			// lblLowColor
			// 
			this.lblLowColor.BackColor = System.Drawing.Color.Green;
			this.lblLowColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblLowColor.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblLowColor.Location = new System.Drawing.Point(402, 5);
			this.lblLowColor.Name = "lblLowColor";
			this.lblLowColor.Size = new System.Drawing.Size(48, 23);
			this.lblLowColor.TabIndex = 2;
			// 
			// lblHighLine
			// 
			this.lblHighLine.AutoSize = true;
			this.lblHighLine.Location = new System.Drawing.Point(226, 9);
			this.lblHighLine.Name = "lblHighLine";
			this.lblHighLine.Size = new System.Drawing.Size(56, 15);
			this.lblHighLine.TabIndex = 1;
			this.lblHighLine.Text = "高値ライン";
			// 
			// lblLowLine
			// 
			this.lblLowLine.AutoSize = true;
			this.lblLowLine.Location = new System.Drawing.Point(346, 9);
			this.lblLowLine.Name = "lblLowLine";
			this.lblLowLine.Size = new System.Drawing.Size(56, 15);
			this.lblLowLine.TabIndex = 1;
			this.lblLowLine.Text = "安値ライン";
			// 
			// HighLowLineSettingControl
			// 
			this.Controls.Add(this.chkVisible);
			this.Controls.Add(this.lblHighColor);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.nupDay);
			this.Controls.Add(this.lblLowColor);
			this.Controls.Add(this.lblHighLine);
			this.Controls.Add(this.lblLowLine);
			this.Name = "HighLowLineSettingControl";
			this.Size = new System.Drawing.Size(456, 32);
			((System.ComponentModel.ISupportInitialize)(this.nupDay)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
