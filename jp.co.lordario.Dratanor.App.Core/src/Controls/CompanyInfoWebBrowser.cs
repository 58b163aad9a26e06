/*
 * A user control that shows company information pages for a stock brand in an embedded web
 * browser. A combo box lists the sites returned by the company info web service. Picking a site
 * rebuilds a row of link labels, one per info type the site offers, and loads the page for the
 * first type. Clicking a link sets CompanyInfoType and reloads; the URL always comes from the web
 * service, built from the brand code, the site and the type. Brand must be set before any page is
 * shown, and the parent's caption shows a loading message until it is replaced by the page title.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace jp.co.lordario.Dratanor.App.Core.Controls
{
    public class CompanyInfoWebBrowser : UserControl
    {
        private System.ComponentModel.Container components = null;

        private ToolStrip TopStrip;
        private ToolStripComboBox WebSiteComboBox;
        private ToolStripSeparator toolStripSeparator1;
        private WebBrowser Browser;
        private Label UrlLabel;
        private ToolStripButton BackButton;
        private ToolStripButton ForwardButton;

        /// <summary>
        /// Info-type links appended to TopStrip after the separator; null until the first
        /// InitButtons call, which the WebSite setter uses to tell that no links exist yet.
        /// </summary>
        private ToolStripLabel[] _links;

        private jp.co.lordario.Dratanor.App.Core.ws.CompanyInfoService.CompanyInfoService _webService;

        /// <summary>
        /// Created on first use and reused for both the site list request and every URL request.
        /// </summary>
        private jp.co.lordario.Dratanor.App.Core.ws.CompanyInfoService.CompanyInfoService WebService
        {
            get
            {
                if (_webService == null)
                {
                    _webService = new jp.co.lordario.Dratanor.App.Core.ws.CompanyInfoService.CompanyInfoService();
                }

                return _webService;
            }
        }

        private jp.co.lordario.Stock.Brand _brand;

        private jp.co.lordario.Dratanor.App.Core.ws.CompanyInfoService.CompanyInfoType _companyInfoType;

        public jp.co.lordario.Dratanor.App.Core.ws.CompanyInfoService.CompanyInfoType CompanyInfoType
        {
            get { return _companyInfoType; }
            set { _companyInfoType = value; }
        }


        private Color _selectedBackColor;

        public CompanyInfoWebBrowser()
        {
            InitializeComponent();

            Init();
        }

        /// <summary>
        /// SetComboBox runs before SetEvents, so any selection change raised while the data source
        /// is bound does not reach WebSiteComboBox_SelectedIndexChanged, which would try to load a
        /// page before any Brand is set.
        /// </summary>
        private void Init()
        {
            _selectedBackColor = Color.LightPink;
            Browser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(_browser_DocumentCompleted);
            SetComboBox();
            SetEvents();
        }

        private void _browser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Runs when navigation finishes: the parent's caption, which ShowWeb set to a loading
            // message, becomes the page title, and the bottom label shows the final URL.
            if (Parent != null && Browser.Document != null)
            {
                Parent.Text = Browser.Document.Title;
            }
            UrlLabel.Text = e.Url.AbsoluteUri;
        }

        public jp.co.lordario.Stock.Brand Brand
        {
            get { return _brand; }
            set { _brand = value; }
        }

        public jp.co.lordario.Dratanor.App.Core.ws.CompanyInfoService.FinanceWebSiteType WebSite
        {
            get
            {
                return ((jp.co.lordario.Dratanor.App.Core.ws.CompanyInfoService.CompanyInfoServiceConfig)WebSiteComboBox.SelectedItem).WebSite;
            }
            set
            {
                // With no selection in the list, assigning a site does nothing.
                jp.co.lordario.Dratanor.App.Core.ws.CompanyInfoService.CompanyInfoServiceConfig selected = WebSiteComboBox.SelectedItem as jp.co.lordario.Dratanor.App.Core.ws.CompanyInfoService.CompanyInfoServiceConfig;

                if (selected == null)
                {
                    return;
                }

                // Re-selecting the current site raises no selection change, so links are built
                // here only if none exist yet, and no page is loaded.
                if (selected.WebSite == value)
                {
                    if (_links == null)
                    {
                        InitButtons(selected);
                    }
                    return;
                }

                // Setting SelectedItem raises SelectedIndexChanged, which rebuilds the links and
                // loads the page; a value that matches no config leaves the selection unchanged.
                foreach (jp.co.lordario.Dratanor.App.Core.ws.CompanyInfoService.CompanyInfoServiceConfig config in WebSiteComboBox.Items)
                {
                    if (config.WebSite == value)
                    {
                        WebSiteComboBox.SelectedItem = config;
                    }
                }
            }
        }

        private void SetEvents()
        {
            WebSiteComboBox.SelectedIndexChanged += new EventHandler(WebSiteComboBox_SelectedIndexChanged);
            // The back and forward buttons start disabled and then follow the browser's history
            // state.
            Browser.CanGoBackChanged += delegate { BackButton.Enabled = Browser.CanGoBack; };
            Browser.CanGoForwardChanged += delegate { ForwardButton.Enabled = Browser.CanGoForward; };
            BackButton.Click += delegate { Browser.GoBack(); };
            ForwardButton.Click += delegate { Browser.GoForward(); };
        }

        private void SetComboBox()
        {
            jp.co.lordario.Dratanor.App.Core.ws.CompanyInfoService.CompanyInfoServiceConfig[] configs = WebService.GetAvalableServiceInfoList();
            
            // The items are the config objects themselves, displayed by ServiceName, so
            // SelectedItem can be cast back to a config.
            WebSiteComboBox.ComboBox.DataSource = configs;
            WebSiteComboBox.ComboBox.DisplayMember = "ServiceName";
        }

        private void InitButtons(jp.co.lordario.Dratanor.App.Core.ws.CompanyInfoService.CompanyInfoServiceConfig config)
        {
           
            // Reset first, so a site with no info types leaves the type at Basic.
            CompanyInfoType = jp.co.lordario.Dratanor.App.Core.ws.CompanyInfoService.CompanyInfoType.Basic;
            // Old links are removed from the strip and disposed before the new ones replace them.
            if (_links != null && _links.Length > 0)
            {
                foreach (ToolStripLabel link in _links)
                {
                    TopStrip.Items.Remove(link);
                    link.Dispose();
                }
            }

            jp.co.lordario.Dratanor.App.Core.ws.CompanyInfoService.CompanyInfoType[] infoTypes = config.InfoTypes;
            // Example: a config with three info types yields three labels, each tagged with its
            // type; CompanyInfoType becomes the first type and its label is highlighted.
            _links = new ToolStripLabel[infoTypes.Length];

            if (_links.Length == 0)
            {
                return;
            }

            for (int i = 0; i < infoTypes.Length; i++)
            {
                _links[i] = new ToolStripLabel();
                _links[i].Text = Helper.CompanyInfoTypeName.GetName(infoTypes[i]);
                _links[i].AutoSize = true;
                _links[i].IsLink = true;
                _links[i].Tag = infoTypes[i];
                _links[i].Click += new EventHandler(ButtonClick);
                _links[i].Padding = new Padding( 15,0,0,0);
            }
            
            TopStrip.Items.AddRange(_links);
            CompanyInfoType = infoTypes[0];

            _links[0].BackColor = _selectedBackColor;
        }

        private void ButtonClick(object sender, EventArgs e)
        {
            try
            {
                ToolStripLabel link = sender as ToolStripLabel;
                // The label's Tag holds the info type that InitButtons assigned to it.
                CompanyInfoType = (jp.co.lordario.Dratanor.App.Core.ws.CompanyInfoService.CompanyInfoType)link.Tag;
                ShowWeb();
            }
            catch(Exception ex)
            {
                // Errors, including a missing Brand, are shown in a message box instead of
                // propagating out of the click handler.
                MessageBoxService.ShowErrorMessage(this, ex);
            }
        }


        public void ShowWeb()
        {
            // The owner has to set Brand first; having no selected site just means there is
            // nothing to show.
            if (Brand == null)
            {
                throw new InvalidOperationException("銘柄が設定されていません。");
            }
           
            jp.co.lordario.Dratanor.App.Core.ws.CompanyInfoService.CompanyInfoServiceConfig selected = WebSiteComboBox.SelectedItem as jp.co.lordario.Dratanor.App.Core.ws.CompanyInfoService.CompanyInfoServiceConfig;
            if (selected == null)
            {
                return;
            }

            // Assigning Browser.Url starts navigation without waiting for it, so the wait cursor
            // covers only the service call; the caption is replaced later, when DocumentCompleted
            // fires.
            Cursor = Cursors.WaitCursor;
            Parent.Text = "ページを取得中...";
            try
            {
                string url = WebService.GetUrl(Brand.Code, selected.WebSite, CompanyInfoType);

                Browser.Url = new Uri(url); 
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.TopStrip = new System.Windows.Forms.ToolStrip();
            this.WebSiteComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.Browser = new System.Windows.Forms.WebBrowser();
            this.UrlLabel = new System.Windows.Forms.Label();
            this.BackButton = new System.Windows.Forms.ToolStripButton();
            this.ForwardButton = new System.Windows.Forms.ToolStripButton();
            this.TopStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // TopStrip
            // 
            this.TopStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.TopStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BackButton,
            this.ForwardButton,
            this.WebSiteComboBox,
            this.toolStripSeparator1});
            this.TopStrip.Location = new System.Drawing.Point(0, 0);
            this.TopStrip.Name = "TopStrip";
            this.TopStrip.Size = new System.Drawing.Size(784, 25);
            this.TopStrip.TabIndex = 0;
            this.TopStrip.Text = "toolStrip1";
            // 
            // WebSiteComboBox
            // 
            this.WebSiteComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.WebSiteComboBox.Name = "WebSiteComboBox";
            this.WebSiteComboBox.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.WebSiteComboBox.Size = new System.Drawing.Size(200, 25);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // Browser
            // 
            this.Browser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Browser.Location = new System.Drawing.Point(0, 25);
            this.Browser.MinimumSize = new System.Drawing.Size(20, 20);
            this.Browser.Name = "Browser";
            this.Browser.Size = new System.Drawing.Size(784, 539);
            this.Browser.TabIndex = 1;
            // 
            // UrlLabel
            // 
            this.UrlLabel.AutoSize = true;
            this.UrlLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.UrlLabel.Location = new System.Drawing.Point(0, 564);
            this.UrlLabel.Name = "UrlLabel";
            this.UrlLabel.Size = new System.Drawing.Size(0, 12);
            this.UrlLabel.TabIndex = 2;
            // 
            // BackButton
            // 
            this.BackButton.Enabled = false;
            this.BackButton.Image = jp.co.lordario.Dratanor.App.Core.Properties.Resources.arrowleft_green_16;
            this.BackButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new System.Drawing.Size(46, 22);
            this.BackButton.Text = "戻る";
            // 
            // ForwardButton
            // 
            this.ForwardButton.Enabled = false;
            this.ForwardButton.Image = jp.co.lordario.Dratanor.App.Core.Properties.Resources.arrowright_green_16;
            this.ForwardButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ForwardButton.Name = "ForwardButton";
            this.ForwardButton.Size = new System.Drawing.Size(47, 22);
            this.ForwardButton.Text = "進む";
            this.ForwardButton.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            // 
            // CompanyInfoWebBrowser
            // 
            this.Controls.Add(this.Browser);
            this.Controls.Add(this.UrlLabel);
            this.Controls.Add(this.TopStrip);
            this.Name = "CompanyInfoWebBrowser";
            this.Size = new System.Drawing.Size(784, 576);
            this.TopStrip.ResumeLayout(false);
            this.TopStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void WebSiteComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            jp.co.lordario.Dratanor.App.Core.ws.CompanyInfoService.CompanyInfoServiceConfig selected = WebSiteComboBox.SelectedItem as jp.co.lordario.Dratanor.App.Core.ws.CompanyInfoService.CompanyInfoServiceConfig;

            if (selected == null)
            {
                return;
            }
            try
            {
                InitButtons(selected);
                // A site without info types gets no links and no page load.
                if (_links.Length > 0)
                {
                    ShowWeb();
                }
            }
            catch (Exception ex)
            {
                MessageBoxService.ShowErrorMessage(this, ex);
            }
        }
    }
}
