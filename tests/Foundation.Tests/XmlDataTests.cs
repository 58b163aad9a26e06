/*
 * Round-trips market and brand dictionaries, favourite brand lists and step-line settings through
 * XML files, then checks the lookups each reader offers. The files sit in a per-test temp folder
 * that Dispose deletes. PortfolioTests saves one holding to its own temp file and checks the
 * values computed when it is read back.
 */
using System;
using System.IO;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Chart;
using jp.co.lordario.Stock.Data.Xml;
using Xunit;

public class XmlDataTests : IDisposable
{
    readonly string _dir = Path.Combine(Path.GetTempPath(), "xml" + Guid.NewGuid().ToString("N"));

    public XmlDataTests() { Directory.CreateDirectory(_dir); }
    public void Dispose() { Directory.Delete(_dir, true); }

    [Fact]
    public void DictionariesRoundTripAndSearch()
    {
        var markets = new MarketCollection(new[] { TestData.Tokyo, new Market("B", "東証二部") });
        string mFile = Path.Combine(_dir, "market.xml"), bFile = Path.Combine(_dir, "brand.xml");
        new MarketDictionaryXmlWriter().Write(markets, mFile);
        var mDic = new MarketDictionary(mFile);
        Assert.Equal("東証二部", mDic.FindByCode("B").MarketName);

        var brands = new BrandCollection();
        brands.Add(new Brand("1001", "1001A", "日経平均", TestData.Tokyo, new DateTime(2024, 1, 1), BrandAttribute.Index));
        brands.Add(TestData.Brand("1301", "1301A"));
        // Two brands share code 1301 on different markets, which FindByCode and
        // FindByCodeAndMarket tell apart.
        brands.Add(new Brand("1301", "1301B", "銘柄1301", mDic.FindByCode("B"), new DateTime(2024, 1, 1), BrandAttribute.None));
        brands.Add(TestData.Brand("1332", "1332A"));
        brands.Sorted = true;
        new BrandDictionaryXmlWriter().Write(brands, bFile);

        var dic = new BrandDictionary(bFile, mDic);
        // The default brand is the one with the Index attribute.
        Assert.Equal("1001A", dic.GetDefaultBrand().BrandID);
        Assert.Equal(BrandAttribute.Index, dic.GetDefaultBrand().Attribute);
        Assert.Equal("1301B", dic.FindByCodeAndMarket("1301", mDic.FindByCode("B")).BrandID);
        Assert.Equal(2, dic.FindByCode("1301").Length);
        // FindNext and FindPrev step through the sorted codes; past the last code, 1332, the
        // result is empty.
        Assert.Equal("1332", dic.FindNext("1301")[0].Code);
        Assert.Equal("1001", dic.FindPrev("1301")[0].Code);
        Assert.Empty(dic.FindNext("1332"));
        // With false, the three names starting with 銘柄13 match; with true, none does.
        Assert.Equal(3, dic.FindByName("銘柄13", false).Length);
        Assert.Empty(dic.FindByName("銘柄13", true));
        Assert.Equal(4, dic.GetBrandCollection().Count);
        Assert.Throws<BrandNotFoundException>(() => dic.FindByID("9999A"));
    }

    [Fact]
    public void FavouritesAreKeptInTheFile()
    {
        string file = Path.Combine(_dir, "favorite.xml");
        var mng = new NamedBrandManager(file);
        Assert.Empty(mng.GetNames());
        mng.CreateNew("空");
        mng.CreateNew("お気に入り").Add(TestData.Brand("1301", "1301A"));
        mng.Update();

        var again = new NamedBrandManager(file);
        // Names come back in creation order, and a list with no brands is kept.
        Assert.Equal(new[] { "空", "お気に入り" }, again.GetNames());
        Assert.Equal("1301A", again.GetBrands("お気に入り")[0].BrandID);
    }

    [Fact]
    public void StepLineSettingsRoundTrip()
    {
        string file = Path.Combine(_dir, "step.xml");
        var items = new BrandStepLineConfigCollection();
        items.Add(new BrandStepLineConfig("1301A",
            new StepLineConfig(StepTradeLinePolicy.Buy, true, new DateTime(2024, 1, 5), 1000, 900, 50),
            new StepLineConfig(StepTradeLinePolicy.Sel, false, new DateTime(2024, 1, 5), 0, 0, 0)));
        new StepLineConfigXmlWriter().Write(items, file);

        var read = new StepLineConfigXmlReader().Read(file);
        Assert.Single(read);
        Assert.Equal(1000, read[0].BuyConfig.GoPoint);
        Assert.Equal(50, read[0].BuyConfig.Interval);
        Assert.True(read[0].BuyConfig.Use);
        Assert.False(read[0].SelConfig.Use);
        // Reading a file that does not exist gives an empty collection.
        Assert.Empty(new StepLineConfigXmlReader().Read(Path.Combine(_dir, "none.xml")));
    }
}

public class PortfolioTests
{
    [Fact]
    public void SavedHoldingsComeBackWithTheirProfit()
    {
        string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "pf" + Guid.NewGuid().ToString("N") + ".xml");
        var mng = new jp.co.lordario.Stock.Portfolio.PortfolioManager(new jp.co.lordario.Stock.Portfolio.PortfolioXmlFileDataProvider(file));
        Assert.Empty(mng.GetItems());
        var rec = new StockRecord(new DateTime(2024, 1, 5), 1000, 1100, 950, 1050, 100);
        mng.Save(new[] { new jp.co.lordario.Stock.Portfolio.PortfolioInfo(TestData.Brand("1301", "1301A"), rec, 100, 1000) });

        var items = mng.GetItems();
        // The file is deleted before the assertions, so it is removed even when one of them fails.
        File.Delete(file);
        Assert.Single(items);
        Assert.Equal("1301A", items[0].Brand.BrandID);
        Assert.Equal(100, items[0].HoldCount);
        // Holding 100 at a cost of 1000 with a close of 1050 gives profit (1050 − 1000) × 100 =
        // 5000 and evaluation 1050 × 100 = 105000.
        Assert.Equal(5000, items[0].Profit);
        Assert.Equal(105000, items[0].Evaluation);
    }
}
