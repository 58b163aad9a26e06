/*
 * Calls RemoteConfigManager through a remoting proxy on the site that the shared WebHost fixture
 * starts for the web collection. It saves favourite lists and step-line settings under one key
 * each and reads them back. The fixture registers the HTTP client channel that the proxy's calls
 * go through.
 */
using System;
using jp.co.lordario;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Chart;
using jp.co.lordario.Web.WebService.DratanorService;
using Xunit;

namespace Server.Tests
{
	/// <summary>Web.WebService.DratanorService RemoteConfigManager as the site serves it (.NET Remoting over HTTP, RemoteConfigManager.rem).</summary>
	[Collection("web")]
	public class RemoteConfigManagerTests
	{
		readonly RemoteConfigManager _mng;

		public RemoteConfigManagerTests(WebHost host)
		{
			// Activator.GetObject only builds a proxy for the URL; the server is first reached by
			// the first method call.
			_mng = (RemoteConfigManager)Activator.GetObject(typeof(RemoteConfigManager), host.SiteUrl + "RemoteConfigManager.rem");
		}

		[Fact]
		public void FavouritesAreSavedAndReadBack()
		{
			Market market = new Market("T1", "東証1部");
			Brand brand = new Brand("1002", "1002A", "銘柄", market, new DateTime(2020, 1, 6), BrandAttribute.None);
			_mng.SaveFavoriteBrands("fav", new[] { new NamedBrandCollection("お気に入り", new[] { brand }) });

			NamedBrandCollection[] read = _mng.GetFavoriteBrands("fav");
			Assert.Equal("お気に入り", Assert.Single(read).Name);
			Assert.Equal("1002A", read[0][0].BrandID);
		}

		[Fact]
		public void StepLinesAreSavedAndReadBack()
		{
			// The key step starts empty; after UpdateStepLineConfig stores one config, that config
			// reads back with the sell date that was given.
			Assert.Empty(_mng.GetStepLineConfigList("step"));
			BrandStepLineConfigCollection list = new BrandStepLineConfigCollection();
			StepLineConfig buy = new StepLineConfig(StepTradeLinePolicy.Buy, new DateTime(2020, 1, 6));
			StepLineConfig sel = new StepLineConfig(StepTradeLinePolicy.Sel, new DateTime(2020, 2, 3));
			list.Add(new BrandStepLineConfig("1002A", buy, sel));
			_mng.UpdateStepLineConfig("step", list);

			BrandStepLineConfig read = Assert.Single(_mng.GetStepLineConfigList("step"));
			Assert.Equal("1002A", read.BrandID);
			Assert.Equal(new DateTime(2020, 2, 3), read.SelConfig.GoDate);
		}
	}
}
