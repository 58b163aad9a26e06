/*
 * Writes single-record daily distribution files into a per-test temp folder and reads them back
 * through DistributeDataManager and DistributeDataCsv. It then aggregates three daily files into
 * one weekly bar with TermDataBuilder. xUnit creates a new instance for each test, so every test
 * gets its own folder, and Dispose deletes it with its contents.
 */
using System;
using System.IO;
using jp.co.lordario;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Distribute;
using Xunit;

public class DistributeTests : IDisposable
{
    readonly string _dir = Path.Combine(Path.GetTempPath(), "dist" + Guid.NewGuid().ToString("N"));

    public DistributeTests() { Directory.CreateDirectory(_dir); }
    public void Dispose() { Directory.Delete(_dir, true); }

    void WriteDay(DateTime date, double open, double high, double low, double close, double volume, double adjust)
    {
        // Any adjust other than 1 is written as a split, so the 0.5 days below carry
        // EnumCapitalMoveFlag.Split.
        var rec = new StockRecord(date, open, high, low, close, volume, adjust, adjust == 1 ? EnumCapitalMoveFlag.None : EnumCapitalMoveFlag.Split);
        new DistributeDataCsvFileWriter().Write(
            new[] { new DistributeStockRecord(rec, "1301", "A", "極洋", StockDataType.Day) },
            new DistributeFileInfo(date, _dir, StockDataType.Day));
    }

    [Fact]
    public void ReadsShiftJisDailyFile()
    {
        WriteDay(new DateTime(2024, 3, 5), 100, 110, 90, 105, 5000, 0.5);
        // The file is named after the record's date in yyyyMMdd form with an .inv extension, and
        // its text is read back as Shift_JIS.
        string path = Path.Combine(_dir, "20240305.inv");
        Assert.StartsWith("20240305,1,0,Lordario", File.ReadAllLines(path, TextEncodeUtility.Shift_JIS)[0]);

        var data = new DistributeDataManager(_dir).GetData(new DateTime(2024, 3, 5), StockDataType.Day);
        Assert.Equal(1, data.Count);
        Assert.Equal("極洋", data[0].BrandName);
        Assert.Equal("A", data[0].MarketCode);
        Assert.Equal(105, data[0].ClosePrice);
        Assert.Equal(0.5, data[0].AdjustValue);
        Assert.Equal(EnumCapitalMoveFlag.Split, data[0].MoveFlag);
        // A date with no file gives null, not an empty result.
        Assert.Null(new DistributeDataManager(_dir).GetData(new DateTime(2024, 3, 6), StockDataType.Day));
    }

    [Fact]
    public void ShortLinesTakeTheSplitColumnAndHeaderDateMustMatch()
    {
        string path = Path.Combine(_dir, "20240306.inv");
        // This hand-written line has nine fields; the reader still yields adjust 0.5 and market
        // code A from it.
        File.WriteAllLines(path, new[] { "20240306,1,0,Lordario", "1301,t1,極洋,100,110,90,105,5000,100" }, TextEncodeUtility.Shift_JIS);
        var data = new DistributeDataCsv(path);
        Assert.Equal(0.5, data[0].AdjustValue);
        Assert.Equal("A", data[0].MarketCode);

        string bad = Path.Combine(_dir, "20240307.inv");
        File.WriteAllLines(bad, new[] { "20240306,1,0,Lordario" }, TextEncodeUtility.Shift_JIS);
        // The file name's date and the header's date differ by one day, and the reader rejects
        // that with InvalidStockDataException.
        Assert.Throws<InvalidStockDataException>(() => new DistributeDataCsv(bad));
    }

    [Fact]
    public void BuildsWeeklyBarsFromDailyFiles()
    {
        WriteDay(new DateTime(2024, 3, 4), 100, 120, 95, 110, 1000, 1);
        WriteDay(new DateTime(2024, 3, 5), 111, 130, 105, 125, 2000, 1);
        WriteDay(new DateTime(2024, 3, 6), 124, 126, 90, 100, 3000, 0.5);

        var bars = new TermDataBuilder(new DistributeDataManager(_dir))
            .Build(new DateSpan(new DateTime(2024, 3, 4), new DateTime(2024, 3, 8)), StockDataType.Week);

        Assert.Equal(1, bars.Count);
        IDistributeStockRecord w = bars[0];
        // The three days fall in one week and give one bar: the first open 100, the highest high
        // 130, the lowest low 90, the last close 100, and volume 1000 + 2000 + 3000 = 6000.
        Assert.Equal(100, w.OpenPrice);
        Assert.Equal(130, w.HighPrice);
        Assert.Equal(90, w.LowPrice);
        Assert.Equal(100, w.ClosePrice);
        Assert.Equal(6000, w.Volume);
        // The split day's 0.5 adjust reaches the bar, and the bar is dated on the last day with
        // data, not on the span's end.
        Assert.Equal(0.5, w.AdjustValue);
        Assert.Equal(new DateTime(2024, 3, 6), w.MarketDate);
        // Asking TermDataBuilder for daily bars throws ArgumentException.
        Assert.Throws<ArgumentException>(() => new TermDataBuilder(new DistributeDataManager(_dir)).Build(new DateSpan(new DateTime(2024, 3, 4), new DateTime(2024, 3, 8)), StockDataType.Day));
    }
}
