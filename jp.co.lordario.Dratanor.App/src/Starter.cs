using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using jp.co.lordario.Dratanor.App.Core;
using jp.co.lordario.Dratanor.App.Core.Config;
using jp.co.lordario.Dratanor.App.Core.Forms;

namespace jp.co.lordario.Dratanor.App {
	/// <summary>
	/// Entry point: allows a single running copy, logs in behind the splash screen, runs the main
	/// chart window, then saves its bounds and restarts if asked.
	/// </summary>
	public class Starter {
		[STAThread]
		public static void Main() {
			Application.EnableVisualStyles();
			// No WinForms SynchronizationContext: a form shown on a pool thread (the update notice) would leave
			// it there, and under Mono a web-service call resumed on that thread waits out its timeout.
			WindowsFormsSynchronizationContext.AutoInstall=false;
			AppDomain.CurrentDomain.UnhandledException+=new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
			MainChartDialogControler mcdc=null;
			// A named mutex shared by every copy; the one that acquires it keeps it until exit, or until it restarts itself.
			Mutex m=new Mutex(false,"yochi");
			try {
				// Zero timeout: a second copy fails at once and shows this message instead of
				// waiting.
				if(!RunCheck(m)) throw new Exception("すでに別の急騰予知が起動しています。");
				WriteStartUpPath();
				using(SplashDialog dialog=new SplashDialog()) {
					dialog.Show();
					dialog.Refresh();
					dialog.TopMost=true;
					dialog.NotifiedMessage(dialog,"ログイン中...");
					// A failed or cancelled login ends here, with the mutex released by the
					// finally block.
					if(!DoLogin(dialog)) return;
					dialog.Activate();
					MainChartForm mcf=new MainChartForm(dialog.NotifiedMessage);
					mcdc=new MainChartDialogControler(mcf);
					// Initialization progress keeps reaching the splash screen until it is
					// disposed.
					mcdc.InitProcessChanged+=new NotifyMessageEventHandler(dialog.NotifiedMessage);
					new WindowConfig().SetMainWindowBounds(mcdc.MainForm);
					mcdc.Start();
				}
				Application.Run(mcdc.MainForm);
				// Runs only after the main window closes, so its final bounds are saved.
				new WindowConfig().SaveMainWindowBounds(mcdc.MainForm);
				if(mcdc.RestartFlag) {
					// This process releases the mutex before the new process is started.
					m.ReleaseMutex();
					Process.Start(Application.ExecutablePath);
				}
			} catch(Exception ex) {
				MessageBoxService.ShowErrorMessage(null,ex);
				m.Close();
			} finally {
				if(m!=null) m.Close();
			}
			
		}
		private static void WriteStartUpPath() {
			RegistryManager rm=new RegistryManager();
			rm.MainModulePath=Application.ExecutablePath;
		}
		private static bool RunCheck(Mutex m) {
			return (m.WaitOne(0,false));
		}
		private static bool DoLogin(IWin32Window window) {
			LoginManager lm=new LoginManager(window);
			UserInfo ul=lm.GetUserInfo();
			if(lm.Login(ul,true)) {
				lm.SaveUserInfo(ul);
				return true;
			}
			return false;
		}
		private static void CurrentDomain_UnhandledException(object sender,UnhandledExceptionEventArgs e) {
			MessageBox.Show(e.ExceptionObject.ToString());
		}
	}
}
