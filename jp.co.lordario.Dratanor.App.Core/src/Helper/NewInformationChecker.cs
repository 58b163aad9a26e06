/*
 * Two background helpers. NewInformationChecker.Check requires a subscriber, then runs Start on a
 * thread-pool thread through delegate BeginInvoke. Start waits two minutes, reads the last seen
 * mail number from the registry, and polls the mail web service every 30 minutes. When a higher
 * number arrives, it raises NewInfoRecieved once, stores that number and ends. Complete finishes
 * the asynchronous call. The static Canceled flag is shared by every instance.
 * DataFilleSizeChecker compares the size of a connection's database file with a configurable
 * limit. If the file is at or over the limit, it shows a message and then starts a compaction
 * program on that file.
 */
using System;
using System.Threading;
using System.Diagnostics;
using System.IO;
using System.Data.OleDb;
using System.Windows.Forms;
using jp.co.lordario.Dratanor.App.Core.Controls;
using jp.co.lordario.Dratanor.App.Core.Config;
using jp.co.lordario.Dratanor.App.Core.Forms;


namespace jp.co.lordario.Dratanor.App.Core.Helper
{
	/// <summary>
	/// NewInformationChecker の概要の説明です。
	/// </summary>
	public class NewInformationChecker
	{
        #region イベント

        /// <summary>
        /// 新しい情報があることを通知するイベントハンドラ
        /// </summary>
        public event MailInfoEventHandler NewInfoRecieved;



        #endregion

        #region フィールド

        /// <summary>
        /// 中止されたかどうか
        /// </summary>
        public static bool Canceled;



        #endregion      

        #region 初期化

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NewInformationChecker()
        {
          
        }
            #endregion

        #region event delegate
            /// <summary>
            /// 新しい情報があることを通知する
            /// </summary>
         public delegate void MailInfoEventHandler(object sender, MailInfoEventArgs e);
         #region MailInfoEventArgs
         /// <summary>
         /// メルマガ情報義応答情報
         /// </summary>
         public class MailInfoEventArgs : EventArgs
         {
             /// <summary>
             /// Carries the service result unchanged from Start to the event subscribers.
             /// </summary>
             private ws.MailService.MailInfo _mi;
             public MailInfoEventArgs(ws.MailService.MailInfo mi)
             {
                 _mi = mi;
             }

             /// <summary>
             /// 取得できたメルマガ情報配信
             /// </summary>
             public ws.MailService.MailInfo MailInfo
             {
                 get { return _mi; }
             }
         }

         #endregion

      #endregion
 
        #region メソッド
        /// <summary>
        /// 核となる処理データベースから前回取得した最新情報を取得し、WebServiceから最新情報を取得し、前回取得した情報より新しい場合はイベントを送る
        /// </summary>
         private void Start(object sender, EventArgs e)
        {
          	// Canceled is static, so starting any run clears a cancel request made for every other
          	// instance.
          	Canceled = false;
            // スタート時の負荷を下げるために、２分間開始を遅らせる。
            Thread.Sleep(120000);
            // The last number is read once per run. Each poll is compared with this value, not
            // with a refreshed one.
            int lastNumber = new RegistryManager().LastMailMagazineNumber;
            ws.MailService.MailService ms = new ws.MailService.MailService();
            ////開発用
            if (Util.MailInfoServiceUrl != null)
            {
                // When Util supplies a URL, it replaces the proxy's default endpoint for every
                // call in this run.
                ms.Url = Util.MailInfoServiceUrl;
            }
            do
            {
                // A null result or a number not above lastNumber counts as "nothing new" and leads
                // to the 30-minute wait. For example, with lastNumber 41, a result with No 41
                // waits, while No 42 is delivered.
                ws.MailService.MailInfo mi = ms.GetLatestMailInfo();
                if (mi != null && mi.No > lastNumber)
                {
                    // Breaking here skips the registry update, so the same item is reported again
                    // on a later run.
                    if (NewInfoRecieved == null || Canceled)
                        break;

                    // The event is raised on the thread-pool thread, so UI subscribers must
                    // marshal to their own thread.
                    NewInfoRecieved(this, new MailInfoEventArgs(mi));
                    // 次回チェック時に読み込まないために今回抽出した情報を登録する
                   	new RegistryManager().LastMailMagazineNumber = mi.No;
                    // The run ends after the first delivery, and no further polling happens until
                    // Check is called again.
                    return;
                }
                // データベースに次の情報が入るまで30分毎にチェックする
                Thread.Sleep(1000 * 60 * 30);
            } while (!Canceled);
        }
        /// <summary>
		/// バックグランド処理の完了時に呼び出されます
        /// </summary>
        private void Complete(IAsyncResult ias)
        {
            try
            {
                // AsyncState is the delegate that Check passed as state. The same instance is
                // needed for EndInvoke.
                EventHandler ent = ias.AsyncState as EventHandler;
                if (ent == null) return;
                // EndInvoke completes the call and rethrows any exception from Start, which the
                // catch below discards.
                ent.EndInvoke(ias);

            }
            catch (Exception)
            {
                // 例外は起こるが結果的に正常に動くので無視する
            }
          }
        /// <summary>
        /// 最新の情報をバックグランドでチェックする
        /// </summary>
		/// <exception cref="InvalidOperationException">NewInforanceRecieved未登録の状態だとイベント通知が出来ないため。</exception>
        public void Check()
        {
            // The check runs before the thread starts. Start checks again because subscribers may
            // be removed during the two-minute wait.
            if (NewInfoRecieved == null)
                throw new InvalidOperationException("イベントの通知先が登録されていません。");
             EventHandler ent = new EventHandler(this.Start);
            // ent is passed as the state object so that Complete can recover it for EndInvoke.
            ent.BeginInvoke(this, EventArgs.Empty, new AsyncCallback(this.Complete), ent);
        }
                #endregion
	}

    /// <summary>
	/// データベースのサイズチェックを行う
    /// </summary>
    public class DataFilleSizeChecker
    {
        /// <summary>
        /// 最大800MB（データベースファイルの正確なサイズは800MBではない）
        /// </summary>
        private const long MAX_SIZE = 819200000L;

        /// <summary>
        /// 表示先のウインドウフォーム
        /// </summary>
        private MainChartForm _mainForm;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mainForm">表示先のウインドウフォーム</param>
        public DataFilleSizeChecker(MainChartForm mainForm)
        {
            // The form is required because it owns the warning message box.
            if (mainForm == null)
                throw new ArgumentNullException("mainForm");

            _mainForm = mainForm;
        }

        /// <summary>
        /// 最大サイズを取得します。
        /// </summary>
        private long MaxSize
        {
            get
            {
                // The mdbMaxSize setting is in bytes. A missing setting falls back to MAX_SIZE.
                string v = System.Configuration.ConfigurationManager.AppSettings["mdbMaxSize"];
                if (v == null) 
                    return MAX_SIZE;

                try
                {
                    // long.Parse accepts a value such as "900000000". Any parse failure, including
                    // overflow, falls back to MAX_SIZE.
                    return long.Parse(v);
                }
                catch
                {
                    return MAX_SIZE;
                }
            }
        }

        /// <summary>
        /// データベースコンパクトのアプリケーション名を取得します。
        /// </summary>
        private string CompactAppPath
        {
            get
            {
                // The default is a bare file name, which Process.Start resolves relative to the
                // working directory or the search path.
                string path = System.Configuration.ConfigurationManager.AppSettings["mdbCompactAppPath"];
                if (path != null)
                    return path;
                else
                    return "DBCompact.exe";
            }
        }

        /// <summary>
        /// MDBのサイズをチェックし、最大サイズを超えている場合は、
        /// MessageBoxで通知し、データベースの圧縮を行う
        /// </summary>
        /// <param name="con">チェック対象のデータベースに対する接続</param>
        /// <exception cref="ArgumentNullException">conがnullです</exception>
        /// <exception cref="ArgumentException">指定された接続に対するMDBファイルが見つかりません。</exception>
        public void Check(OleDbConnection con)
        {
            if (con == null)
                throw new ArgumentNullException("con");

            // DataSource holds the database file path, and a relative path is checked against the
            // current directory.
            string file = con.DataSource;
            if (!File.Exists(file))
                throw new ArgumentException("指定された接続に対するMDBファイルが見つかりません。", "con");

            FileInfo info = new FileInfo(file);

            // サイズが最大サイズ以上の時
            if (info.Length >= this.MaxSize)
            {
                // The size is shown in units of 1,024,000 bytes with truncating division. For
                // example, 850,000,000 bytes appears as 830, and MAX_SIZE itself appears as 800.
                MessageBoxService.ShowInfomationMessage(
                    _mainForm,
                    string.Format(
                    "株価データファイルが{0}MB以上あります。 これ以上サイズが増えるとデータの追加ができなくなる可能性があります。株価データファイルの最適化を実行してください。｢OK｣をクリックすると最適化プログラムを起動します。",
                    (info.Length / 1024000L)));
                // The program starts after the message box is closed. The path is quoted so spaces
                // survive, and nothing waits for the program to exit.
                Process.Start(CompactAppPath, "\"" + info.FullName + "\"");
            }
        }
    }
}
