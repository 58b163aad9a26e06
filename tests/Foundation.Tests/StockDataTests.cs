/*
 * Exercises StockData loading from in-memory records, with and without filling untraded days and
 * applying split adjustment. It also covers appending, deleting, range queries, the older
 * LocalStockData, PriceRange.Adjust and DateSpan parsing. Series come from TestData or are built
 * inline, with zero-priced records marking days without a trade.
 */
using System;
using jp.co.lordario;
using jp.co.lordario.Stock;
using Xunit;

public class StockDataTests
{
    static StockData Load(bool supplement, bool adjust, params IStockRecord[] recs)
    {
        return new StockData(new StockRecordArrayReader(TestData.Brand("1301", "1301A"), EnumStockDataType.Day, recs), supplement, adjust);
    }

    [Fact]
    public void AdjustsEarlierPricesAndFillsUntradedDays()
    {
        var d = Load(true, true,
            new StockRecord(new DateTime(2024, 1, 4), 0, 0, 0, 0, 0, false),      // before the first trade: dropped
            new StockRecord(new DateTime(2024, 1, 5), 1000, 1000, 1000, 1000, 10),
            new StockRecord(new DateTime(2024, 1, 9), 0, 0, 0, 0, 0, false),      // no trade: carried forward
            new StockRecord(new DateTime(2024, 1, 10), 500, 500, 500, 500, 10, 0.5, EnumCapitalMoveFlag.Split));

        // With filling on, the zero record before the first trade is dropped and the later zero
        // record stays as a day, so 4 records give 3.
        Assert.Equal(3, d.Count);
        // The 1000 close before the 0.5 split becomes 1000 × 0.5 = 500, and the untraded day
        // repeats that adjusted 500.
        Assert.Equal(500, d[0].ClosePrice);
        Assert.Equal(500, d[1].ClosePrice);
        Assert.Equal(new DateTime(2024, 1, 5), d.Span.DateSpan.Start);
        // The span runs over six calendar days yet Days is 3, so Days counts held records.
        Assert.Equal(3, d.Span.Days);
        Assert.Equal(1, d.IndexOf(new DateTime(2024, 1, 9)));
    }

    [Fact]
    public void KeepsRawPricesWhenAskedAndRefusesEmptyData()
    {
        var d = Load(false, false,
            new StockRecord(new DateTime(2024, 1, 5), 1000, 1000, 1000, 1000, 10),
            new StockRecord(new DateTime(2024, 1, 9), 0, 0, 0, 0, 0, false),
            new StockRecord(new DateTime(2024, 1, 10), 500, 500, 500, 500, 10, 0.5, EnumCapitalMoveFlag.Split));
        // With both flags off, the pre-split close stays 1000 and the untraded day keeps its zero
        // close.
        Assert.Equal(1000, d[0].ClosePrice);
        Assert.Equal(0, d[1].ClosePrice);

        // A series whose only record is untraded is left empty, which throws
        // HasNoValidStockDataException.
        Assert.Throws<HasNoValidStockDataException>(() =>
            Load(true, true, new StockRecord(new DateTime(2024, 1, 4), 0, 0, 0, 0, 0, false)));
    }

    [Fact]
    public void AppendsAndDeletesRecords()
    {
        var d = TestData.Daily(5);
        d.AddRange(new IStockRecord[] { new StockRecord(new DateTime(2024, 1, 8), 1, 1, 1, 1, 1), new StockRecord(new DateTime(2024, 1, 9), 2, 2, 2, 2, 1) });
        Assert.Equal(7, d.Count);
        Assert.Equal(new DateTime(2024, 1, 9), d.Span.DateSpan.End);
        d.DeleteRange(new DateSpan(new DateTime(2024, 1, 1), new DateTime(2024, 1, 2)));
        Assert.Equal(new DateTime(2024, 1, 3), d.Span.DateSpan.Start);
        var r = d.GetRange(new DateTime(2024, 1, 3), new DateTime(2024, 1, 5));
        // After the first two days are deleted, the range holds closes 102, 103 and 104, so the
        // high is 104 + 2 = 106 and the low is 102 − 3 = 99.
        Assert.Equal(106, r.High);
        Assert.Equal(99, r.Low);
    }

    [Fact]
    public void DatesBetweenHeldRecordsReachNoRecordPastThem()
    {
        var d = TestData.Daily(7);   // 1/1 to 1/5, then 1/8 and 1/9
        // The range ends on a weekend day but stops at the fifth record: its high is 104 + 2 =
        // 106, not the 107 of the record after the weekend.
        Assert.Equal(106, d.GetRange(new DateTime(2024, 1, 1), new DateTime(2024, 1, 6)).High);
        d.DeleteRange(new DateSpan(new DateTime(2024, 1, 6), new DateTime(2024, 1, 7)));
        // Deleting the two weekend dates removes nothing, since no records are held there.
        Assert.Equal(7, d.Count);
        d.DeleteRange(new DateSpan(new DateTime(2024, 1, 2), new DateTime(2024, 1, 3)));
        d.AddRange(new IStockRecord[] { new StockRecord(new DateTime(2024, 1, 2), 1, 1, 1, 1, 1), new StockRecord(new DateTime(2024, 1, 3), 2, 2, 2, 2, 1) });
        // AddRange puts the re-added days back in date order at indexes 1 and 2, not at the end.
        Assert.Equal(new DateTime(2024, 1, 2), d[1].MarketDate);
        Assert.Equal(new DateTime(2024, 1, 3), d[2].MarketDate);
        Assert.Throws<HasNoValidStockDataException>(() => d.DeleteRange(new DateSpan(new DateTime(2024, 1, 1), new DateTime(2024, 1, 9))));
        // Deleting every day throws and leaves all 7 records in place.
        Assert.Equal(7, d.Count);
    }

    [Fact]
    public void OldGenerationStockDataLoadsFromRecords()
    {
        var recs = new[] {
            new StockRecord(new DateTime(2024, 1, 5), 1000, 1000, 1000, 1000, 10),
            new StockRecord(new DateTime(2024, 1, 10), 500, 500, 500, 500, 10, 0.5, EnumCapitalMoveFlag.Split) };
        // LocalStockData applies the same split adjustment, 1000 × 0.5 = 500, and also rejects an
        // empty record array.
        var d = new LocalStockData(TestData.Brand("1301", "1301A"), StockDataType.Day, recs, true, true);
        Assert.Equal(2, d.Count);
        Assert.Equal(500, d[0].ClosePrice);
        Assert.Equal(new DateTime(2024, 1, 10), d.Span.DateSpan.End);
        Assert.Throws<HasNoValidStockDataException>(() =>
            new LocalStockData(TestData.Brand("1301", "1301A"), StockDataType.Day, new StockRecord[0], true, true));
    }

    [Fact]
    public void PriceRangeAdjustRoundsOutward()
    {
        Assert.Equal(new PriceRange(125, 80), PriceRange.Adjust(new PriceRange(123, 87)));
        Assert.Equal(new PriceRange(850, 50), PriceRange.Adjust(new PriceRange(810, 60)));
        // Equal bounds come back unchanged.
        Assert.Equal(new PriceRange(5, 5), PriceRange.Adjust(new PriceRange(5, 5)));
    }

    [Fact]
    public void DateSpanParsesAndRejects()
    {
        DateSpan s = DateSpan.Parse("2008/11/1-2008/11/30");
        // Both ends are counted, so a span over a 30-day month has 30 days; an impossible day
        // throws FormatException.
        Assert.Equal(30, s.Days);
        Assert.Equal(new DateTime(2008, 11, 30), s.End);
        Assert.Throws<FormatException>(() => DateSpan.Parse("2008/11/31-x"));
        Assert.Equal(new DateTime(2024, 3, 5), ConvertUtility.YYYYMMDDToDate("20240305"));
    }
}
