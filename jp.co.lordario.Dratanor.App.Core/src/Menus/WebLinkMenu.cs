/*
 * Builds the "Webサイト" menu with three submenus: company info sites, Internet Explorer favorites
 * and recommended links. Submenus are filled lazily when the pointer enters the menu. Clicks go
 * through the controller's Model, and errors are shown over its View by MessageBoxService.
 */
using System;
using System.Windows.Forms;

using jp.co.lordario.Stock.Analysis;
using jp.co.lordario.Dratanor;
using jp.co.lordario.Dratanor.App.Core.Forms;
using jp.co.lordario.Dratanor.App.Core.Helper;

namespace jp.co.lordario.Dratanor.App.Core.Menus
{
	public class WebLinkMenu : ToolStripMenuItem
	{
		jp.co.lordario.Dratanor.App.Core.Forms.MainChartDialogControler _mainControler;
		IEFavoriteMenuItem _ieFavoriteMenu;
		BrandInfoMenu _brandInfoMenu;
		RecommendedLinkMenuItem _rcmdMenu;

		/// <summary>
		/// The controller must be non-null, because the click handlers and error dialogs rely on
		/// it.
		/// </summary>
		public WebLinkMenu(jp.co.lordario.Dratanor.App.Core.Forms.MainChartDialogControler c)
		{
			if (c == null)
			{
				throw new ArgumentNullException("c");
			}
			_mainControler = c;

			Text = "Webサイト(&W)";
			_brandInfoMenu = new BrandInfoMenu();
			_brandInfoMenu.UrlMenuClick += new EventHandler(BrandInfoUrlMenuClick);
			DropDownItems.Add(_brandInfoMenu);
			_ieFavoriteMenu = new IEFavoriteMenuItem();
			DropDownItems.Add(_ieFavoriteMenu);

			_rcmdMenu = new RecommendedLinkMenuItem();
			_rcmdMenu.UrlMenuClick += new EventHandler(UrlLinkMenuClick);
			DropDownItems.Add(_rcmdMenu);
		}

		void BrandInfoUrlMenuClick(object sender, EventArgs e)
		{
			try
			{
				// Clicks from other item types are ignored, and a failure while opening the site
				// is shown to the user instead of propagating.
				CompanyInfoWebServiceMenuItem m = sender as CompanyInfoWebServiceMenuItem;
				if (m == null)
				{
					return;
				}

				_mainControler.Model.ShowBrandInfoWebSite(m.WebSite, m.InfoType);
			}
			catch (Exception ex)
			{
				MessageBoxService.ShowErrorMessage(
					_mainControler.View,
					ex);
			}
		}

		void UrlLinkMenuClick(object sender, EventArgs e)
		{
			try
			{
				LinkMenuItem m = sender as LinkMenuItem;
				if (m == null)
				{
					return;
				}

				_mainControler.Model.ShowInternalWebBrowser(m.Url, m.Text);
			}
			catch (Exception ex)
			{
				MessageBoxService.ShowErrorMessage(
					_mainControler.View,
					ex);
			}
		}

		protected override void OnMouseEnter(System.EventArgs e)
		{
			base.OnMouseEnter (e);

			// Each submenu refreshes only while it is empty, so a refresh that yields no items
			// runs again on the next hover. The favorites refresh has no catch, so its exceptions
			// propagate.
			if (_ieFavoriteMenu.DropDownItems.Count == 0)
			{
				_ieFavoriteMenu.RefreshMenus();
			}

			if (_brandInfoMenu.DropDownItems.Count == 0)
			{
				try
				{
					_brandInfoMenu.RefreshMenus();
				}
				catch (Exception ex)
				{
					MessageBoxService.ShowErrorMessage(
						_mainControler.View,
						ex);
				}
			}

			if (_rcmdMenu.DropDownItems.Count == 0)
			{
				try
				{
					_rcmdMenu.RefreshMenus();
				}
				catch (Exception ex)
				{
					MessageBoxService.ShowErrorMessage(
						_mainControler.View,
						ex);
				}
			}
		}
	}
}
