/*
 * Starts three background checks for the main chart controller: a silent upgrade check, a
 * new-information check, and a check for newer daily stock data. The two checkers report through
 * events. ShowBalloon moves those reports onto the main form's thread and tags the tray icon with
 * the kind of notice. When the main form closes, static Canceled flags are set on both checker
 * classes, which stops them through the class rather than per instance.
 */
using System;
using System.Windows.Forms;
using jp.co.lordario.Stock;
using jp.co.lordario.Dratanor.App.Core.Helper;

namespace jp.co.lordario.Dratanor.App.Core.Forms
{
	/// <summary>
	/// 起動後のバックグラウンド処理: プログラム更新の確認(サイレント)、メールマガジンの新着確認、
	/// 株価データの更新確認。新着はトレイアイコンのバルーンで知らせる(クリック時の処理は NotifyIcon.Tag で決まる)。
	/// </summary>
	public class BackgroundUtil
	{
		private MainChartDialogControler _controler;

		public BackgroundUtil(MainChartDialogControler controler)
		{
			if (controler == null) { throw new ArgumentNullException("controler"); }
			_controler = controler;
		}

		/// <summary>バックグラウンド処理を開始する。メインウィンドウが閉じたら止める。</summary>
		public void Execute()
		{
			_controler.Model.CheckUpgrade(true);

			NewInformationChecker mailChecker = new NewInformationChecker();
			mailChecker.NewInfoRecieved += new NewInformationChecker.MailInfoEventHandler(MailChecker_NewInfoRecieved);
			mailChecker.Check();

			IStockDataFactory fac = FactoryUtil.StockDataFactory;
			WebDataUpdateChecker dataChecker = new WebDataUpdateChecker(fac);
			dataChecker.NewDataFound += new EventHandler(DataChecker_NewDataFound);
			// The last stored daily date is passed in, so the checker compares the web data
			// against what is already held locally.
			dataChecker.Check(fac.GetLastDate(StockDataType.Day));

			// The flags are static, so setting them reaches these local checker objects even
			// though no reference to them is kept.
			_controler.MainForm.Closed += delegate(object sender, EventArgs e)
			{
				NewInformationChecker.Canceled = true;
				WebDataUpdateChecker.Canceled = true;
			};
		}

		private void MailChecker_NewInfoRecieved(object sender, NewInformationChecker.MailInfoEventArgs e)
		{
			ShowBalloon(NotifyMessageType.MailMagazine, "メールマガジン", e.MailInfo.Title + "\r\nクリックすると表示します。");
		}

		private void DataChecker_NewDataFound(object sender, EventArgs e)
		{
			ShowBalloon(NotifyMessageType.DataUpdated, "株価データ更新", "新しい株価データがあります。\r\nクリックすると再起動して読み込みます。");
		}

		/// <summary>作業スレッドから呼ばれるので、UIスレッドに移してバルーンを出す。</summary>
		private void ShowBalloon(NotifyMessageType type, string title, string text)
		{
			MainChartForm form = _controler.MainForm;
			// If the form is already disposed, the notice is dropped; otherwise BeginInvoke queues
			// the work and returns without waiting.
			if (form.IsDisposed) { return; }
			form.BeginInvoke(new MethodInvoker(delegate
			{
				form.NotifyIcon.Tag = type;
				form.NotifyIcon.BalloonTipTitle = title;
				form.NotifyIcon.BalloonTipText = text;
				form.NotifyIcon.Visible = true;
				// The display time is a TimeSpan in the user settings and is converted to
				// milliseconds; for example, 10 seconds becomes 10000.
				form.NotifyIcon.ShowBalloonTip((int)Properties.Settings.Default.NotifyIconBalloonTipTime.TotalMilliseconds);
			}));
		}
	}
}
