using System;
using System.Windows.Forms;
using System.Drawing;

namespace jp.co.lordario.Dratanor.App.Core.Config
{
    /// <summary>ウィンドウの設定内容</summary>
    public class WindowConfig
    {
        /// <summary>既定のインスタンスを初期化します。</summary> 
        public WindowConfig()
        {
        }

        #region frontフォームの値セット

        /// <summary>
        /// 保存されたサイズと最大化状態をメインウィンドウに設定する
        /// </summary>
        /// <param name="f">対象のフォーム</param>
        public void SetMainWindowBounds(Form f)
        {
            if (f == null)
            {
                throw new ArgumentNullException("f");
            }
            // Layout is suspended so that resizing and maximizing apply together.
            f.SuspendLayout();
            f.Size = Properties.Settings.Default.WindowSizeAtStart;
            if (Properties.Settings.Default.WindowMaxAtStart)
            {
                // The saved size is applied first so it becomes the restore size when leaving the
                // maximized state.
                f.WindowState = FormWindowState.Maximized;
            }
            f.ResumeLayout();
        }

        #endregion
        #region frontフォームの値セット

        public void SaveMainWindowBounds(Form f)
        {
            Properties.Settings.Default.WindowMaxAtStart =
                f.WindowState == FormWindowState.Maximized;
            // The size is saved only when the window is in the normal state, so the restore size is not
            // overwritten with the maximized or minimized bounds.
            if ((f.WindowState == FormWindowState.Normal))
            {
                Properties.Settings.Default.WindowSizeAtStart = f.Size;
            }
            // Saving writes to user settings right away; a null form throws on the first line.
            Properties.Settings.Default.Save();
        }

        #endregion

    }
}
