/*
 * A menu item that carries a finance web site type and a company information type for whatever
 * handles its click. Its caption comes from CompanyInfoTypeName.GetName for the type given at
 * construction. Setting InfoType later changes the stored type but leaves the caption unchanged.
 */
using System.Windows.Forms;
using jp.co.lordario.Dratanor.App.Core.Helper;
using jp.co.lordario.Dratanor.App.Core.ws.CompanyInfoService;

namespace jp.co.lordario.Dratanor.App.Core.Menus
{
	/// <summary>
	/// CompanyInfoWebServiceMenuItem の概要の説明です。
	/// </summary>
	public class CompanyInfoWebServiceMenuItem : System.Windows.Forms.ToolStripMenuItem
	{
		private FinanceWebSiteType _webSite;
		private CompanyInfoType _infoType;

		public CompanyInfoWebServiceMenuItem(FinanceWebSiteType webSite,CompanyInfoType infoType)
		{
			_webSite = webSite;
			_infoType = infoType;
			Text = CompanyInfoTypeName.GetName( infoType );			
		}
		/// <summary>
		/// ホームページの種類を取得または設定する。
		/// </summary>
		public FinanceWebSiteType WebSite{
			get{
				return _webSite;
			}
			set{
				_webSite = value;
			}
		}
		/// <summary>
		/// 開示情報の種類を取得または設定する。
		/// </summary>
		public CompanyInfoType InfoType{
			get{
				return _infoType;
			}
			set{
				_infoType = value;
			}
		}

	}
}
