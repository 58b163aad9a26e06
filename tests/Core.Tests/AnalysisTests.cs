/*
 * Checks the Dratanor indicators and the sudden-fall analysis against CoreData's alternating
 * 1000/1010 series. The checks run on one stock data object first, then through the data factory
 * and its cache, and last through screening that writes the matched days to an XML file and reads
 * them back by date. Each test works in its own temp copy of the default config files, so the
 * files the tests write leave other tests untouched.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using jp.co.lordario;
using jp.co.lordario.Dratanor;
using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.Stock;
using Xunit;

public class AnalysisTests
{
    /// <summary>
    /// Index of the final day of every CoreData series; tests that pass it as a drop get a signal
    /// on the last day only.
    /// </summary>
    const int Last = CoreData.Days - 1;

    /// <summary>The shipped standard condition with only the sudden-fall sell enabled: a close 10 % under the 5-day high.</summary>
    static DratanorAnalyzerItem SuddenFallItem(string dir)
    {
        // The changes below are made on the loaded item only; nothing is saved back to the
        // condition file.
        var item = CoreData.Manager(dir).GetAnalyzer(null);
        var sf = item.NormalAnalyzer.Condition.SuddenFallSel;
        // Both the Pre and Main parts get the same 0.1 threshold. On the drop day a close of 800
        // against the 1015 highs of the days before is a fall of about 21 %, well over 10 %.
        sf.Pre.Use = sf.Main.Use = true;
        sf.Pre.Value = 0.1;
        sf.Main.Value = 0.1;
        return item;
    }

    [Fact]
    public void IndicatorLinesFollowTheDataConfig()
    {
        var cfg = CoreData.Manager(CoreData.DefaultDir()).GetDataConfig();
        var data = new DratanorStockData(CoreData.Daily(CoreData.Brand("1301")), cfg);
        Assert.Equal(new[] { 5, 13, 25, 75 }, Array.ConvertAll(data.GetMLines(), l => l.Day));
        // With 25 days ending at index 129, the window is indexes 105 to 129: 13 odd days closing
        // at 1010 and 12 even days at 1000, so (13×1010 + 12×1000) / 25 = 1005.2.
        Assert.Equal(1005.2, data.MLine.Ave[Last], 6);
        // The near high and low equal the alternating closes 1010 and 1000, not the 1015 and 995
        // intraday extremes the series also carries.
        Assert.Equal(1010, data.NearHighLow[Last].High);
        Assert.Equal(1000, data.NearHighLow[Last].Low);
        // Here 1 − 1000/1010 ≈ 0.0099, checked to nine places.
        Assert.Equal(1 - 1000.0 / 1010, data.MHighLow.GetBriskFrequency(Last), 9);
        Assert.Equal(2, data.PriceAves.Count);
        Assert.Equal(25, data.VolumeAve.Day);
    }

    [Fact]
    public void AnalyzerJudgesOneDayAndEveryDay()
    {
        string dir = CoreData.DefaultDir();
        var cfg = CoreData.Manager(dir).GetDataConfig();
        var analyzer = SuddenFallItem(dir).NormalAnalyzer;
        var data = new DratanorStockData(CoreData.Daily(CoreData.Brand("1301"), Last), cfg);

        Assert.Equal(EnumAnalysisType.SuddenFallSel, analyzer.DoAnalyze(data, Last));
        Assert.Equal(EnumAnalysisType.None, analyzer.DoAnalyze(data, Last - 1));
        // A weekend date is not in the weekday-only series, so the date overload throws
        // ArgumentOutOfRangeException instead of returning None.
        Assert.Throws<ArgumentOutOfRangeException>(() => analyzer.DoAnalyze(data, new DateTime(2024, 1, 6)));

        // Runs the analyzer over the whole series and lists the indexes that qualified; the
        // indexer gives the result for one index.
        var all = new DratanorAnalizedData(data, analyzer);
        Assert.Equal(new[] { Last }, all.QualifiedIndexs);
        Assert.Equal(EnumAnalysisType.SuddenFallSel, all[Last]);

        // no signal before index 99, even on a qualifying day
        var early = new DratanorStockData(CoreData.Daily(CoreData.Brand("1301"), 60), cfg);
        Assert.Empty(new DratanorAnalizedData(early, analyzer).QualifiedIndexs);
    }

    [Fact]
    public void DataFactoryCachesAnalysedDataAndFetchesTheIndex()
    {
        string dir = CoreData.DefaultDir();
        // The index series goes first because MemoryStockDataFactory hands out its first series as
        // the default data.
        var index = CoreData.Daily(CoreData.Brand("1001", BrandAttribute.Index));
        var brand = CoreData.Brand("1301");
        var fac = new MemoryStockDataFactory(index, CoreData.Daily(brand, Last));
        var item = SuddenFallItem(dir);
        var df = new DratanorDataFactory(fac, CoreData.Manager(dir), new DratanorExtractedXmlDataManager(Path.Combine(dir, "x.xml")));

        var d = (DratanorAnalizedData)df.GetDratanorData(brand, StockDataType.Day, CoreData.Day(Last), item);
        Assert.Equal(EnumAnalysisType.SuddenFallSel, d[Last]);
        Assert.Same(index, item.NormalAnalyzer.Nikkei.StockData);
        // A second request with the same brand, type, date and item returns the very same object,
        // so the factory caches its result.
        Assert.Same(d, df.GetDratanorData(brand, StockDataType.Day, CoreData.Day(Last), item));

        // For the index brand itself, the item's IndexAnalyzer is used instead of NormalAnalyzer.
        var i = (DratanorAnalizedData)df.GetDratanorData(index.Brand, StockDataType.Day, CoreData.Day(Last), item);
        Assert.Same(item.IndexAnalyzer, i.Analyzer);
        Assert.IsType<DratanorStockData>(df.GetDratanorData(brand, StockDataType.Day, CoreData.Day(Last), null));
    }

    [Fact]
    public void ScreeningWritesExtractedDataThatIsQueriedByDate()
    {
        string dir = CoreData.DefaultDir();
        var a = CoreData.Brand("1301");
        var b = CoreData.Brand("1332");
        var fac = new MemoryStockDataFactory(CoreData.Daily(CoreData.Brand("1001", BrandAttribute.Index)), CoreData.Daily(a, Last), CoreData.Daily(b));
        var analyzers = new DratanorAnalyzerCollection();
        analyzers.Add(SuddenFallItem(dir));
        string file = Path.Combine(dir, "extracted.xml");
        var builder = new DratanorExtractedXmlDataBuilder(CoreData.Manager(dir).GetDataConfig(), analyzers, file);
        var brands = new BrandCollection();
        brands.Add(a);
        brands.Add(b);

        Assert.True(builder.Build(brands, new DateSpan(CoreData.Day(100), CoreData.Day(Last)), new DateSpan(CoreData.Day(0), CoreData.Day(Last)), fac));
        builder.Commit();

        var mng = new DratanorExtractedXmlDataManager(file);
        Assert.Equal(new[] { CoreData.Day(Last) }, mng.GetDateList());
        var ds = mng.GetExtractedDataSet(new DateSpan(CoreData.Day(Last), CoreData.Day(Last)));
        // DataTable.Select with an empty filter returns every row, here sorted by MarketDate; the
        // single extracted row is the first.
        var row = (DratanorExtractedDataSet.ExtractDataRow)ds.ExtractData.Select("", "MarketDate ASC")[0];
        Assert.Equal("1301", row.BrandCode);
        Assert.Equal((int)EnumAnalysisType.SuddenFallSel, row.AnalysisResult);
        Assert.Equal(800, row.ClosePrice);

        // the set crosses .NET Remoting as a typed set
        var f = new BinaryFormatter();
        var s = new MemoryStream();
        f.Serialize(s, ds);
        s.Position = 0;
        // BrandID comes back as the code plus A, the form CoreData.Brand gives every brand.
        Assert.Equal("1301A", ((DratanorExtractedDataSet)f.Deserialize(s)).ExtractData.Select()[0]["BrandID"]);

        mng.Delete(new DateSpan(CoreData.Day(0), CoreData.Day(Last)));
        Assert.Empty(mng.GetDateList());
    }
}
