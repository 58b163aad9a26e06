/*
 * Fetches a file from a URL into memory and writes it to a destination path, reporting progress
 * through the Downloading event. Download(string, string) checks its arguments and calls
 * GetDownloadData, and it creates the file only after the whole body is in memory. Any failure in
 * fetching or writing is wrapped in LordarioException. GetDownloadData raises Downloading once per
 * read when the response states its length, and it raises none otherwise. The UpdateInfo_v2
 * overload only forwards the info's download URL.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.IO;

using jp.co.lordario.Dratanor.App.UpgradeUtil.ws.Update;


namespace jp.co.lordario.Dratanor.App.UpgradeUtil
{
	/// <summary>
	/// Downloader. <br></br>
    /// ダウンロードを行うクラス
	/// </summary>
	public class Downloader
	{
        /// <summary>
        /// Signature for Downloading handlers; the args carry the total length and the bytes
        /// received so far.
        /// </summary>
        public delegate void DownloadEventHandler(object sender, DownloadEventArgs e);

        /// <summary>
        /// ダウンロード中
        /// </summary>
        public event DownloadEventHandler Downloading;        

        #region public ﾒｿｯﾄﾞ

        /// <summary>
        /// ダウンロード実行
        /// </summary>
        /// <param name="updateInfo"></param>
        public void Download(UpdateInfo_v2 updateInfo, string destFileName)
        {
            // Rejects a missing info object before anything is fetched; this exception is not
            // wrapped in LordarioException.
            if (updateInfo == null) throw new ArgumentNullException("updateInfo");

            Download(updateInfo.DownloadFileUrl, destFileName);
        }


        #endregion

        #region private ﾒｿｯﾄﾞ

        private byte[] GetDownloadData(string url)
        {
            WebRequest req = WebRequest.Create(url);
            WebResponse res = req.GetResponse();
            Stream dlStream = req.GetResponse().GetResponseStream();

            try
            {
                // ContentLength is -1 when the response gives no length; the body is then gathered
                // in 8 KB chunks with no progress events.
                if (res.ContentLength < 0)
                {
                    // With no length there is no progress to report; the data is read to its end.
                    using (MemoryStream ms = new MemoryStream())
                    {
                        byte[] buf = new byte[8192];
                        int n;
                        while ((n = dlStream.Read(buf, 0, buf.Length)) > 0)
                        {
                            ms.Write(buf, 0, n);
                        }
                        return ms.ToArray();
                    }
                }
                // With a known length the buffer is allocated at full size and filled in place;
                // tmp is the write offset and dif the bytes still expected.
                byte[] dlData = new byte[res.ContentLength];
                int dif = (int)res.ContentLength;
                int tmp = 0;
                int read;
                while(true)
                {
                    // Reads at most dif bytes at offset tmp. Example: for a 20,000-byte body read
                    // as 8,192, 8,192 and 3,616 bytes, the events report 8,192, 16,384 and 20,000;
                    // dif is then 0, a Read with count 0 returns 0, and the loop ends.
                    read = dlStream.Read(dlData, tmp, dif);
                    if (read == 0) break;
                    tmp += read;
                    dif -= read;
                    if (Downloading != null)
                    {
                        // The total reported is dlData.Length, which equals the response's
                        // ContentLength.
                        Downloading(this, new DownloadEventArgs(dlData.Length, tmp));
                    }
                }
                
                return dlData;
            }
            finally
            {
                if (dlStream != null)
                {
                    // The response stream is closed on both the normal path and the exception
                    // path.
                    dlStream.Close();
                }
            }
        }

        #endregion

        #region public ﾒｿｯﾄﾞ
        
        /// <summary>
        /// ダウンロード
        /// </summary>
        /// <param name="url">URL</param>
        /// <param name="dest">ダウンロードしたファイルの保存名</param>
        public void Download(string url, string dest)
        {
            // Arguments are checked outside the try, so these ArgumentExceptions reach the caller
            // unwrapped; dest is checked before url.
            if (dest == null || dest.Length == 0) throw new ArgumentException("param is empty", "dest");
            if (url == null || url.Length == 0) throw new ArgumentException("param is empty", "url");

            try
            {

                byte[] dlData = GetDownloadData(url);

                // FileMode.Create overwrites an existing file. Because the data is already fully
                // in memory, a failed fetch never opens dest and leaves any file there untouched.
                using (FileStream fs = new FileStream(dest, FileMode.Create))
                {
                    fs.Write(dlData, 0, dlData.Length);
                }
            }
            catch (Exception e)
            {
                // The original exception is kept as the inner exception; DownloadDialog shows this
                // outer message to the user.
                throw new LordarioException("アップデートファイルのダウンロードができませんでした。", e);
            }
            
        }        
        #endregion

        /// <summary>
        /// Progress snapshot given to Downloading handlers; both values are fixed when it is
        /// constructed.
        /// </summary>
        public class DownloadEventArgs : EventArgs
        {
            private long _contentLength;

            private long _currentLength;

            #region ctors

            public DownloadEventArgs(long length, long currentLength)
            {
                _contentLength = length;
                _currentLength = currentLength;                
            }

            #endregion

            /// <summary>
            /// アップデートファイルの大きさ
            /// </summary>
            public long ContentLength
            {
                get { return _contentLength; }
            }

            /// <summary>
            /// 現在、ダウンロードが終了している大きさ
            /// </summary>
            public long CurrentLength
            {
                get { return _currentLength; }
            }
        }
	}
}
