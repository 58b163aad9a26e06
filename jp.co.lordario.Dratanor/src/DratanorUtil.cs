/*
 * Works out the date span needed for day, week or month stock data.
 */
using System;

using jp.co.lordario.Stock;

namespace jp.co.lordario.Dratanor
{
	public class DratanorUtil
	{
		private DratanorUtil()
		{
		}

		public const int MAX_WEEK_MONTH_RECORD_COUNT = 300;
		public const int DEFAULT_REQUIRED_YEAR = 3;

		public static DateSpan CalcDateSpan(DateTime lastDate, StockDataType dataType)
		{
			if (dataType.DataType == StockDataType.Day.DataType)
			{
				return new DateSpan(lastDate, new TimeSpan(365 * 3, 0, 0, 0));
			}

			if (dataType.DataType == StockDataType.Week.DataType)
			{
				// 2100 days equals 300 weeks of seven days, matching MAX_WEEK_MONTH_RECORD_COUNT.
				return new DateSpan(lastDate, new TimeSpan(2100, 0, 0, 0));
			}

			if (dataType.DataType == StockDataType.Month.DataType)
			{
				return new DateSpan(lastDate.AddMonths(-MAX_WEEK_MONTH_RECORD_COUNT), lastDate);
			}

			// Any data type other than day, week or month throws ArgumentException.
			throw new ArgumentException("データ種別が正しくありません。", nameof(dataType));
		}

		public static DateSpan CalcDateSpan(DateSpan span, StockDataType dataType)
		{
			if (dataType.DataType == StockDataType.Day.DataType)
			{
				// Daily data keeps the span's end and moves its start DEFAULT_REQUIRED_YEAR (3)
				// years earlier; other types use only span.End.
				return new DateSpan(span.Start.AddYears(-DEFAULT_REQUIRED_YEAR), span.End);
			}

			return CalcDateSpan(span.End, dataType);
		}

	}
}
