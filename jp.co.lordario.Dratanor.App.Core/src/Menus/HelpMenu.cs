/*
 * Builds the help drop-down: help, update check, a Web site submenu and version info, with
 * dividers between them. Every handler goes through the MainChartDialogControler given at
 * construction. The version item shows an AboutDialog modally over the controller's View, and the
 * others call methods on its Model. Web page addresses come from appSettings keys. The home page
 * goes to ShowWebBrowser, while the notice and feedback pages use ShowInternalWebBrowser with a
 * window title.
 */
using System;
using System.Windows.Forms;

using System.Configuration;
using jp.co.lordario.Dratanor.App.Core.Forms;
using jp.co.lordario.Dratanor.App.Core.Controls;

namespace jp.co.lordario.Dratanor.App.Core.Menus
{
    /// <summary>
    /// ヘルプメニュー
    /// </summary>
    public class HelpMenu : ToolStripMenuItem
    {
        #region フィールド&コンストラクタ
        /// <summary>
        /// Every click handler dereferences this, so a null controller only fails once an item is
        /// clicked.
        /// </summary>
        private MainChartDialogControler _mainControler;
        
        public HelpMenu(MainChartDialogControler c)
        {
            _mainControler = c;

            this.Text = "ヘルプ(&H)";
            this.DropDownItems.Add("ヘルプ(&H)",null,ShowHelpEvent);
            // In a drop-down, adding the text "-" produces a separator instead of a clickable
            // item.
            this.DropDownItems.Add("-");
            this.DropDownItems.Add("プログラム更新の確認(&U)",null,UpgradeCheck_Click);
            this.DropDownItems.Add("-");
            ToolStripMenuItem webMenu = new ToolStripMenuItem("Webサイト(&W)");
            this.DropDownItems.Add(webMenu);
            webMenu.DropDownItems.Add("製品ホームページ(&H)",null, ShowHomePageEvent);
            webMenu.DropDownItems.Add("不具合･要望(&C)",null, ShowVoiceEvent);
            webMenu.DropDownItems.Add("お知らせ(&I)",null, ShowNewInfoEvent);
            webMenu.DropDownItems.Add("メールマガジン(&M)",null, MailMagazineMenuOpenEvent);
            this.DropDownItems.Add("-");
            this.DropDownItems.Add("バージョン情報(&V)",null,ShowVersionInfoEvent);
        }

        private MainChartDialogControler Controler {
            get { return _mainControler; }
        }
        #endregion

        #region メソッド
        private void ShowHelpEvent(object sender, EventArgs e) {
            Controler.Model.ShowHelp();
        }

        private void ShowVersionInfoEvent(object sender, System.EventArgs e)
        {
            // The using block disposes the dialog once ShowDialog returns, because a form shown
            // modally is not disposed when it closes.
            using (AboutDialog dlg = new AboutDialog())
            {
                dlg.ShowDialog(Controler.View);
            }
        }

        private void MailMagazineMenuOpenEvent(object sender, System.EventArgs e) {
            Controler.Model.ShowMailMagazineWeb();
        }
        
        private void ShowHomePageEvent(object sender, EventArgs e) {
            // The key is read on each click, so a missing entry passes null to the model.
            Controler.Model.ShowWebBrowser(
                    ConfigurationManager.AppSettings["productHomePageUrl"]);
        }

        private void ShowNewInfoEvent(object sender, EventArgs e) {
            Controler.Model.ShowInternalWebBrowser(
                    ConfigurationManager.AppSettings["newInfoUrl"],"お知らせ");
        }

        private void ShowVoiceEvent(object sender, EventArgs e) {
            Controler.Model.ShowInternalWebBrowser(
                    ConfigurationManager.AppSettings["voiceUrl"],"ご意見");
        }

        private void UpgradeCheck_Click(object sender, EventArgs e) {
            Controler.Model.CheckUpgrade(false);
        }
        #endregion
    }
}
