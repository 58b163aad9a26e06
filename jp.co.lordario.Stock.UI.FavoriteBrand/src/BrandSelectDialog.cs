/*
 * A small modal dialog in which the user picks one brand in a BrandTextBox and confirms with OK or
 * Cancel. The caller sets BrandDictionary before showing it and reads SelectedBrand after it
 * closes with OK. The OK button stays disabled until the text box reports a non-null brand, so the
 * dialog can only be confirmed with a brand selected. Both buttons carry a DialogResult, so
 * clicking either one closes the dialog with that result.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using jp.co.lordario.Stock;
using jp.co.lordario.UI;

namespace jp.co.lordario.Stock.UI.FavoriteBrandControls
{
	/// <summary>
	/// BrandSelectDialog の概要の説明です。
	/// </summary>
	public class BrandSelectDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private jp.co.lordario.Stock.UI.BrandTextBox txtBrand;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public BrandSelectDialog()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			this.StartPosition = FormStartPosition.CenterParent;
			// Starts disabled because no brand is selected yet; txtBrand_SelectedBrandChanged
			// turns it on and off after this.
			btnOK.Enabled = false;
			txtBrand.SelectedBrandChanged += 
				new BrandTextBox.BrandChangedEventHandler( txtBrand_SelectedBrandChanged );
		}

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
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

		#region Properties

		/// <summary>
		/// Passes straight through to the text box; InitializeComponent sets it to null, so the
		/// caller has to assign a dictionary before showing the dialog.
		/// </summary>
		public IBrandDictionary BrandDictionary
		{
			get
			{
				return txtBrand.BrandDictionary;
			}
			set
			{
				txtBrand.BrandDictionary = value;
			}
		}

		/// <summary>
		/// Read-only and taken live from the text box, so its value is only meaningful after the
		/// dialog has closed with OK.
		/// </summary>
		public Brand SelectedBrand
		{
			get
			{
				return txtBrand.SelectedBrand;
			}
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.txtBrand = new jp.co.lordario.Stock.UI.BrandTextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// txtBrand
			// 
		    this.txtBrand.BrandDictionary = null;
			this.txtBrand.Location = new System.Drawing.Point(8, 15);
			this.txtBrand.Name = "txtBrand";
		    this.txtBrand.SelectedBrand = null;
			this.txtBrand.Size = new System.Drawing.Size(184, 19);
			this.txtBrand.TabIndex = 0;
			this.txtBrand.Text = "";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(216, 13);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(296, 13);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "キャンセル";
			// 
			// BrandSelectDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(378, 48);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtBrand);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BrandSelectDialog";
			this.Text = "銘柄選択";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Enables OK exactly while a brand is selected; clearing the selection to null disables it
		/// again.
		/// </summary>
		private void txtBrand_SelectedBrandChanged( object sender, Brand brand )
		{
			btnOK.Enabled = ( brand != null );
		}
	}
}
