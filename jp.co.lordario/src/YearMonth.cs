using System;

namespace jp.co.lordario
{
	/// <summary>
	///年月を表します。
	/// </summary>
	public struct YearMonth
	{
		int _year;
		int _month;
		int _closeDay;
		// True when no close day was given and the month end was taken; the period is then the calendar month.
		bool _monthEnd;

		/// <summary>指定された日付の年と月を指定された日で初期化します。</summary>
		/// <param name="date">年月を含む日付。</param>
		/// <remarks>締め日はその月の月末を指定したものとみなします。月内に存在しない日付については<see cref="ArgumentOutOfRangeException" />が発生します。</remarks>
		public YearMonth(DateTime date) : this(date, DateTime.DaysInMonth(date.Year, date.Month)){ _monthEnd = true; }

		/// <summary>指定された年、月、日で初期化します。</summary>
		/// <param name="date">年、月を含む日付。</param>
		/// <param name="closeDay">指定された月内の存在する日付</param>
		public YearMonth(DateTime date, int closeDay)
		{
			// Zero passes this check, so the accepted range is 0 to the number of days in the
			// month.
			if(closeDay < 0 || closeDay > DateTime.DaysInMonth(date.Year, date.Month))
				throw new ArgumentOutOfRangeException("closeDay", closeDay, "締め日は指定された月内の日数のいずれかである必要があります。");

			_year = date.Year;
			_month = date.Month;
			_closeDay = closeDay;
			_monthEnd = false;
		}

		/// <summary>指定された年、月、日で初期化します。</summary>
		/// <param name="year">年</param>
		/// <param name="month">月</param>
		/// <param name="closeDay">指定された月内の存在する日付</param>
		public YearMonth(int year, int month, int closeDay)
		{
			try
			{
				//日付として有効な数字のチェック
				new DateTime(year, month, closeDay);

				_year = year;
				_month = month;
				_closeDay = closeDay;
				_monthEnd = false;
			}
			catch(Exception ex)
			{
				// Any invalid combination, including a close day of 0, is reported as one
				// ArgumentException wrapping the DateTime error.
				throw new ArgumentException("指定された値は日付情報として正しくありません。", "year, month, closeDay", ex);
			}
		}

		/// <summary>指定された年と月で初期化します。</summary>
		/// <param name="year">年</param>
		/// <param name="month">月</param>
		public YearMonth(int year, int month) : this(year, month, 1)
		{
			//本来のコンストラクタを上書きして、
			//CloseDayだけ月末を設定したものを使う
			_closeDay = DateTime.DaysInMonth(year, month);
			_monthEnd = true;
		}

		/// <summary>月と年(MMYY形式)を表す文字列を指定して初期化します</summary>
		/// <param name="MMYY">月と年(下２桁)を表す文字列。MMYYまたはMM/YYの形で指定します。締め日は月末と見なされます。</param>
		public YearMonth(string MMYY)
		{
			if(MMYY == null)
				throw new ArgumentNullException("MMYY");

			if(MMYY.Length == 0)
				throw new ArgumentException("param is empty", "MMYY");

			int slash = MMYY.IndexOf('/');
			if(slash < 0)
			{
				// Without a slash the first four characters are read as MMYY; "1108" gives
				// November 2008.
				_month = int.Parse(MMYY.Substring(0, 2));
				_year = 2000 + int.Parse(MMYY.Substring(2, 2));
			}
			else
			{
				_month = int.Parse(MMYY.Substring(0, 2));
				// With a slash the two digits after it are the year; "11/08" also gives November
				// 2008.
				_year = 2000 + int.Parse(MMYY.Substring(slash + 1, 2));
			}

			// This runs before Verify, so a month outside 1 to 12 throws here from DaysInMonth
			// rather than from Verify.
			_closeDay = DateTime.DaysInMonth(_year, _month);
			_monthEnd = true;
			Verify();
		}

		/// <summary>月と年(MMYY形式)を表す文字列を指定して初期化します</summary>
		/// <param name="MMYY">月と年(下２桁)を表す文字列。MMYYまたはMM/YYの形で指定します。</param>
		/// <param name="closeDay">指定された月内で締め日となる日付</param>
		public YearMonth(string MMYY, int closeDay) : this(MMYY)
		{
			// this._closeDay still holds the month length set by the chained constructor, so it
			// serves as the upper bound.
			if(closeDay < 0 || closeDay > this._closeDay)
				throw new ArgumentOutOfRangeException("closeDay", closeDay, "締め日は指定された月内の日数のいずれかである必要があります。");
			_closeDay = closeDay;
			_monthEnd = false;
		}

		private void Verify()
		{
			if(Year < 2000 || Year > 2100)
				throw new ArgumentOutOfRangeException("MMYY", this.Year, "year msut be between 2000 and 2100");
			if(Month < 1 || Month > 12)
				throw new ArgumentOutOfRangeException("MMYY", Month, "month must be 1-12");
		}

		/// <summary>指定された年月度の範囲を取得します。</summary>
		/// <returns>指定された月のの開始日～終了日を格納したDateSpanを返す</returns>
		/// <remarks>有効な日付は1900/1/1～2999/12/31</remarks>
		public DateSpan GetDateSpan()
		{
			// 末日
			DateTime d2 = new DateTime(Year, Month, CloseDay, 23, 59, 59, 999);
			// 初日
			DateTime d1;
			{
				// The period starts the day after the same close day one month earlier. Close day
				// 20 of 2008/11 gives 2008/10/21 to 2008/11/20 23:59:59.999. AddMonths clamps to
				// the month end, so close day 31 of March 2008 starts on March 1. A month-end close
				// taken by a constructor without a close day covers the calendar month.
				DateTime tmp = _monthEnd
					? new DateTime(Year, Month, 1).AddDays(-1.0)
					: d2.AddMonths(-1);
				d1 = tmp.AddDays(1.0).Date;
			}
			return new DateSpan(d1, d2);
		}

		/// <summary>年を取得します</summary>
		public int Year
		{
			get {return _year;}
		}

		/// <summary>月を取得します</summary>
		public int Month
		{
			get {return _month;}
		}

		/// <summary>締め日を取得します</summary>
		public int CloseDay
		{
			get {return _closeDay;}
		}
	}
}
