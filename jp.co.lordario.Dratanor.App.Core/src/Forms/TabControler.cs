/*
 * Switches the main window's tabs, with the chart tab taken to be at index 0. The web page tab and
 * the brand info tab are each built on first use, added to the tab control and then reused. If one
 * has been disposed, it is built again. ShowBrandInfoTab reads the brand selected in the view's
 * brand text box on every call.
 */
using System;
using System.Windows.Forms;
using jp.co.lordario.Dratanor.App.Core.Controls;
using jp.co.lordario.Dratanor.App.Core.ws.CompanyInfoService;

namespace jp.co.lordario.Dratanor.App.Core.Forms
{
	/// <summary>
	/// メインウィンドウのタブ(チャート、Webページ、銘柄情報)を切り替える。
	/// Webページ用と銘柄情報用のタブはそれぞれ最初に要るときに作り、以後使い回す。
	/// </summary>
	public class TabControler
	{
		private TabControl _tab;
		private MainChartControl _view;
		private TabPage _webTab;
		private WebBrowser _browser;
		private TabPage _brandInfoTab;
		private CompanyInfoWebBrowser _brandInfo;

		public TabControler(TabControl tab, MainChartControl view)
		{
			if (tab == null) { throw new ArgumentNullException("tab"); }
			if (view == null) { throw new ArgumentNullException("view"); }
			_tab = tab;
			_view = view;
		}

		/// <summary>チャートのタブを表示する。</summary>
		public void ShowChartTab()
		{
			// Index 0 is the chart tab because MainChartForm adds it before any other tab.
			_tab.SelectedIndex = 0;
		}

		/// <summary>Webページをタブに表示する。</summary>
		public void ShowCommonWeb(string url, string title)
		{
			// A disposed page is replaced by a new page and browser, and the old browser reference
			// is dropped.
			if (_webTab == null || _webTab.IsDisposed)
			{
				_browser = new WebBrowser();
				_browser.Dock = DockStyle.Fill;
				_webTab = new TabPage();
				_webTab.Controls.Add(_browser);
				_tab.TabPages.Add(_webTab);
			}
			_webTab.Text = title;
			// One tab is shared by all web pages, so each call replaces the title and the page
			// shown.
			_browser.Navigate(url);
			_tab.SelectedTab = _webTab;
		}

		/// <summary>選択中の銘柄の情報ページをタブに表示する。</summary>
		public void ShowBrandInfoTab(FinanceWebSiteType webSite, CompanyInfoType infoType)
		{
			if (_brandInfoTab == null || _brandInfoTab.IsDisposed)
			{
				_brandInfo = new CompanyInfoWebBrowser();
				_brandInfo.Dock = DockStyle.Fill;
				_brandInfoTab = new TabPage();
				_brandInfoTab.Controls.Add(_brandInfo);
				_tab.TabPages.Add(_brandInfoTab);
			}
			// The tab is selected before the brand, site and info type are assigned and ShowWeb is
			// called, so the page loads in a visible tab.
			_tab.SelectedTab = _brandInfoTab;
			_brandInfo.Brand = _view.BrandTextBox.SelectedBrand;
			_brandInfo.WebSite = webSite;
			_brandInfo.CompanyInfoType = infoType;
			_brandInfo.ShowWeb();
		}
	}
}
