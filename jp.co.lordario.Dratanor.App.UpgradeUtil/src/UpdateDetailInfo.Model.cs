/*
 * Supplies the data the update flow needs: the detail text fetched from the update's detail URL,
 * and a fixed local save path chosen by file type. The controller calls GetDetailText before
 * showing the dialog and CreateSaveFileName before each download.
 */
using System.IO;
using System.Net;
using System.Text;

using jp.co.lordario.Dratanor.App.UpgradeUtil.ws.Update;

namespace jp.co.lordario.Dratanor.App.UpgradeUtil
{
    public class UpdateDetailInfoModel
    {
        #region |//////// コンストラクタ ////////|
        /// 
        /// UpdateDetailInfoModel クラスのインスタンスを初期化します。
        /// 
        public UpdateDetailInfoModel() { }
        #endregion

        #region |//////// メソッド ////////|
        /// 
        /// 詳細情報のURLから詳細情報を取得します。
        /// 
        /// アップデート情報
        /// UTF-8で指定されたバイト配列をデコードした文字列
        /// 詳細情報URLが空白の場合は空白文字列を返す。
        public string GetDetailText(UpdateInfo_v3 ui)
        {
            if (ui == null) { throw new System.ArgumentNullException("ui"); }

            // A null or whitespace-only URL returns an empty string without any network access.
            if (ui.DetailTextUrl == null || ui.DetailTextUrl.Trim().Length == 0)
            {
                return string.Empty;
            }

            using (WebClient client = new WebClient())
            {
                // A network failure throws here and passes up to the caller, where Execute reports
                // it.
                byte[] buffer = client.DownloadData(ui.DetailTextUrl);
                // The bytes are always decoded as UTF-8.
                return System.Text.Encoding.UTF8.GetString(buffer);
            }
        }

        ///<summary>
        /// ダウンロードファイルの種類から適切なファイルパスを作成します。
        /// このメソッドは、<paramref name="ft"/>に<see cref="FileType.WEB"/>などの
        /// ファイル名を持たない形式を指定した時にnullを返します。
        ///</summary>
        ///<param name="ft">ダウンロードするファイルの形式</param>
        ///<returns>ダウンロードファイルのパス。<paramref name="ft"/>が<see cref="FileType.WEB"/>などの時はnull。</returns>
        public string CreateSaveFileName(FileType ft)
        {
            // WEB and BIN set no name, so they return this null value.
            string file = null;

            switch (ft)
            {
                case FileType.EXE:
                    file = "yochiUpdate.exe";
                    break;
                case FileType.LHA:
                    file = "yochiUpdate.lzh";
                    break;
                case FileType.CAB:
                    file = "yochiUpdate.cab";
                    break;
                case FileType.MSI:
                    file = "yochiUpdate.msi";
                    break;
                case FileType.WEB:
                    break;
            }

            if (file != null)
            {
                // Each type maps to one fixed name, so every download overwrites the previous file
                // of that type in the Internet cache folder.
                file = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.InternetCache), file);
            }
            return file;
        }
        #endregion

    }
}
