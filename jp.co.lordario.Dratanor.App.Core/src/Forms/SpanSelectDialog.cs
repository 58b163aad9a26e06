/*
 * Lets the user pick a start and an end date. The caller can limit both pickers with SetEnableSpan
 * and preset them through SelectedSpan. It then shows the form modally and reads SelectedSpan
 * after OK. The OK button closes the form through its designer DialogResult, but the Click handler
 * first checks the order of the dates.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using jp.co.lordario;

namespace jp.co.lordario.Dratanor.App.Core.Forms
{
    /// <summary>
    /// 期間選択ダイアログ
    /// </summary>
    public class SpanSelectDialog : System.Windows.Forms.Form
    {
        private System.Windows.Forms.DateTimePicker pickStart;
        private System.Windows.Forms.DateTimePicker pickEnd;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.Container components = null;

        public SpanSelectDialog()
        {
            InitializeComponent();
            // A button sets the form's DialogResult to its own value before raising Click, so this
            // handler can still cancel the close.
            btnOK.Click += new EventHandler(btnOK_Click);
            
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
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

        private void ValidateSpan() {
            // Only the date parts are compared, so picking the same day for both passes, while a
            // start one day after the end throws.
            if (pickStart.Value.Date > pickEnd.Value.Date) {
                throw new InvalidOperationException("開始日は終了日以前を指定してください。");
            }
        }

        public DateSpan SelectedSpan {
            // Time parts are dropped, so the span holds whole days.
            get { return new DateSpan(pickStart.Value.Date, pickEnd.Value.Date); }
            set {
                pickStart.Value = value.Start;
                pickEnd.Value = value.End;
            }
        }

        /// <summary>
        /// Both pickers get the same minimum and maximum, so either can range over the whole
        /// allowed span; start before end is checked only on OK.
        /// </summary>
        public void SetEnableSpan(DateSpan span) {
            pickStart.MinDate = span.Start;
            pickEnd.MinDate = span.Start;
            pickStart.MaxDate = span.End;
            pickEnd.MaxDate = span.End;
        }
        
        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.pickStart = new System.Windows.Forms.DateTimePicker();
            this.pickEnd = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // pickStart
            // 
            this.pickStart.Location = new System.Drawing.Point(8, 16);
            this.pickStart.Name = "pickStart";
            this.pickStart.Size = new System.Drawing.Size(112, 19);
            this.pickStart.TabIndex = 0;
            // 
            // pickEnd
            // 
            this.pickEnd.Location = new System.Drawing.Point(138, 16);
            this.pickEnd.Name = "pickEnd";
            this.pickEnd.Size = new System.Drawing.Size(112, 19);
            this.pickEnd.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(120, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 15);
            this.label1.TabIndex = 1;
            this.label1.Text = "～";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnOK.Location = new System.Drawing.Point(93, 48);
            this.btnOK.Name = "btnOK";
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Location = new System.Drawing.Point(173, 48);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "キャンセル";
            // 
            // SpanSelectDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(256, 78);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pickStart);
            this.Controls.Add(this.pickEnd);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SpanSelectDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "期間選択";
            this.ResumeLayout(false);

        }
		#endregion

        private void btnOK_Click(object sender, EventArgs e)
        {
            try {
                ValidateSpan();
            } catch (Exception ex) {
                MessageBoxService.ShowErrorMessage(this, ex);
                // Resetting to None overrides the OK result, so the dialog stays open for the user
                // to correct the dates.
                this.DialogResult = DialogResult.None;
            }
        }
    }
}
