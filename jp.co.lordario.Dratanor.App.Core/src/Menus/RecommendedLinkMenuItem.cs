/*
 * Builds a menu of recommended links from an XML document fetched from the CompanyInfoService web
 * service, and forwards clicks on any link to the UrlMenuClick event. Nothing is loaded until
 * RefreshMenus runs: it clears the drop-down, fetches the XML and walks it recursively, turning
 * each Folder element into a submenu and each Link element into a LinkMenuItem, or into a
 * separator when its title is "-". The service client is held only through a WeakReference and is
 * recreated on demand.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace jp.co.lordario.Dratanor.App.Core.Menus
{
    /// <summary>
    /// お勧めリンクのメニューを実現するクラス
    /// </summary>
    public class RecommendedLinkMenuItem : ToolStripMenuItem
    {
        /// <summary>
        /// URLメニューをクリックした時に発生するイベントです。
        /// </summary>
        /// <param name="sender">譬代換x _sender_x 。</param>
        /// <param name="e">イベントのデータを格納している EventArgs。</param>
        /// <history date="objectivec.2.0.1355.18671.2012/07/09">新規に追加</history>
        public event EventHandler UrlMenuClick;

        /// <summary>
        /// お勧めリンクメニュークラスのコンストラクタです。
        /// </summary>
        /// <history date="objectivec.2.0.1355.18671.2012/07/09">新規に追加</history>
        public RecommendedLinkMenuItem()
        {
            this.Text = "お勧めリンク(&R)";
            // Starts with no target, so the first WebService access creates the client.
            _webServiceRef = new WeakReference(null);
        }

        /// <summary>
        /// Webサービスインスターンス取得プロパティ
        /// </summary>
        private jp.co.lordario.Dratanor.App.Core.ws.CompanyInfoService.CompanyInfoService WebService
        {
            get
            {
                // A collected or never-created client is replaced on demand; the local keeps it
                // alive for the caller.
                jp.co.lordario.Dratanor.App.Core.ws.CompanyInfoService.CompanyInfoService service = _webServiceRef.Target as jp.co.lordario.Dratanor.App.Core.ws.CompanyInfoService.CompanyInfoService;
                if (service == null)
                {
                    service = new jp.co.lordario.Dratanor.App.Core.ws.CompanyInfoService.CompanyInfoService();
                    _webServiceRef.Target = service;
                }
                return service;
            }
        }

        /// <summary>
        /// お勧めリンク内部データを返す。
        /// </summary>
        /// <history date="objectivec.2.0.1355.18671.2012/07/09">新規に追加</history>
        /// <returns>お勧めリンク内部データ</returns>
        private XmlDocument GetXml()
        {
            XmlDocument doc = new XmlDocument();
            // A null resolver stops the load from fetching external resources such as a DTD.
            doc.XmlResolver = null;
            // Web-service and XML parse exceptions propagate to RefreshMenus, which has already
            // cleared the drop-down by then.
            doc.LoadXml(WebService.GetRecommendedUrlDocument());
            return doc;
        }

        /// <summary>
        /// 子メニューアイテム生成
        /// </summary>
        /// <history date="objectivec.2.0.1355.18671.2012/07/09">新規に追加</history>
        /// <param name="doc">XmlDocument</param>
        private void BuildChildMenus(XmlDocument doc)
        {
            // The document element itself is treated as the top folder, and its own attributes are
            // not read.
            BuildMenuItem(this, doc.DocumentElement);
        }

        /// <summary>
        /// メニューアイテム生成
        /// </summary>
        /// <history date="objectivec.2.0.1355.18671.2012/07/09">新規に追加</history>
        /// <param name="parent">親ToolStripMenuItem</param>
        /// <param name="folderNode">Document</param>
        private void BuildMenuItem(ToolStripMenuItem parent, XmlNode folderNode)
        {
            {
                // A bare element name matches direct children only, so nesting comes from the
                // recursion. All folders of a level are added before its links, whatever their
                // order in the XML.
                XmlNodeList folderNodes = folderNode.SelectNodes("Folder");
                foreach (XmlNode node in folderNodes)
                {
                    // Each Folder needs a Name attribute; if it is absent the indexer gives null
                    // and reading Value throws.
                    ToolStripMenuItem item = new ToolStripMenuItem(node.Attributes["Name"].Value);
                    BuildMenuItem(item, node);
                    parent.DropDownItems.Add(item);
                }
            }
            {
                XmlNodeList linkNodes = folderNode.SelectNodes("Link");
                foreach (XmlNode node in linkNodes)
                {
                    string title = node.Attributes["Title"].Value;
                    // A title of exactly "-" yields a separator, and that node's Url is not read.
                    if (title == "-")
                    {
                        parent.DropDownItems.Add(new ToolStripSeparator());
                        continue;
                    }
                    // Every LinkMenuItem is handed MenuClick, so one subscription to UrlMenuClick
                    // covers links at any depth; Title and Url attributes are required.
                    LinkMenuItem item = new LinkMenuItem(node.Attributes["Title"].Value, node.Attributes["Url"].Value, MenuClick);
                    parent.DropDownItems.Add(item);
                }
            }
        }

        /// <summary>
        /// リンクアイテムをクリックした時のイベント
        /// </summary>
        /// <history date="objectivec.2.0.1355.18671.2012/07/09">新規に追加</history>
        /// <param name="sender">譬代換x _sender_x 。</param>
        /// <param name="e">イベントのデータを格納している EventArgs。</param>
        private void MenuClick(object sender, EventArgs e)
        {
            // Passes sender and e through unchanged; with no subscriber the click is dropped.
            if (UrlMenuClick != null)
            {
                UrlMenuClick(sender, e);
            }
        }

        /// <summary>
        /// お勧めリンクのリフレッシュ
        /// </summary>
        /// <history date="objectivec.2.0.1355.18671.2012/07/09">新規に追加</history>
        public void RefreshMenus()
        {
            // Clearing first keeps a repeated refresh from duplicating the items.
            this.DropDownItems.Clear();
            this.BuildChildMenus(this.GetXml());
        }

        /// <summary>
        /// Webサービスインスターンスの参照(ローカル変数)
        /// </summary>
        private WeakReference _webServiceRef;
    }
}
