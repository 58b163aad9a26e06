/*
 * A fixed-size about box showing the application name and the executable's major and minor file
 * version. It has one OK button that both Enter and Esc trigger.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace jp.co.lordario.Dratanor.App.Core.Forms
{
	/// <summary>バージョン情報ダイアログ</summary>
	public class AboutDialog : Form
	{
		public AboutDialog()
		{
			FileVersionInfo ver = FileVersionInfo.GetVersionInfo(Application.ExecutablePath);
			Label label = new Label();
			label.Text = string.Format("急騰予知\r\n\r\nバージョン {0}.{1}", ver.FileMajorPart, ver.FileMinorPart);
			label.SetBounds(12, 12, 260, 60);
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(197, 80, 75, 23);

			Controls.AddRange(new Control[] { label, ok });
			// The same button serves as accept and cancel, so any way of closing returns
			// DialogResult.OK.
			AcceptButton = CancelButton = ok;
			Text = "バージョン情報";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size(284, 115);
		}
	}
}
