/*
 * A small fixed dialog for picking one brand through a brand text box, whose dictionary is passed
 * straight through the BrandDictionary property. OK is enabled only while the text box reports a
 * non-null brand. Both buttons close the dialog with their own DialogResult, after which
 * SelectedBrand returns the text box's current choice.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace jp.co.lordario.Dratanor.App.Core.Forms
{
    public class BrandSelectDialog : Form
    {
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private jp.co.lordario.Stock.UI.BrandTextBox txtBrand;
        private System.ComponentModel.Container components = null;

        public BrandSelectDialog()
        {
            InitializeComponent();

            StartPosition = FormStartPosition.CenterParent;

            // Starts disabled; txtBrand_SelectedBrandChanged enables it once a brand is chosen.
            btnOK.Enabled = false;
            txtBrand.SelectedBrandChanged += new jp.co.lordario.Stock.UI.BrandTextBox.BrandChangedEventHandler(txtBrand_SelectedBrandChanged);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
     
        public jp.co.lordario.Stock.IBrandDictionary BrandDictionary
        {
            get { return txtBrand.BrandDictionary; }
            set { txtBrand.BrandDictionary = value; }
        }

        public jp.co.lordario.Stock.Brand SelectedBrand
        {
            get { return txtBrand.SelectedBrand; }
        }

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

        void txtBrand_SelectedBrandChanged(object sender, jp.co.lordario.Stock.Brand brand)
        {
            btnOK.Enabled = (brand != null);
        }
    }
}
