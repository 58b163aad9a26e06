/*
 * A dialog that shows the open, high, low and close of one stock record and lets the user pick one
 * by radio button, closing with OK or Cancel. The record constructor writes each price into its
 * label and preselects close. SelectedValue parses the chosen label's text back into a double.
 * With the parameterless constructor no button is checked, so SelectedValue throws until one is.
 */
using System;
using jp.co.lordario.Stock;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using StockUI = jp.co.lordario.Stock.UI;

namespace jp.co.lordario.UI {
	/// <summary>
	/// 株価ダイアログ。
	/// </summary>
	public class StockPriceSelectDialog : System.Windows.Forms.Form {
		private System.Windows.Forms.Label lblOpen;
		private System.Windows.Forms.Label lblHigh;
		private System.Windows.Forms.Label lblLow;
		private System.Windows.Forms.Label lblClose;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.RadioButton rbOpen;
		private System.Windows.Forms.RadioButton rbHigh;
		private System.Windows.Forms.RadioButton rbLow;
		private System.Windows.Forms.RadioButton rbClose;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public StockPriceSelectDialog() {
			InitializeComponent();
		}
		public StockPriceSelectDialog(IStockRecord rec) : this() {
			if(rec == null) {
				throw new ArgumentNullException("rec");
			}
			SetPrice(lblOpen, rec.OpenPrice);
			SetPrice(lblHigh, rec.HighPrice);
			SetPrice(lblLow, rec.LowPrice);
			SetPrice(lblClose, rec.ClosePrice);
			rbClose.Checked = true;
		}

		/// <summary>
		/// "N" formats with group separators and two decimals in the current culture, so 1234.567
		/// shows as "1,234.57" and SelectedValue returns 1234.57.
		/// </summary>
		private void SetPrice(Label lbl, double price) {
			lbl.Text = price.ToString("N");
		}

		public double SelectedValue {
			get {
				if(rbOpen.Checked) {
					return double.Parse(lblOpen.Text);
				} else if(rbHigh.Checked) {
					return double.Parse(lblHigh.Text);
				} else if(rbLow.Checked) {
					return double.Parse(lblLow.Text);
				} else if(rbClose.Checked) {
					return double.Parse(lblClose.Text);
				} else {
					// Reached only when no radio button is checked.
					throw new InvalidOperationException("株価が選択されていません。");
				}
			}
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.rbOpen = new System.Windows.Forms.RadioButton();
			this.rbHigh = new System.Windows.Forms.RadioButton();
			this.rbLow = new System.Windows.Forms.RadioButton();
			this.rbClose = new System.Windows.Forms.RadioButton();
			this.lblOpen = new System.Windows.Forms.Label();
			this.lblHigh = new System.Windows.Forms.Label();
			this.lblLow = new System.Windows.Forms.Label();
			this.lblClose = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// rbOpen
			// 
			this.rbOpen.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbOpen.Location = new System.Drawing.Point(8, 11);
			this.rbOpen.Name = "rbOpen";
			this.rbOpen.Size = new System.Drawing.Size(56, 24);
			this.rbOpen.TabIndex = 0;
			this.rbOpen.Text = "始値";
			// 
			// rbHigh
			// 
			this.rbHigh.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbHigh.Location = new System.Drawing.Point(8, 34);
			this.rbHigh.Name = "rbHigh";
			this.rbHigh.Size = new System.Drawing.Size(56, 24);
			this.rbHigh.TabIndex = 0;
			this.rbHigh.Text = "高値";
			// 
			// rbLow
			// 
			this.rbLow.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbLow.Location = new System.Drawing.Point(8, 58);
			this.rbLow.Name = "rbLow";
			this.rbLow.Size = new System.Drawing.Size(56, 24);
			this.rbLow.TabIndex = 0;
			this.rbLow.Text = "安値";
			// 
			// rbClose
			// 
			this.rbClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbClose.Location = new System.Drawing.Point(8, 81);
			this.rbClose.Name = "rbClose";
			this.rbClose.Size = new System.Drawing.Size(56, 24);
			this.rbClose.TabIndex = 0;
			this.rbClose.Text = "終値";
			// 
			// lblOpen
			// 
			this.lblOpen.AutoSize = true;
			this.lblOpen.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblOpen.Location = new System.Drawing.Point(96, 16);
			this.lblOpen.Name = "lblOpen";
			this.lblOpen.Size = new System.Drawing.Size(29, 15);
			this.lblOpen.TabIndex = 1;
			this.lblOpen.Text = "9999";
			this.lblOpen.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			// 
			// lblHigh
			// 
			this.lblHigh.AutoSize = true;
			this.lblHigh.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblHigh.Location = new System.Drawing.Point(96, 39);
			this.lblHigh.Name = "lblHigh";
			this.lblHigh.Size = new System.Drawing.Size(29, 15);
			this.lblHigh.TabIndex = 1;
			this.lblHigh.Text = "9999";
			this.lblHigh.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			// 
			// lblLow
			// 
			this.lblLow.AutoSize = true;
			this.lblLow.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblLow.Location = new System.Drawing.Point(96, 63);
			this.lblLow.Name = "lblLow";
			this.lblLow.Size = new System.Drawing.Size(29, 15);
			this.lblLow.TabIndex = 1;
			this.lblLow.Text = "9999";
			this.lblLow.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			// 
			// lblClose
			// 
			this.lblClose.AutoSize = true;
			this.lblClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblClose.Location = new System.Drawing.Point(96, 86);
			this.lblClose.Name = "lblClose";
			this.lblClose.Size = new System.Drawing.Size(29, 15);
			this.lblClose.TabIndex = 1;
			this.lblClose.Text = "9999";
			this.lblClose.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(24, 120);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(104, 120);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "キャンセル";
			// 
			// StockPriceSelectDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(202, 152);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnOK,
																		  this.lblOpen,
																		  this.rbOpen,
																		  this.rbHigh,
																		  this.rbLow,
																		  this.rbClose,
																		  this.lblHigh,
																		  this.lblLow,
																		  this.lblClose,
																		  this.btnCancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "StockPriceSelectDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "株価選択";
			this.Load += new System.EventHandler(this.StockPriceSelectDialog_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void StockPriceSelectDialog_Load(object sender, System.EventArgs e) {
		
		}
	}
}
