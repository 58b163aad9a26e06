/*
 * Checks for a newer program version and, if one exists, downloads and launches its update file.
 * Execute asks UpgradeChecker for update info and compares its NewVersion with the version given
 * to the constructor, then raises UpdateNotFound or UpdateFound. When the info has a detail URL,
 * the detail text is fetched through UpdateDetailInfoModel and shown in UpdateDetailInfoDialog,
 * and the download waits for a click on its ExecuteButton link. Otherwise a notice is shown and
 * the download starts at once. Both paths end in DownloadAndInstall, which reads the update info
 * that Execute stored in _ui.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

using jp.co.lordario.Dratanor.App.UpgradeUtil.ws.Update;
using Version = System.Version;

namespace jp.co.lordario.Dratanor.App.UpgradeUtil
{
    /// <summary>
    ///	アップデートが見つからない場合の例外
    /// </summary>
    public class UpdateNotFoundException : LordarioException
    {

        #region |//////// コンストラクタ ////////|
        /// 
        /// UpdateNotFoundException クラスのインスタンスを初期化します。
        /// 
        public UpdateNotFoundException() { }

        /// 
        /// UpdateNotFoundException クラスのインスタンスを初期化します。
        /// 
        /// message
        public UpdateNotFoundException(string message) : base(message) { }

        /// 
        /// UpdateNotFoundException クラスのインスタンスを初期化します。
        /// 
        /// message
        /// innerException
        public UpdateNotFoundException(string message, Exception innerException) : base(message, innerException) { }
        #endregion

    }

    public class UpdateControler
    {

        #region |//////// フィールド ////////|
        /// ビュー
        private UpdateDetailInfoDialog _view;
        /// モデル
        private UpdateDetailInfoModel _model;
        /// 現在のバージョン
        private Version _currentVer;
        /// アップデート情報
        private UpdateInfo_v3 _ui;
        #endregion

        #region |//////// イベント ////////|

        /// 
        /// インストーラ実行前イベント
        /// 
        /// 
        /// 第１引数：イベント発生元（UpdateControler）<br />
        /// 第２引数：EventArgs<br />
        /// 
        public event EventHandler BeforeInstall;

        /// 
        /// アップデート存在時イベント
        /// 
        public event EventHandler UpdateFound;


        /// 
        /// アップデート有りません
        ///	
        public event EventHandler UpdateNotFound;



        #endregion

        #region |//////// コンストラクタ ////////|
        /// 
        /// UpdateControler クラスのインスタンスを初期化します。
        /// 
        /// 現在のプログラムのバージョン
        public UpdateControler(Version curVer)
        {
            // The dialog is created once per controller, so the link handler is attached once and
            // each click works on the latest stored update info.
            _view = new UpdateDetailInfoDialog();
            _model = new UpdateDetailInfoModel();
            _currentVer = curVer;

            // ビュー初期化　※詳細ボタン押下時の処理
            this.View.ExecuteButton.LinkClicked += new LinkLabelLinkClickedEventHandler(ExecuteButton_LinkClicked);
        }
        #endregion

        #region |//////// プロパティ ////////|
        /// ビュー
        public UpdateDetailInfoDialog View
        {
            get { return _view; }
        }

        /// モデル
        public UpdateDetailInfoModel Model
        {
            get { return _model; }
        }

        /// 現在のバージョン
        public Version CurrentVersion
        {
            get { return _currentVer; }
        }

        /// アップデート情報
        private UpdateInfo_v3 UpdateInfo
        {
            get { return _ui; }
            // A null assignment is ignored, so _ui keeps any earlier value instead of being
            // cleared.
            set { if (value != null) _ui = value; }
        }
        #endregion

        #region |//////// メソッド ////////|
        /// 
        /// アップデートファイルをダウンロードする
        /// 
        /// アップデート情報
        /// 保存先
        /// ダウンロード成功時は true, それ以外は false.
        /// 
        private bool Download(UpdateInfo_v3 ui, string dest)
        {
            // The old file is deleted first so that the File.Exists check after the dialog
            // reflects only this run. Otherwise a leftover file would count as success even if the
            // new download was cancelled.
            if (File.Exists(dest))
            {
                //再ダウンロードする前に現在のキャッシュを削除
                File.Delete(dest);
            }

            using (DownloadDialog dialog = new DownloadDialog())
            {
                dialog.Execute(ui, dest);
                // Success is judged only by whether the file exists when the dialog closes.
                return File.Exists(dest);
            }
        }

        ///<summary>
        /// ダウンロードファイルの種類に合った方法でファイルを実行します。
        ///</summary>
        ///<param name="ft">ダウンロードファイルの種類</param>
        ///<param name="file">実行するファイル名</param>
        private void ExecuteFile(FileType ft, string file)
        {
            switch (ft)
            {

                case FileType.MSI:
                case FileType.EXE:
                case FileType.WEB:
                    Process.Start(file);
                    // BeforeInstall is raised only after Process.Start returns, so a
                    // Win32Exception thrown by the launch skips it.
                    if (BeforeInstall != null) BeforeInstall(this, EventArgs.Empty);
                    break;

                default:
                    // CAB, LHA and BIN end up here. DownloadAndInstall catches this exception and
                    // shows it in an error box.
                    throw new ArgumentException(ft.ToString() + " はサポートされていないファイルタイプです。", "ft");
            }
        }

        /// 
        /// アップデートファイルをダウンロードしてインストールします。
        /// 
        private void DownloadAndInstall()
        {
            try
            {
                // The save path depends on the file type. For example, EXE gives yochiUpdate.exe
                // in the Internet cache folder.
                string saveFilePath = Model.CreateSaveFileName(UpdateInfo.FileType);

                if (!Download(UpdateInfo, saveFilePath))
                {
                    //ダウンロードが途中でキャンセルされたら何もしない.
                    return;
                }

                //ダウンロードファイルを開く
                ExecuteFile(UpdateInfo.FileType, saveFilePath);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                //インストール中止
            }
            catch (Exception ex)
            {
                // Other failures, such as an unsupported file type, are reported here and do not
                // reach Execute or the link handler.
                MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// 
        /// アップデートを実行します。
        /// 
        /// 
        /// IWin32Window クラスを実装する任意のオブジェクト<br />
        /// 親ウィンドウ<br />
        /// 
        public void Execute(IWin32Window owner)
        {
            try
            {
                UpdateInfo = new UpgradeChecker().Check(CurrentVersion);
                // An update counts only if NewVersion is strictly higher. For example, current
                // 1.2.0 against "1.3" gives CompareTo -1 and continues, while "1.2.0" gives 0 and
                // stops here. An unparsable NewVersion throws and is caught below.
                if (UpdateInfo == null || CurrentVersion.CompareTo(new Version(UpdateInfo.NewVersion)) >= 0)
                {
                    if (UpdateNotFound != null) UpdateNotFound(this, EventArgs.Empty);	//アップデートなし
                    return; // 新しいバージョンがないので終了
                }

                if (UpdateFound != null) UpdateFound(this, EventArgs.Empty);			//アップデートあり

                // A non-empty DetailTextUrl selects the dialog path. The model trims the URL but
                // this check does not, so a whitespace-only URL still opens the dialog with empty
                // text.
                if (UpdateInfo.DetailTextUrl != null && UpdateInfo.DetailTextUrl.Length > 0)
                {
                    //ダウンロード情報の詳細ボタン表示
                    View.Text = "アップデートのお知らせ";
                    View.UpdateTextBox.Text = Model.GetDetailText(UpdateInfo);

                    View.StartPosition = FormStartPosition.CenterScreen;
                    View.ShowDialog(owner);
                }
                else
                {
                    MessageBox.Show(owner,
                        "新しいバージョンの急騰予知が見つかりました。アップグレードを実行します。",
                        "通知", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    // Without detail text, the download starts as soon as the notice is dismissed.
                    DownloadAndInstall();
                }
            }
            catch (Exception ex)
            {
                // This catches failures from the check, the version parsing and the detail
                // download. Errors inside DownloadAndInstall are handled there.
                MessageBox.Show(owner, "アップデートを実行中にエラーが発生しました。" + Environment.NewLine + ex.Message,
                    "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region |//////// LinkLabel イベントハンドラ ////////|
        /// 
        /// 「アップデートの詳細」リンク押下時
        /// 
        /// [in]
        /// [in]
        private void ExecuteButton_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DownloadAndInstall();
        }
        #endregion

    }
}
