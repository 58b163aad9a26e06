/*
 * Modal one-line text prompt: Message sets the label above a TextBox, and InputText seeds the box
 * and reads it back. OK and Cancel close the form through the buttons' DialogResult, and Enter and
 * Esc reach them through AcceptButton and CancelButton. Cancel leaves whatever was typed in
 * InputText, so callers must check the dialog result before using it. No window title is set here.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace jp.co.lordario.UI
{
	/// <summary>
	/// 一行の文字列を入力するダイアログです。同じインスタンスを再表示すると、入力した文字列が残ります。
	/// </summary>
	public class InputDialog : Form
	{
		private Label lblMessage;
		private TextBox txtInput;
		private Button btnOK;
		private Button btnCancel;

		public InputDialog()
		{
			this.lblMessage = new Label();
			this.txtInput = new TextBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();

			this.lblMessage.Location = new Point(8, 8);
			// A fixed 304x36 box: longer messages are cut off, and the dialog does not grow to fit
			// them.
			this.lblMessage.Size = new Size(304, 36);
			this.txtInput.Location = new Point(8, 48);
			this.txtInput.Size = new Size(304, 19);
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new Point(156, 76);
			this.btnOK.Text = "OK";
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(237, 76);
			this.btnCancel.Text = "キャンセル";

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(320, 108);
			this.Controls.AddRange(new Control[] { this.lblMessage, this.txtInput, this.btnOK, this.btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
		}

		/// <summary>入力を促す文言です。</summary>
		public string Message
		{
			get { return lblMessage.Text; }
			set { lblMessage.Text = value; }
		}

		/// <summary>入力欄の文字列です。表示前に初期値を入れ、OK の後に結果を読みます。</summary>
		public string InputText
		{
			get { return txtInput.Text; }
			set { txtInput.Text = value; }
		}
	}
}
