/*
 * A menu whose items are rebuilt from the web service's list of available info sites. It has one
 * submenu per site and one item per info type, each item carrying its site and type. Every click
 * is raised as UrlMenuClick.
 */
using System;
using System.Windows.Forms;
using jp.co.lordario.Dratanor.App.Core.ws.CompanyInfoService;

namespace jp.co.lordario.Dratanor.App.Core.Menus
{
	/// <summary>
	/// 銘柄情報サイトのメニュー。サイトごとのサブメニューに、そのサイトが扱う情報の種類を並べる。
	/// </summary>
	public class BrandInfoMenu : ToolStripMenuItem
	{
		/// <summary>情報の項目がクリックされた(sender は CompanyInfoWebServiceMenuItem)</summary>
		public event EventHandler UrlMenuClick;

		public BrandInfoMenu()
		{
			Text = "銘柄情報(&B)";
		}

		/// <summary>サイトの一覧をWebサービスから取得してメニューを作り直す。</summary>
		public void RefreshMenus()
		{
			// Clearing happens first, so if the service call throws, the menu is left empty or
			// partly filled rather than stale.
			DropDownItems.Clear();
			using (CompanyInfoService service = new CompanyInfoService())
			{
				foreach (CompanyInfoServiceConfig config in service.GetAvalableServiceInfoList())
				{
					ToolStripMenuItem site = new ToolStripMenuItem(config.ServiceName);
					foreach (CompanyInfoType type in config.InfoTypes)
					{
						// Each item keeps its site and info type, which is what handlers of
						// UrlMenuClick read from the sender.
						CompanyInfoWebServiceMenuItem item = new CompanyInfoWebServiceMenuItem(config.WebSite, type);
						item.Click += new EventHandler(MenuClick);
						site.DropDownItems.Add(item);
					}
					DropDownItems.Add(site);
				}
			}
		}

		private void MenuClick(object sender, EventArgs e)
		{
			if (UrlMenuClick != null)
			{
				// The clicked item is passed on as sender rather than this menu.
				UrlMenuClick(sender, e);
			}
		}
	}
}
