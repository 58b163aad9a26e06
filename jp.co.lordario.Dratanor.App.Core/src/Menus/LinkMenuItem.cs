/*
 * A drop-down menu item that also stores a URL; caption and click handler go to the base item with
 * no image, and Url can be replaced later.
 */
using System;
using System.Windows.Forms;

namespace jp.co.lordario.Dratanor.App.Core.Menus
{
    /// <summary>
    /// リンク（URL）を持つメニュー
    /// </summary>
    public class LinkMenuItem : ToolStripMenuItem
    {
        private string _url;

        public LinkMenuItem(string caption, string url, EventHandler click)
            : base(caption, null, click)
        {
            _url = url;
        }

        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }
    }
}
