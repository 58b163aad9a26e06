/*
 * Builds the main window in code: a tab control holding the chart tab, a status strip with a
 * stretching hint label, a menu strip and a tray icon. All of these are exposed as properties for
 * the controller to fill and drive. The constructor reports progress through the optional notify
 * callback before building anything. The file also defines the tray notice kinds and the pages of
 * the system settings screen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace jp.co.lordario.Dratanor.App.Core.Forms
{
	/// <summary>
	/// メインウィンドウ。メニュー、チャートのタブ、ヒント表示、トレイアイコンを持つ。
	/// チャート本体は MainChartDialogControler が ChartTab に入れる。
	/// </summary>
	public class MainChartForm : Form
	{
		private MenuStrip _menu;
		private TabControl _tab;
		private TabPage _chartTab;
		private StatusStrip _status;
		private ToolStripStatusLabel _hintLabel;
		private NotifyIcon _notifyIcon;

		public MainChartForm(NotifyMessageEventHandler notify)
		{
			// notify may be null, in which case no progress message is sent.
			if (notify != null) notify(this, "画面を作成しています...");
			_menu = new MenuStrip();
			_tab = new TabControl();
			_chartTab = new TabPage("チャート");
			_status = new StatusStrip();
			_hintLabel = new ToolStripStatusLabel();
			_notifyIcon = new NotifyIcon();

			SuspendLayout();
			_tab.Dock = DockStyle.Fill;
			_tab.TabPages.Add(_chartTab);
			// チャートは表示前に初期化して描くので、タブのハンドルがまだないうちもチャートのタブをタブの大きさに合わせる
			_tab.Resize += delegate(object sender, EventArgs e)
			{
				if (!_tab.IsHandleCreated) _chartTab.Bounds = _tab.DisplayRectangle;
			};
			// Spring lets the hint label take all spare width of the status strip.
			_hintLabel.Spring = true;
			_hintLabel.TextAlign = ContentAlignment.MiddleLeft;
			_status.Items.Add(_hintLabel);
			_notifyIcon.Icon = SystemIcons.Application;
			_notifyIcon.Text = "急騰予知";

			// The menu, added last, docks first at the top, and the status strip then docks at the
			// bottom, before the tab fills what is left.
			Controls.Add(_tab);
			Controls.Add(_status);
			Controls.Add(_menu);
			MainMenuStrip = _menu;
			Text = "急騰予知";
			StartPosition = FormStartPosition.CenterScreen;
			ResumeLayout(false);
			// Layout was suspended while the controls were added, so it is applied once here.
			PerformLayout();
		}

		/// <summary>チャートとWebページを並べるタブ</summary>
		public TabControl Tab
		{
			get { return _tab; }
		}

		/// <summary>チャートを表示するタブページ</summary>
		public TabPage ChartTab
		{
			get { return _chartTab; }
		}

		/// <summary>ヒントを表示するラベル</summary>
		public ToolStripStatusLabel HintLabel
		{
			get { return _hintLabel; }
		}

		/// <summary>タスクトレイのアイコン</summary>
		public NotifyIcon NotifyIcon
		{
			get { return _notifyIcon; }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Hiding the icon before disposing takes it out of the tray at once, instead of
				// leaving it until the mouse passes over it.
				_notifyIcon.Visible = false;
				_notifyIcon.Dispose();
			}
			base.Dispose(disposing);
		}
	}

	/// <summary>トレイアイコンの通知の種類(NotifyIcon.Tag)</summary>
	public enum NotifyMessageType
	{
		MailMagazine,
		DataUpdated
	}

	/// <summary>システム設定画面のページ</summary>
	public enum SystemSettingType
	{
		Base,
		MoveAverageDay,
		MoveAverageWeek,
		MoveAverageMonth,
		MLine,
		RiverLine,
		ActiveBuy,
		BalanceBuy,
		StepTradeLine
	}
}
