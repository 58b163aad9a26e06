/*
 * A row editor for one moving-average config, made of a period spinner, a visibility check box and
 * a color swatch label, plus a name label whose first character comes from the stock data type.
 * The control starts disabled and is enabled once a config is loaded into it. Edits reach the
 * config only through UpdateConfigValue, and clicking the swatch opens the shared ColorDialog.
 */
using jp.co.lordario.Stock.Chart;

namespace jp.co.lordario.Stock.UI
{
	public class MoveAverageSettingControl : ChartLineSettingControlBase
	{
		#region 初期化コード!!
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.CheckBox chkVisible;
		private System.Windows.Forms.NumericUpDown nupDay;
		private System.Windows.Forms.Label lblColor;
		private System.Windows.Forms.Label lblName;

		private MoveAverageChartConfig _config;
		private StockDataType _dataType;

		public MoveAverageSettingControl()
		{
			InitializeComponent();

			// Default Values
			this.Enabled = false;

			lblColor.Click += new System.EventHandler(this.lblColor_Click);
		}

		public MoveAverageSettingControl(MoveAverageChartConfig config, StockDataType dataType)
			: this()
		{
			if (config == null)
			{
				throw new System.ArgumentNullException("config");
			}
			if (dataType == null)
			{
				throw new System.ArgumentNullException("dataType");
			}
			this._config = config;
			this._dataType = dataType;
			// Values are pushed to the child controls only after both fields are set;
			// UpdateControlValue returns early while the config is null.
			this.UpdateControlValue();
			this.UpdateNameLabel();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void UpdateControlValue()
		{
			if (this.Config == null)
			{
				return;
			}

			// Values outside the spinner's range of 1 to 300 throw.
			this.nupDay.Value = this.Config.Day;
			// A fixed period disables the spinner, and UpdateConfigValue then leaves Day
			// untouched.
			this.nupDay.Enabled = !this.Config.DayFixed;
			this.chkVisible.Checked = this.Config.Visible;
			this.lblColor.BackColor = this.Config.LineColor;

			this.UpdateNameLabel();

			this.Enabled = true;
		}

		private void UpdateNameLabel()
		{
			if (DataType == null)
			{
				return;
			}

			// Takes the first character of the data type's name; an empty name makes Substring
			// throw.
			string prefix = DataType.Name.Substring(0, 1);

			// The designer default text stays until a data type is known.
			lblName.Text = prefix + "移動平均";
		}

		public override void UpdateConfigValue()
		{
			if (Config == null)
			{
				return;
			}

			if (!Config.DayFixed)
			{
				Config.Day = (int)nupDay.Value;
			}
			Config.Visible = chkVisible.Checked;
			Config.LineColor = lblColor.BackColor;
		}
		#endregion

		private void lblColor_Click(object sender, System.EventArgs e)
		{
			// With no dialog assigned, clicks do nothing; on Cancel the color is kept.
			if (ColorDialog == null)
			{
				return;
			}

			ColorDialog.Color = lblColor.BackColor;

			if (ColorDialog.ShowDialog(this.Parent) == System.Windows.Forms.DialogResult.OK)
			{
				lblColor.BackColor = ColorDialog.Color;
			}
		}

		#region プロパティ
		public MoveAverageChartConfig Config
		{
			get { return this._config; }
			set
			{
				if (value == null)
				{
					return;
				}

				this._config = value;
				this.UpdateControlValue();
				this.Enabled = true;
			}
		}

		public StockDataType DataType
		{
			get { return this._dataType; }
			set
			{
				// Null is ignored, so the label keeps its current prefix.
				if (value == null)
				{
					return;
				}

				this._dataType = value;
				this.UpdateNameLabel();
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
			this.chkVisible = new System.Windows.Forms.CheckBox();
			this.nupDay = new System.Windows.Forms.NumericUpDown();
			this.lblColor = new System.Windows.Forms.Label();
			this.lblName = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.nupDay)).BeginInit();
			this.SuspendLayout();
			// 
			// chkVisible
			// 
			this.chkVisible.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkVisible.Location = new System.Drawing.Point(144, 4);
			this.chkVisible.Name = "chkVisible";
			this.chkVisible.Size = new System.Drawing.Size(48, 24);
			this.chkVisible.TabIndex = 0;
			this.chkVisible.Text = "表示";
			// 
			// nupDay
			// 
			this.nupDay.Location = new System.Drawing.Point(5, 7);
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
			this.nupDay.TabIndex = 1;
			this.nupDay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nupDay.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// lblColor
			// 
			this.lblColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblColor.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblColor.Location = new System.Drawing.Point(200, 5);
			this.lblColor.Name = "lblColor";
			this.lblColor.Size = new System.Drawing.Size(56, 23);
			this.lblColor.TabIndex = 2;
			// 
			// lblName
			// 
			this.lblName.AutoSize = true;
			this.lblName.Location = new System.Drawing.Point(64, 9);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(66, 15);
			this.lblName.TabIndex = 3;
			this.lblName.Text = "日移動平均";
			// 
			// MoveAverageSettingControl
			// 
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.lblColor);
			this.Controls.Add(this.nupDay);
			this.Controls.Add(this.chkVisible);
			this.Name = "MoveAverageSettingControl";
			this.Size = new System.Drawing.Size(264, 32);
			((System.ComponentModel.ISupportInitialize)(this.nupDay)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
