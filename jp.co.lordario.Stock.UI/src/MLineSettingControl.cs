/*
 * Edits one MLineChartConfig in a single row: a visibility check box and two clickable color
 * swatches for trend up and trend down. UpdateControlValue copies the config into the controls,
 * and changes stay in the controls until the owner calls UpdateConfigValue. A click on a swatch
 * opens the shared ColorDialog from the base class and changes only that label's BackColor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using jp.co.lordario.Stock.Chart;

namespace jp.co.lordario.Stock.UI
{
    public class MLineSettingControl : ChartLineSettingControlBase
    {
        private System.ComponentModel.Container components;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.CheckBox chkVisible;
		private System.Windows.Forms.Label lblUpColor;
		private System.Windows.Forms.Label lblDownColor;
        private System.Windows.Forms.Label lblUpLine;
        private System.Windows.Forms.Label lblDownLine;
        private MLineChartConfig _config;

		/// <summary>
		/// Leaves _config null, so swatch clicks do nothing until Config is set.
		/// </summary>
		public MLineSettingControl()
		{
			InitializeComponent();

			this.lblUpColor.Click += new EventHandler(this.lblColor_Click);
			this.lblDownColor.Click += new EventHandler(this.lblColor_Click);
		}

        /// <summary>
        /// Rejects null here, whereas the Config setter ignores a null value.
        /// </summary>
        public MLineSettingControl(MLineChartConfig config)
            : this()
        {
            if (config == null)
            {
                throw new ArgumentNullException("config");
            }

            this._config = config;
            this.UpdateControlValue();
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
        }

        #region プライベートメソッド

        /// <summary>
        /// Shared by both swatches; the sender tells which label gets the new color.
        /// </summary>
        private void lblColor_Click(object sender, EventArgs e)
        {
            if (this.ColorDialog == null || this.Config == null)
            {
                return;
            }

            Label label = sender as Label;

            if (label == null)
            {
                return;
            }

            // Seeds the dialog with the current swatch color, so cancelling leaves it unchanged.
            this.ColorDialog.Color = label.BackColor;

            // The parent control is passed as owner to ShowDialog.
            if (this.ColorDialog.ShowDialog(this.Parent) == DialogResult.OK)
            {
                label.BackColor = this.ColorDialog.Color;
            }
        }

        /// <summary>
        /// Requires a non-null Config, which both callers guarantee.
        /// </summary>
        private void UpdateControlValue()
        {
            this.chkVisible.Checked = this.Config.Visible;
            this.lblUpColor.BackColor = this.Config.TrendUpColor;
            this.lblDownColor.BackColor = this.Config.TrendDownColor;
            // The label is the config's Type followed by the Japanese word for line.
            this.lblName.Text = this.Config.Type + "ライン";
        }

        #endregion

        #region パブリックプロパティ

        /// <summary>
        /// Writes the edited values back into the config; when no config is set, it does nothing.
        /// </summary>
        public override void UpdateConfigValue()
        {
            if (this.Config == null)
            {
                return;
            }

            this.Config.Visible = this.chkVisible.Checked;
            this.Config.TrendUpColor = this.lblUpColor.BackColor;
            this.Config.TrendDownColor = this.lblDownColor.BackColor;
        }

        public MLineChartConfig Config
        {
            get { return this._config; }
            // Null is ignored, so the previous config and the control values stay as they were.
            set
            {
                if (value == null)
                {
                    return;
                }
                this._config = value;
                this.UpdateControlValue();
            }
        }

        #endregion

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.lblName = new System.Windows.Forms.Label();
            this.lblUpColor = new System.Windows.Forms.Label();
            this.chkVisible = new System.Windows.Forms.CheckBox();
            this.lblDownColor = new System.Windows.Forms.Label();
            this.lblUpLine = new System.Windows.Forms.Label();
            this.lblDownLine = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(5, 9);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(46, 15);
            this.lblName.TabIndex = 7;
            this.lblName.Text = "XXライン";
            // 
            // lblUpColor
            // 
            this.lblUpColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblUpColor.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblUpColor.Location = new System.Drawing.Point(179, 5);
            this.lblUpColor.Name = "lblUpColor";
            this.lblUpColor.Size = new System.Drawing.Size(56, 23);
            this.lblUpColor.TabIndex = 6;
            // 
            // chkVisible
            // 
            this.chkVisible.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkVisible.Location = new System.Drawing.Point(59, 4);
            this.chkVisible.Name = "chkVisible";
            this.chkVisible.Size = new System.Drawing.Size(48, 24);
            this.chkVisible.TabIndex = 4;
            this.chkVisible.Text = "表示";
            // 
            // lblDownColor
            // 
            this.lblDownColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblDownColor.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblDownColor.Location = new System.Drawing.Point(304, 5);
            this.lblDownColor.Name = "lblDownColor";
            this.lblDownColor.Size = new System.Drawing.Size(56, 23);
            this.lblDownColor.TabIndex = 6;
            // 
            // lblUpLine
            // 
            this.lblUpLine.AutoSize = true;
            this.lblUpLine.Location = new System.Drawing.Point(123, 9);
            this.lblUpLine.Name = "lblUpLine";
            this.lblUpLine.Size = new System.Drawing.Size(56, 15);
            this.lblUpLine.TabIndex = 7;
            this.lblUpLine.Text = "上昇ライン";
            // 
            // lblDownLine
            // 
            this.lblDownLine.AutoSize = true;
            this.lblDownLine.Location = new System.Drawing.Point(248, 9);
            this.lblDownLine.Name = "lblDownLine";
            this.lblDownLine.Size = new System.Drawing.Size(56, 15);
            this.lblDownLine.TabIndex = 7;
            this.lblDownLine.Text = "下降ライン";
            // 
            // MLineSettingControl
            // 
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblUpColor);
            this.Controls.Add(this.chkVisible);
            this.Controls.Add(this.lblDownColor);
            this.Controls.Add(this.lblUpLine);
            this.Controls.Add(this.lblDownLine);
            this.Name = "MLineSettingControl";
            this.Size = new System.Drawing.Size(368, 32);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
