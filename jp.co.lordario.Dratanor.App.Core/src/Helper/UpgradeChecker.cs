/*
 * Checks for a newer application version in the background. Execute starts ExecuteInternal on a
 * thread-pool thread through MethodInvoker.BeginInvoke, and Complete ends that call.
 * ExecuteInternal reads the running executable's version, gives it to an UpdateControler,
 * subscribes to that controller's events and runs it with the owner window. BeforeInstall and
 * UpdateFound are forwarded as RequireMainWindowClose and AtNewVersionFound. UpdateNotFound shows
 * a "no new version" message unless silent mode is on.
 */
using System;
using System.Windows.Forms;
using System.Runtime.Remoting.Messaging;
using jp.co.lordario.Dratanor.App.UpgradeUtil;
using System.Reflection;


namespace jp.co.lordario.Dratanor.App.Core.Helper
{
	/// <summary>
	/// UpdateChecker の概要の説明です。
	/// </summary>
	public class UpgradeChecker
	{
        #region イベント
        /// <summary>
        /// 新しいバージョンが見つかったことを通知するイベント
        /// </summary>
		public event EventHandler AtNewVersionFound;

        /// <summary>
        /// 自分が起動している場合にそれを終了する必要があることを通知するイベント
        /// </summary>
        public event EventHandler RequireMainWindowClose;
        #endregion

        #region フィールド
        /// <summary>
        /// 所有者
        /// </summary>
        private IWin32Window _owner;

        /// <summary>
        /// サイレントモードかどうかを示す値
        /// </summary>
        private bool _silentMode;
	    #endregion
	    
        #region 初期化
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="owner">所有者</param>
        /// <param name="silentMode">サイレントモードかどうか</param>
        public UpgradeChecker(IWin32Window owner, bool silentMode)
		{
            // owner is not checked and may be null; it is passed on to the controller and the
            // message box.
            _owner = owner;
            // The value is set through the property, which is the same field its public setter
            // writes later.
            this.SilentMode = silentMode;
        }
        #endregion
        #region メソッド
        /// <summary>
        /// 現在のアセンブリのバージョンを取得します
        /// </summary>
        /// <returns>現在のアセンブリのバージョン</returns>
		private Version GetSelVersion()
		{   		
            // The version comes from the executable's assembly, not from the assembly this class
            // lives in.
            Assembly ass = Assembly.LoadFrom(Application.ExecutablePath);
            return ass.GetName().Version;
        }

        /// <summary>
        /// 実際の処理を実行します
        /// </summary>
        private void ExecuteInternal()
        {
            try
            {
                // 自身のversion取得
                Version now = this.GetSelVersion();

                // アップグレードコントローラのインスタンスを生成
                UpdateControler con = new UpdateControler(now);
                con.BeforeInstall += new EventHandler(this.con_BeforeInstall);
                con.UpdateFound += new EventHandler(this.con_UpdateFound);
                // UpdateNotFound is subscribed only when not silent. The handler checks again
                // because SilentMode can change during the run.
                if (this.SilentMode == false)
                {
                    con.UpdateNotFound += new EventHandler(this.con_UpdateNotFound);
                }
                // 処理実行
                con.Execute(_owner);
            }
            catch (Exception ex)
            {
                // Any failure is shown without an owner, from the background thread.
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// 非同期処理の完了時に呼び出されます
        /// </summary>
        /// <param name="ar">非同期操作の状態</param>
        private void Complete(IAsyncResult ar)
        {
            try
            {
                // Delegate BeginInvoke returns an AsyncResult, and its AsyncDelegate is the
                // invoker created in Execute.
                AsyncResult result = (AsyncResult)ar;
                ((MethodInvoker)result.AsyncDelegate).EndInvoke(ar);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// バージョンチェック処理を非同期に実行します。
        /// </summary>
        public void Execute()
        {
            MethodInvoker v = new MethodInvoker(this.ExecuteInternal);
            // No state is passed because Complete recovers the delegate from the AsyncResult.
            v.BeginInvoke(new AsyncCallback(this.Complete), null);
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// サイレントモードかどうかを取得/設定します
        /// </summary>
        public bool SilentMode
        {
            get { return _silentMode; }
            set { _silentMode = value; }
        }
        #endregion

        #region イベントハンドラ
        /// <summary>
        /// インストール前のハンドラです
        /// </summary>
        /// <param name="sender">イベントの照会元</param>
        /// <param name="e">イベント引数</param>
        private void con_BeforeInstall(object sender, EventArgs e)
        {
            // The controller's arguments are forwarded unchanged, with this checker as the sender.
            if (this.RequireMainWindowClose != null)
                this.RequireMainWindowClose(this, e);
        }
        /// <summary>
        /// 最新バージョンがあった時のデリゲートです
        /// </summary>
        private void con_UpdateFound(object sender, EventArgs e)
        {
            // With no subscriber, a found update is not reported anywhere.
            if (this.AtNewVersionFound != null)
                AtNewVersionFound(this, e);
        }
        /// <summary>
        /// 最新バージョンがない時のハンドラです
        /// </summary>
        /// <param name="sender">イベントの照会元</param>
        /// <param name="e">イベント引数</param>
        private void con_UpdateNotFound(object sender, EventArgs e)
        {
            // Silent mode is read at the moment of the event, not when the handler was attached.
            if (this.SilentMode == true) return;

            // The message is owned by the constructor's owner window.
            MessageBoxService.ShowInfomationMessage(
                _owner, 
                "新しいバージョンはありません。");
        }
        #endregion
    }
}
