namespace jp.co.lordario.Stock.UI
{
    partial class BrandSearchDialog
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private BrandTextBox BrandTextBox;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button ExitButton;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.BrandTextBox = new jp.co.lordario.Stock.UI.BrandTextBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.ExitButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // BrandTextBox
            // 
            this.BrandTextBox.BrandDictionary = null;
            this.BrandTextBox.Enabled = false;
            this.BrandTextBox.Location = new System.Drawing.Point(12, 14);
            this.BrandTextBox.Name = "BrandTextBox";
            this.BrandTextBox.SelectedBrand = null;
            this.BrandTextBox.Size = new System.Drawing.Size(176, 19);
            this.BrandTextBox.TabIndex = 0;
            this.BrandTextBox.UseHistory = false;
            this.BrandTextBox.UseSelectDialog = true;
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(217, 12);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "OK";
            // 
            // ExitButton
            // 
            this.ExitButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ExitButton.Location = new System.Drawing.Point(298, 12);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(75, 23);
            this.ExitButton.TabIndex = 2;
            this.ExitButton.Text = "キャンセル";
            // 
            // BrandSearchDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ExitButton;
            this.ClientSize = new System.Drawing.Size(389, 45);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.BrandTextBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BrandSearchDialog";
            this.Text = "銘柄検索";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
