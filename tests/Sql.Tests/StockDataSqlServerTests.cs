/*
 * Checks the stock-data SQL Server classes over fresh connections to the shared database: brand
 * and market lookups, stepping between brands, weekly and monthly data built from daily rows,
 * market days, appending and deleting a day's records, editing the brand dictionary, and how a SQL
 * error reaches the caller. Tests that write use a day after the seeded last day or a new brand
 * code, and remove it again at the end.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using jp.co.lordario;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Data.SqlServer;
using jp.co.lordario.Stock.Distribute;
using Xunit;
using StockData = jp.co.lordario.Stock.StockData;

namespace Sql.Tests
{
	/// <summary>Stock.Data.SqlServer over a real connection to the stand-in.</summary>
	[Collection("sql")]
	public class StockDataSqlServerTests
	{
		/// <summary>
		/// Last seeded trading day; both the daily and the monthly last date report it.
		/// </summary>
		static readonly DateTime LastDay = new DateTime(2026, 12, 11);
		readonly StandIn _db;
		public StockDataSqlServerTests(StandIn db) { _db = db; }

		/// <summary>
		/// A new dictionary on its own connection for each call.
		/// </summary>
		BrandDictionary Dic() { return new BrandDictionary(_db.Connect()); }

		[Fact]
		public void FindsBrandsByIdCodeMarketNameAndKey()
		{
			BrandDictionary dic = Dic();
			Brand def = dic.GetDefaultBrand();
			Assert.Equal("1001A", def.BrandID);
			Assert.Equal("日経平均株価", def.CompanyName);
			// A code can map to several brand IDs, one per market.
			Assert.Equal(new[] { "7203A", "7203C" }, dic.FindByCode("7203").Select(b => b.BrandID));
			Assert.Equal("7203C", dic.FindByCodeAndMarket("7203", new Market("C", "名証")).BrandID);
			// A code with no brand in the given market throws instead of returning null; so does
			// an unknown brand ID.
			Assert.Throws<BrandNotFoundException>(() => dic.FindByCodeAndMarket("7203", new Market("B", "東証二部")));
			Assert.Throws<BrandNotFoundException>(() => dic.FindByID("0000X"));
			Assert.Equal("6758A", dic.FindByName("ソニーグループ", true).Single().BrandID);
			// With the flag true the full name matches but a shortened one finds nothing.
			Assert.Empty(dic.FindByName("ソニ", true));
			Assert.Equal(new[] { "9984A" }, dic.FindByName("ソフトバンク", false).Select(b => b.BrandID));
			// Find accepts either a code prefix or a name: 65 finds 6501A, the name finds 6758A.
			Assert.Equal(new[] { "6501A", "6758A" }, dic.Find("65").Concat(dic.Find("ソニー")).Select(b => b.BrandID));
		}

		[Fact]
		public void StepsThroughBrandsAndStopsAtTheEnds()
		{
			BrandDictionary dic = Dic();
			// A null code steps from outside the list, so FindNext gives the first brand and
			// FindPrev the last; each end carries the flag that it has no brand beyond it.
			Brand first = dic.FindNext((string)null).Single();
			Assert.Equal("1001", first.Code);
			Assert.True((first.Attribute & BrandAttribute.NotPreviousBrand) != 0);
			Assert.Empty(dic.FindPrev("1001"));
			Brand last = dic.FindPrev((string)null).Single();
			Assert.Equal("9984", last.Code);
			Assert.True((last.Attribute & BrandAttribute.NotNextBrand) != 0);
			// Stepping past either end gives an empty result, not an exception.
			Assert.Empty(dic.FindNext("9984"));
			// The next code after 6758 is 7203, and its brands in both markets come back.
			Assert.Equal(new[] { "7203A", "7203C" }, dic.FindNext("6758").Select(b => b.BrandID));
			Assert.Equal("6758", dic.FindPrev("7203").Single().Code);
		}

		[Fact]
		public void ListsBrandsByMarketAndTheMarkets()
		{
			MarketDictionary markets = new MarketDictionary(_db.Connect());
			Assert.Equal(3, markets.GetMarketCollection().Count);
			Market b = markets.FindByCode("B");
			Assert.Equal("東証二部", b.MarketName);
			// FindByName hands out the very Market instance FindByCode returned.
			Assert.Same(b, markets.FindByName("東証二部"));
			BrandCollection all = Dic().GetBrandCollection();
			// At least, not exactly, 12, because UpdatesTheBrandDictionary may have added a brand
			// by the time this runs.
			Assert.True(all.Count >= 12);
			Assert.Equal("1001A", Dic().GetBrandCollection(BrandAttribute.Index).Cast<Brand>().Single().BrandID);
			// Filtering by two markets returns only the brands listed in those markets.
			BrandCollection some = Dic().GetBrandCollection(new[] { b, markets.FindByCode("C") });
			Assert.Equal(new[] { "3003B", "7203C" }, some.Cast<Brand>().Select(x => x.BrandID));
		}

		[Fact]
		public void ReadsDailyWeeklyAndMonthlyDataForASpan()
		{
			StockDataFactory fac = new StockDataFactory(_db.Connect());
			Brand toyota = fac.CreateBrandDictionary().FindByID("7203A");
			DateSpan span = new DateSpan(new DateTime(2026, 11, 2), new DateTime(2026, 11, 30));
			StockData day = fac.CreateStockData(toyota, StockDataType.Day, span);
			StockData week = fac.CreateStockData(toyota, StockDataType.Week, span);
			// The monthly span starts on the first of the month rather than on its first trading
			// day.
			StockData month = fac.CreateStockData(toyota, StockDataType.Month, new DateSpan(new DateTime(2026, 11, 1), new DateTime(2026, 11, 30)));
			Assert.Equal(21, day.Count);
			// Passing false for both flags gives data without adjusted values.
			Assert.False(fac.CreateStockData(toyota, StockDataType.Day, span, false, false).UseAdjustValue);
			Assert.Equal(new DateTime(2026, 11, 2), day[0].MarketDate);
			// The first weekly row is dated on the fifth daily row's date and carries that day's
			// close and the highest high of the first five days.
			Assert.Equal(new DateTime(2026, 11, 6), week[0].MarketDate);
			Assert.Equal(day[4].ClosePrice, week[0].ClosePrice);
			Assert.Equal(Enumerable.Range(0, 5).Max(i => day[i].HighPrice), week[0].HighPrice);
			// The monthly row carries the last day's close and the sum of all 21 daily volumes,
			// compared to three decimal places.
			Assert.Equal(day[20].ClosePrice, month[0].ClosePrice);
			Assert.Equal(Enumerable.Range(0, 21).Sum(i => day[i].Volume), month[0].Volume, 3);
		}

		[Fact]
		public void GivesMarketDaysAndLastDate()
		{
			StockDataFactory fac = new StockDataFactory(_db.Connect());
			DateTime[] days = fac.GetValidMarketDays(StockDataType.Day);
			Assert.Equal(LastDay, days.Last());
			// No Sunday or New Year's Day appears among the market days.
			Assert.DoesNotContain(days, d => d.DayOfWeek == DayOfWeek.Sunday || d.Month == 1 && d.Day == 1);
			Assert.Equal(LastDay, fac.GetLastDate(StockDataType.Day));
			// The monthly last date is the last trading day itself, not a month-end date.
			Assert.Equal(LastDay, fac.GetLastDate(StockDataType.Month));
		}

		[Fact]
		public void AppendsRecordsThenReadsAndDeletesADay()
		{
			// A day after the seeded last day, so no other test reads it.
			DateTime day = new DateTime(2026, 12, 14);
			Brand nissui = Dic().FindByID("1332A");
			Brand jt = Dic().FindByID("2914A");
			// All reads happen after the appender's using block has ended.
			using(StockDataAppender app = new StockDataAppender(_db.Connect(), StockDataType.Day))
			{
				app.Append(day, new IDistributeStockRecord[] {
					new DistributeStockRecord(new StockRecord(day, 910, 930, 905, 925, 1500, 1.0, EnumCapitalMoveFlag.None, true), "1332", "A", "日水", StockDataType.Day),
					new DistributeStockRecord(new StockRecord(day, 4300, 4350, 4280, 4333, 2500, 1.0, EnumCapitalMoveFlag.None, true), "2914", "A", "ＪＴ", StockDataType.Day) },
					new BrandCollection(new[] { nissui, jt }));
			}
			DBUtility util = new DBUtility(_db.Connect());
			DistributeStockRecord[] got = util.GetDistributeRecordAry(day, StockDataType.Day);
			// Both appended records come back for the day, with the brand name given in the
			// record.
			Assert.Equal(new[] { "1332", "2914" }, got.Select(r => r.Code));
			Assert.Equal(925, got[0].ClosePrice);
			Assert.Equal("日水", got[0].BrandName);
			// The overload with a brand collection returns only those brands' records.
			Assert.Equal(4333, util.GetDistributeRecordAry(day, new BrandCollection(new[] { jt }), StockDataType.Day).Single().ClosePrice);

			// Deleting one brand's day leaves the other brand's record in place.
			util.DeleteStockData(StockDataType.Day, nissui, day);
			Assert.Equal(new[] { "2914" }, util.GetDistributeRecordAry(day, StockDataType.Day).Select(r => r.Code));
			// The whole-day delete throws on a plain connection, while the same call on a
			// connection whose string adds Connect Timeout=240 goes through and empties the day.
			Assert.Throws<InvalidOperationException>(() => util.DeleteStockData(StockDataType.Day, day));
			new DBUtility(_db.Connect(";Connect Timeout=240")).DeleteStockData(StockDataType.Day, day);
			Assert.Empty(util.GetDistributeRecordAry(day, StockDataType.Day));
		}

		[Fact]
		public void UpdatesTheBrandDictionary()
		{
			BrandDictionary dic = Dic();
			Market a = new Market("A", "東証一部"), b = new Market("B", "東証二部");
			DateTime now = new DateTime(2026, 12, 12);
			Brand added = new Brand("5020", "5020A", "ＥＮＥＯＳ", "ＥＮＥＯＳホールディングス", a, 1, 1000, "エネオス", "", now, BrandAttribute.None);
			BrandCollection news = new BrandCollection(new[] { added });
			// BrandEditInfo takes, in order, brands to add, brands to remove, name changes and
			// market changes.
			dic.UpdateDictionary(new BrandEditInfo(news, new BrandCollection(), new ChangedBrandCollection(), new ChangedBrandCollection()));
			Assert.Equal("ＥＮＥＯＳ", dic.FindByID("5020A").SymbolName);
			Assert.Equal("エネオス", dic.FindByID("5020A").kana);

			Brand renamed = new Brand("5020", "5020A", "ＥＮＥＯＳ ＨＤ", "ＥＮＥＯＳホールディングス", a, 1, 1000, "エネオス", "", now, BrandAttribute.None);
			Brand moved = new Brand("5020", "5020A", "ＥＮＥＯＳ ＨＤ", "ＥＮＥＯＳホールディングス", b, 1, 1000, "エネオス", "", now, BrandAttribute.None);
			ChangedBrandCollection names = new ChangedBrandCollection(), markets = new ChangedBrandCollection();
			// Each change is an old and new pair; the market change starts from the renamed brand,
			// so both edits apply in one update.
			names.Add(new ChangedBrand(added, renamed));
			markets.Add(new ChangedBrand(renamed, moved));
			dic.UpdateDictionary(new BrandEditInfo(new BrandCollection(), new BrandCollection(), names, markets));
			Brand found = dic.FindByID("5020A");
			Assert.Equal("ＥＮＥＯＳ ＨＤ", found.SymbolName);
			Assert.Equal("B", found.Market.MarketCode);

			// Listed in the removal collection, the brand is gone and the code finds nothing.
			dic.UpdateDictionary(new BrandEditInfo(new BrandCollection(), new BrandCollection(new[] { moved }), new ChangedBrandCollection(), new ChangedBrandCollection()));
			Assert.Empty(dic.FindByCode("5020"));
		}

		[Fact]
		public void ASqlErrorReachesTheCallerAsSqlException()
		{
			using(SqlConnection con = _db.Connect())
			using(SqlCommand cmd = new SqlCommand("NoSuchProcedure", con) { CommandType = System.Data.CommandType.StoredProcedure })
			{
				con.Open();
				SqlException e = Assert.Throws<SqlException>(() => cmd.ExecuteNonQuery());
				// The server's error number is carried on the exception, and the connection stays
				// open after the failed command.
				Assert.Equal(2812, e.Number);
				Assert.Equal(System.Data.ConnectionState.Open, con.State);
			}
		}
	}
}
