namespace jp.co.lordario.Dratanor.App.UpgradeUtil
{
    public class UpdateDetailInfoDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UpdateDetailInfoDialog()
        {
            InitializeComponent();
        }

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
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.linkExecute = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // richTextBox1
            // 
            this.richTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBox1.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.richTextBox1.Location = new System.Drawing.Point(8, 8);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(450, 264);
            this.richTextBox1.TabIndex = 0;
            this.richTextBox1.Text = "";
            // 
            // linkExecute
            // 
            this.linkExecute.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.linkExecute.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.linkExecute.Location = new System.Drawing.Point(0, 273);
            this.linkExecute.Name = "linkExecute";
            this.linkExecute.Size = new System.Drawing.Size(466, 23);
            this.linkExecute.TabIndex = 1;
            this.linkExecute.TabStop = true;
            this.linkExecute.Text = "ここをクリックするとアップグレードを開始します。";
            this.linkExecute.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // UpdateDetailInfoDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(466, 296);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.linkExecute);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "UpdateDetailInfoDialog";
            this.Text = "アップデート・ダイアログ";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.LinkLabel linkExecute;
        public System.Windows.Forms.LinkLabel ExecuteButton
        {
            get { return linkExecute; }
        }
        public System.Windows.Forms.RichTextBox UpdateTextBox
        {
            get { return richTextBox1; }
        }
    }
}
