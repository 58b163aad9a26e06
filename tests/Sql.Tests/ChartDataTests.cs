/*
 * Reads one brand's daily chart data through a factory subclass wired like the client's: remote
 * brand and market dictionaries, with a local cache in front of a remote stock-data factory. The
 * cache files are deleted first so the rows come from the database, and the result is checked
 * against the factory's list of market days for the same six-month span ending on the last date.
 */
using System;
using System.Linq;
using jp.co.lordario;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Data.SqlServer.Remoting;
using Xunit;
using StockData = jp.co.lordario.Stock.StockData;

namespace Sql.Tests
{
	/// <summary>A brand's chart data read as the client reads it, through the appSettings connection.</summary>
	[Collection("sql")]
	public class ChartDataTests
	{
		/// <summary>Built as Dratanor.App.Core Config.RemoteStockDataFactoryHelper builds it.</summary>
		class ClientFactory : StockDataFactoryWithLocalCache
		{
			public ClientFactory() : base(new RemoteStockDataFactory(), StockDataFactoryFilterType.TokyoStockExchange) { }
			protected override IBrandDictionary CreateBrandDictionaryInternal() { return new RemoteBrandDictionary(); }
			protected override IMarketDictionary CreateMarketDictionaryInternal() { return new RemoteMarketDictionary(); }
		}

		/// <summary>
		/// Takes the fixture only so the database is running before the test; the remote classes
		/// reach it through configuration.
		/// </summary>
		public ChartDataTests(StandIn db) { }

		[Fact]
		public void ReadsABrandsChartDataThroughTheLocalCacheFactory()
		{
			ClientFactory fac = new ClientFactory();
			fac.DeleteCacheFiles();
			DateTime last = fac.GetLastDate(StockDataType.Day);
			Assert.Equal(new DateTime(2026, 12, 11), last);
			Brand sony = fac.CreateBrandDictionary().FindByCode("6758").Single();
			Assert.Equal("東証一部", fac.CreateMarketDictionary().FindByCode(sony.Market.MarketCode).MarketName);
			DateSpan span = new DateSpan(last.AddMonths(-6), last);
			StockData data = fac.CreateStockData(sony, StockDataType.Day, span, true, true);
			DateTime[] days = fac.GetValidMarketDays(span, StockDataType.Day);
			// One row per valid market day in the span, in the same order.
			Assert.Equal(days, Enumerable.Range(0, data.Count).Select(i => data[i].MarketDate));
			Assert.Equal(1000, sony.VolumeUnit);
			// The volume unit is 1000, and the first row's volume is at least 1000 units of it.
			Assert.True(data[0].Volume >= 1000 * 1000);
		}
	}
}
