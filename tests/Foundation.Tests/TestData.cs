/*
 * Builds a brand on one fixed market and a weekday-only daily series for the foundation tests.
 */
using System;
using System.Collections.Generic;
using jp.co.lordario.Stock;

/// <summary>Builds small brands and daily series for the foundation tests.</summary>
static class TestData
{
    public static readonly Market Tokyo = new Market("A", "東証一部");

    public static Brand Brand(string code, string id)
    {
        return new Brand(code, id, "銘柄" + code, Tokyo, new DateTime(2024, 1, 1), BrandAttribute.None);
    }

    /// <summary>Weekdays from 2024-01-01 with closes 100, 101, 102, ...</summary>
    public static StockData Daily(int days)
    {
        var list = new List<IStockRecord>();
        DateTime d = new DateTime(2024, 1, 1);
        for (int i = 0; list.Count < days; d = d.AddDays(1))
        {
            if (d.DayOfWeek == DayOfWeek.Saturday || d.DayOfWeek == DayOfWeek.Sunday) continue;
            // i advances only on weekdays, so Daily(7) gives closes 100 to 106 with open c − 1,
            // high c + 2 and low c − 3. For example, the last record's high is 108.
            double c = 100 + i++;
            list.Add(new StockRecord(d, c - 1, c + 2, c - 3, c, 1000));
        }
        return new StockData(new StockRecordArrayReader(Brand("1301", "1301A"), EnumStockDataType.Day, list.ToArray()));
    }
}
