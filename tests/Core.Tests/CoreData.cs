/*
 * Supplies the shared fixtures for the Dratanor tests. These are brands on one market whose ID is
 * the code plus A, weekday dates counted from a fixed start, and a 130-day series alternating
 * between two closes with optional drops to 800. There is also a fresh temp copy of the shipped
 * default files with a config manager on it. MemoryStockDataFactory serves those series by BrandID
 * and treats the first one as the default, so tests pass the index series first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using jp.co.lordario;
using jp.co.lordario.Dratanor.Config;
using jp.co.lordario.Stock;

/// <summary>Brands, daily series and a copy of the shipped default files for the Dratanor tests.</summary>
static class CoreData
{
    public static readonly Market Tokyo = new Market("A", "東証一部");
    /// <summary>
    /// Length of every Daily series; the analysis tests rely on days past index 99.
    /// </summary>
    public const int Days = 130;

    public static Brand Brand(string code, BrandAttribute attr = BrandAttribute.None)
    {
        // For example, code 1301 gives BrandID 1301A.
        return new Brand(code, code + "A", "銘柄" + code, Tokyo, new DateTime(2024, 1, 1), attr);
    }

    /// <summary>Date of the n-th weekday from 2024-01-01.</summary>
    public static DateTime Day(int n)
    {
        DateTime d = new DateTime(2024, 1, 1);
        // The for update also runs on continue, so weekend days move the date without counting.
        // Because i counts weekdays from zero, Day(0) is the start date when it is a weekday and
        // Day(5) is the sixth weekday.
        for (int i = 0; ; d = d.AddDays(1))
        {
            if (d.DayOfWeek == DayOfWeek.Saturday || d.DayOfWeek == DayOfWeek.Sunday) continue;
            if (i++ == n) return d;
        }
    }

    /// <summary>Closes alternate 1000/1010 (high +5, low -5), except 800 on the days in drops.</summary>
    public static StockData Daily(Brand b, params int[] drops)
    {
        var list = new List<IStockRecord>();
        for (int i = 0; i < Days; i++)
        {
            // Even indexes close at 1000 and odd ones at 1010, and an index listed in drops closes
            // at 800. For example, index 129 as a drop gives open and close 800, high 805 and low
            // 795.
            double c = Array.IndexOf(drops, i) >= 0 ? 800 : 1000 + (i % 2) * 10;
            list.Add(new StockRecord(Day(i), c, c + 5, c - 5, c, 100000));
        }
        return new StockData(new StockRecordArrayReader(b, EnumStockDataType.Day, list.ToArray()));
    }

    /// <summary>A temp folder holding the files of Web.WebService.DratanorService's site/default.</summary>
    public static string DefaultDir()
    {
        // Climbs from the base directory until the solution file is found. The trailing slash is
        // trimmed first because GetDirectoryName of a path ending in a slash only strips that
        // slash.
        string root = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "Lordario.slnx"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
        string dir = Path.Combine(Path.GetTempPath(), "core-" + Guid.NewGuid().ToString("N"));
        // A new GUID-named folder per call lets each test save, overwrite or delete config files
        // without touching other tests; only the top-level files are copied, not subfolders.
        Directory.CreateDirectory(dir);
        foreach (string f in Directory.GetFiles(Path.Combine(root, "jp.co.lordario.Web.WebService.DratanorService/site/default")))
            File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
        return dir;
    }

    public static DratanorConfigXmlManager Manager(string dir)
    {
        return new DratanorConfigXmlManager(Path.Combine(dir, "GoldenRule.config"));
    }
}

/// <summary>Stock data held in memory; the first series is the default (index) brand.</summary>
class MemoryStockDataFactory : IStockDataFactory
{
    readonly List<StockData> _data;
    public MemoryStockDataFactory(params StockData[] data) { _data = new List<StockData>(data); }

    public StockData CreateStockData(Brand brand, StockDataType dataType, DateSpan span)
    {
        return CreateStockData(brand, dataType, span, true, true);
    }
    public StockData CreateStockData(Brand brand, StockDataType dataType, DateSpan span, bool supplementNoneTrade, bool useAdjustValue)
    {
        // The data type, span and both flags are ignored: the series is chosen by BrandID alone,
        // and List.Find gives null when none matches.
        return _data.Find(d => d.Brand.BrandID == brand.BrandID);
    }
    public StockData GetDefaultStockData(DateSpan span, StockDataType dataType) { return _data[0]; }
    public IBrandDictionary CreateBrandDictionary() { throw new NotSupportedException(); }
    public IMarketDictionary CreateMarketDictionary() { throw new NotSupportedException(); }
    public DateTime[] GetValidMarketDays(DateSpan span, StockDataType dataType) { throw new NotSupportedException(); }
    public DateTime[] GetValidMarketDays(StockDataType dataType) { throw new NotSupportedException(); }
    /// <summary>
    /// The last date is taken from the first, default series.
    /// </summary>
    public DateTime GetLastDate(StockDataType dataType) { return _data[0][_data[0].Count - 1].MarketDate; }
    public void ClearCache() { }
    public event EventHandler CacheCleared { add { } remove { } }
    public string DataSource { get { return "memory"; } }
    public IStockRecordReaderFactory StockRecordReaderFactory { get { return null; } }
}
