/*
 * A bottom-docked panel with an 18-pixel title label on top and one swappable helper control
 * filling the rest. The panel hides itself while no helper is set.
 */
using System;
using System.Windows.Forms;

namespace jp.co.lordario.Dratanor.App.Core.Controls
{
	/// <summary>
	/// 右パネルの詳細情報の下に、銘柄一覧などのヘルパーコントロールを題名付きで表示するコンテナ。
	/// </summary>
	public class HelperControlContainer : Panel
	{
		private Label _title;
		private Control _helperControl;

		public HelperControlContainer()
		{
			_title = new Label();
			_title.Dock = DockStyle.Top;
			_title.Height = 18;
			_title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			Controls.Add(_title);
			Dock = DockStyle.Bottom;
		}

		/// <summary>題名</summary>
		public string Title
		{
			get { return _title.Text; }
			set { _title.Text = value; }
		}

		/// <summary>
		/// 表示するヘルパーコントロール。設定すると前のものと入れ替えて表示する。
		/// </summary>
		public Control HelperControl
		{
			get { return _helperControl; }
			set
			{
				// The previous helper is only removed, not disposed, so the caller still owns it.
				if (_helperControl != null) { Controls.Remove(_helperControl); }
				_helperControl = value;
				if (_helperControl != null)
				{
					_helperControl.Dock = DockStyle.Fill;
					Controls.Add(_helperControl);
					// Bringing it to the front makes Fill docking lay it out after the title
					// label, so the label keeps its strip at the top.
					_helperControl.BringToFront();
				}
				// Assigning null hides the whole container, title included.
				Visible = _helperControl != null;
			}
		}
	}
}
