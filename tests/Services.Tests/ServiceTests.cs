using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using System.Net;
using System.Text;
using System.Windows.Forms;
using jp.co.lordario.Dratanor.App.Core.Menus;
using jp.co.lordario.Dratanor.App.Core.ws.CompanyInfoService;
using jp.co.lordario.Dratanor.App.Core.ws.MailService;
using jp.co.lordario.Dratanor.App.Core.ws.StockQuoteService;
using jp.co.lordario.Dratanor.App.UpgradeUtil;
using UpdateInfo_v3 = jp.co.lordario.Dratanor.App.UpgradeUtil.ws.Update.UpdateInfo_v3;
using Xunit;

namespace Services.Tests
{
	/// <summary>The client's web-service proxies, menus and update checker against the stand-ins of stubs/WebServices.</summary>
	[Collection("services")]
	public class ServiceTests
	{
		[Fact]
		public void QuoteIsTheLastDayWithItsChange()
		{
			StockQuote q;
			using(StockQuoteService s = new StockQuoteService())
			{
				q = s.GetQuote("1332");
				Assert.Null(s.GetQuote("0000"));
			}
			Assert.Equal("日水", q.BrandName);
			Assert.Equal("東証一部", q.MarketName);
			// The last two daily rows, as the SQL stand-in serves them.
			DataTable rows = new DataTable();
			using(SqlConnection con = new SqlConnection(ConfigurationManager.AppSettings["stockDBConnection"]))
			{
				SqlCommand cmd = new SqlCommand("EXEC SelectStockData @brandID, @dataType, @startDate, @endDate", con);
				cmd.Parameters.AddWithValue("@brandID", "1332A");
				cmd.Parameters.AddWithValue("@dataType", "D");
				cmd.Parameters.AddWithValue("@startDate", q.MarketDate.AddDays(-10));
				cmd.Parameters.AddWithValue("@endDate", q.MarketDate.AddDays(10));
				new SqlDataAdapter(cmd).Fill(rows);
			}
			DataRow last = rows.Rows[rows.Rows.Count - 1], before = rows.Rows[rows.Rows.Count - 2];
			Assert.Equal((DateTime)last["marketDate"], q.MarketDate);
			Assert.Equal((double)last["closePrice"], q.ClosePrice);
			Assert.Equal((double)last["closePrice"] - (double)before["closePrice"], q.Change, 6);
		}

		[Fact]
		public void BrandInfoSitesPagesAndRecommendedLinks()
		{
			BrandInfoMenu sites = new BrandInfoMenu();
			sites.RefreshMenus();
			ToolStripMenuItem siteC = (ToolStripMenuItem)sites.DropDownItems[2];
			Assert.Equal("投資情報サイトＣ", siteC.Text);
			Assert.Equal(new[] { CompanyInfoType.Basic, CompanyInfoType.Estimate, CompanyInfoType.Rating },
				new[] { 0, 1, 2 }.Select(i => ((CompanyInfoWebServiceMenuItem)siteC.DropDownItems[i]).InfoType).ToArray());
			using(CompanyInfoService s = new CompanyInfoService())
			{
				string url = s.GetUrl("1332", FinanceWebSiteType.SiteB, CompanyInfoType.Finance);
				using(WebClient web = new WebClient())
					Assert.Contains("サイトB settlement 1332", Encoding.UTF8.GetString(web.DownloadData(url)));
				// A type the site does not have: no page.
				Assert.Null(s.GetUrl("1332", FinanceWebSiteType.SiteC, CompanyInfoType.News));
			}
			RecommendedLinkMenuItem links = new RecommendedLinkMenuItem();
			links.RefreshMenus();
			ToolStripMenuItem folder = (ToolStripMenuItem)links.DropDownItems[0];
			Assert.Equal("市場情報", folder.Text);
			Assert.IsType<ToolStripSeparator>(folder.DropDownItems[1]);
			string page = ((LinkMenuItem)links.DropDownItems[2]).Url;
			using(WebClient web = new WebClient())
				Assert.Contains("サイトC top", Encoding.UTF8.GetString(web.DownloadData(page)));
		}

		[Fact]
		public void UpdateCheckComparesVersions()
		{
			UpdateInfo_v3 info = new UpgradeChecker().Check(new Version(1, 0, 5, 0));
			Assert.Equal("1.1.0.0", info.NewVersion);
			Assert.False(info.Enforcement);
			Assert.Contains("1.1.0.0", new UpdateDetailInfoModel().GetDetailText(info));
			Assert.True(new UpgradeChecker().Check(new Version(0, 9)).Enforcement);
			Assert.Null(new UpgradeChecker().Check(new Version(1, 1, 0, 0)));
		}

		[Fact]
		public void LatestMailIsTheHighestIssue()
		{
			using(MailService s = new MailService())
				Assert.Equal(3, s.GetLatestMailInfo().No);
		}
	}
}
