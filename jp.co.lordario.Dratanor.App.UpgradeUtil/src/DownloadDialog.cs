/*
 * Shows a modal progress dialog while an update file is fetched on a thread-pool thread. Execute
 * hooks Load to start ExecuteDownload in the background, then blocks in ShowDialog.
 * ExecuteDownload runs a Downloader, and dl_Downloading moves its progress events back to the UI
 * thread. When the background call ends, DownloadComplete moves to the UI thread, reports any
 * failure, clears _isDownloading and closes the form. The _isDownloading flag is shared by the
 * worker and the UI thread, and it decides whether DownloadDialog_Closing asks the user before
 * closing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;

using jp.co.lordario.Dratanor.App.UpgradeUtil.ws.Update;


namespace jp.co.lordario.Dratanor.App.UpgradeUtil
{
	/// <summary>
	/// DownloadDialog の概要の説明です。
	/// </summary>
	public class DownloadDialog : System.Windows.Forms.Form
    {
        #region ﾌﾟﾛﾊﾟﾃｨ、ﾌｨｰﾙﾄﾞ

        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblCount;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Set on the worker thread just before a download begins and cleared in DownloadComplete;
        /// while it is true, any attempt to close the dialog first asks for confirmation.
        /// </summary>
        private bool _isDownloading = false;
        #endregion

        #region ctors

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DownloadDialog()
        {            
            InitializeComponent();

            // Every close goes through DownloadDialog_Closing, whether the user starts it or
            // DownloadComplete calls Close.
            this.Closing += new CancelEventHandler(DownloadDialog_Closing);
        }

        #endregion

        #region private ﾒｿｯﾄﾞ
        
        /// <summary>
        /// ダウンロード実行メソッド
        /// </summary>
        /// <param name="updateInfo"></param>
        /// <param name="dest"></param>
        private void ExecuteDownload(UpdateInfo_v3 updateInfo, string dest)
        {            
            // For the WEB file type nothing is fetched and the flag stays false, so the callback
            // still closes the dialog, and no prompt appears.
            if (updateInfo.FileType != FileType.WEB)
            {                
                Downloader dl = new Downloader();
                // Subscribed before Download because Download blocks and raises its progress
                // events while it runs.
                dl.Downloading += new Downloader.DownloadEventHandler(dl_Downloading);
                // Set before the blocking call, so a close attempted at any point during the
                // transfer is confirmed first.
                _isDownloading = true;
                dl.Download(updateInfo.DownloadFileUrl, dest);
            }
        }

        /// <summary>
        /// ダウンロード処理の終了通知メソッド
        /// </summary>
        /// <param name="ar"></param>
        private void DownloadComplete(IAsyncResult ar)
        {
            // The callback runs on the thread-pool thread that ran ExecuteDownload, so the form
            // must be reached through Invoke.
            if (this.InvokeRequired)
            {
                // A dialog that the user already closed (download stopped) has no window to call.
                if (this.IsHandleCreated)
                {
                    // Runs this same method again on the UI thread with the same IAsyncResult,
                    // where InvokeRequired is false.
                    this.Invoke(new AsyncCallback(DownloadComplete), new object[] { ar });
                }
                return;
            }

            try
            {
                // The state is the delegate that Execute passed as the last BeginInvoke argument.
                DownloadDelegate dd = ar.AsyncState as DownloadDelegate;
                if (dd != null)
                {
                    // EndInvoke ends the background call and rethrows any exception from
                    // ExecuteDownload, such as the one Downloader raises on failure, so the catch
                    // below handles it on the UI thread.
                    dd.EndInvoke(ar);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }

            // Cleared before Close so that DownloadDialog_Closing lets a finished or failed
            // download close without asking.
            _isDownloading = false;
            this.Close();
        }

        #endregion

        #region Dispose

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components is released only on an explicit Dispose, not during finalization.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #endregion

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblCount = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(9, 33);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(296, 24);
            this.progressBar1.TabIndex = 2;
            // 
            // lblCount
            // 
            this.lblCount.AutoSize = true;
            this.lblCount.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblCount.Location = new System.Drawing.Point(117, 65);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(80, 15);
            this.lblCount.TabIndex = 3;
            this.lblCount.Text = "00000 / 00000";
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label1.Location = new System.Drawing.Point(9, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(296, 23);
            this.label1.TabIndex = 4;
            this.label1.Text = "アップデートファイルをダウンロードしています...";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // DownloadDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(314, 88);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblCount);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DownloadDialog";
            this.Text = "急騰予知アップテート";
            this.ResumeLayout(false);

        }
        #endregion

        #region public ﾒｿｯﾄﾞ

        /// <summary>
        /// アップデート情報を与えて、ファイルのダウンロードを行う
        /// </summary>
        /// <param name="ui">アップデート情報</param>
        /// <param name="dest">ファイル保存場所</param>
        public void Execute(UpdateInfo_v3 ui, string dest)
        {            
            // The same delegate is passed as the async state so that DownloadComplete can read it
            // back and call EndInvoke on it.
            DownloadDelegate dd = new DownloadDelegate(ExecuteDownload);
            // ダウンロードはダイアログの表示時に開始する(終了通知の Close が表示前に来ないように)
            this.Load += delegate { dd.BeginInvoke(ui, dest, new AsyncCallback(DownloadComplete), dd); };
            // Blocks until the dialog closes, either when DownloadComplete calls Close or when the
            // user confirms leaving.
            this.ShowDialog();
        }

        #endregion        

        #region event

        /// <summary>
        /// デリゲートクラス
        /// </summary>
        private delegate void DownloadDelegate(UpdateInfo_v3 updateInfo, string dest);

        /// <summary>
        /// ダウンロード中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dl_Downloading(object sender, Downloader.DownloadEventArgs e)
        {
            // Progress is raised on the worker thread inside Downloader, so the update is sent
            // over to the UI thread.
            if (this.InvokeRequired)
            {
                Downloader.DownloadEventHandler deh = new Downloader.DownloadEventHandler(dl_Downloading);
                // Invoke waits until the UI thread has applied the update, so the worker reads no
                // more data until the bar and label are redrawn.
                this.Invoke(deh, new object[] { sender, e });
                return;
            }

            // Maximum is set before Value, so Value is never assigned above a previous, smaller
            // Maximum.
            progressBar1.Maximum = (int)e.ContentLength;
            progressBar1.Value = (int)e.CurrentLength;
            // Shows kilobytes using integer division; 1,048,576 of 2,500,000 bytes reads as 1,024
            // / 2,441.
            lblCount.Text = string.Format("{0:N0} / {1:N0}", e.CurrentLength/1024, e.ContentLength/1024);
        }

        /// <summary>
        /// ダウンロード中断の確認
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DownloadDialog_Closing(object sender, CancelEventArgs e)
        {            
            // Outside a download the close goes ahead with no question.
            if (!_isDownloading) return;

            DialogResult dr;
            // The message box is owned by this dialog, so it stays on top of the dialog until it
            // is answered.
            dr = MessageBox.Show(this, "ダウンロードを中止して終了します。 よろしいですか?", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dr == DialogResult.No)
            {
                // Cancelling keeps the dialog open, and the background download keeps running.
                e.Cancel = true;
            }
        }

        #endregion
    }
}
