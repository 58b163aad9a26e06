/*
 * A window with a full-size browser whose position and size are read from the user settings and
 * written back on close.
 */
using System;
using System.Windows.Forms;

namespace jp.co.lordario.Dratanor.App.Core.Forms
{
	/// <summary>
	/// Webページを別ウィンドウで表示する。位置と大きさはユーザー設定に保存する。
	/// </summary>
	public class WebBrowserDialog : Form
	{
		private WebBrowser _browser;

		public WebBrowserDialog()
		{
			_browser = new WebBrowser();
			_browser.Dock = DockStyle.Fill;
			Controls.Add(_browser);
			// Manual start position is needed, or the saved Location would be ignored.
			StartPosition = FormStartPosition.Manual;
			Location = Properties.Settings.Default.BrowserWindowLocation;
			Size = Properties.Settings.Default.BrowserWindowSize;
		}

		/// <summary>表示するページのURL</summary>
		public string Url
		{
			set { _browser.Navigate(value); }
		}

		protected override void OnClosed(EventArgs e)
		{
			// Only normal-state bounds are stored, so closing while maximized or minimized keeps
			// the last restored geometry.
			if (WindowState == FormWindowState.Normal)
			{
				Properties.Settings.Default.BrowserWindowLocation = Location;
				Properties.Settings.Default.BrowserWindowSize = Size;
			}
			base.OnClosed(e);
		}
	}
}
