/*
 * Holds an inclusive range from a start to an end, keeping each one's time of day but counting
 * days by calendar date. Instances come from either constructor or from Parse, which splits text
 * at its first hyphen and builds the range through the checking constructor. Days sets both the
 * ToString text and the size of the array that GetDateArray fills.
 */
using System;

namespace jp.co.lordario
{
	/// <summary>
	/// ある期間を表し、日付の比較や期間中の日の取得などの機能を提供します
	/// </summary>
	[Serializable]
	public struct DateSpan
	{
		DateTime _start;
		DateTime _end;

		/// <summary><see cref="DateSpan"/>クラスの新しいインスタンスを指定された開始日と終了日で初期化します。</summary>
		/// <param name="start">期間の開始日。</param>
		/// <param name="end">期間の終了日。</param>
		public DateSpan(DateTime start, DateTime end)
		{
			// Only the date parts are compared, so a start later in the day than an end on the
			// same date is accepted.
			if(start.Date > end.Date)
				throw new ArgumentOutOfRangeException("end", end.Date, "終了日は開始日以上でなければなりません。");
			_start = start;
			_end = end;
		}

		/// <summary><see cref="DateSpan" />クラスの新しいインスタンスを指定された終了日と期間で初期化します。</summary>
		/// <param name="lastDate">期間の終了日。</param>
		/// <param name="span">期間の長さ。</param>
		public DateSpan(DateTime lastDate, TimeSpan span)
		{
			// The start is lastDate minus span, time of day included. For example, 2008/11/30
			// 12:00 with a two-day span gives 2008/11/28 12:00.
			_start = lastDate.Add(-span);
			_end = lastDate;
		}

		/// <summary>期間中の日を格納した配列を返します。</summary>
		/// <returns>開始日から終了日までのDateTime配列。開始日と終了日は不正な日付を含みません。</returns>
		public DateTime[] GetDateArray()
		{
			// The array is sized by Days. This matches the loop, which steps one calendar day at a
			// time from Start until it passes End's date.
			System.DateTime[] days = new System.DateTime[this.Days];

			DateTime current = this.Start;
			int index = 0;
			while(current.Date <= this.End.Date)
			{
				days[index] = current;
				++index;
				// Each element is Start plus index days, so every entry keeps Start's time of day.
				current = Start.AddDays(index);
			}
			return days;
		}

		/// <summary>日付範囲を文字列形式で返します。</summary>
		/// <returns>日付範囲を表す文字列(StartTime～EndTime、Days=日数)</returns>
		public override string ToString()
		{
			return string.Format("{0:yyyy/MM/dd} ～ {1:yyyy/MM/dd} Days={2}", Start, End, Days);
		}

		/// <summary>期間の日数を取得します。</summary>
		/// <value>期間が含む日数。1日の場合は1を返します。</value>
		public int Days
		{
			// 2008/11/1 to 2008/11/30 gives 29 + 1 = 30.
			get {return (_end.Date - _start.Date).Days + 1;} // 1日の場合0が返るので+1
		}

		/// <summary>開始日を取得します。</summary>
		public DateTime Start
		{
			get {return _start;}
		}

		/// <summary>終了日を取得します。</summary>
		public DateTime End
		{
			get {return _end;}
		}

		/// <summary>期間を表す<see cref="TimeSpan" />を取得します。</summary>
		public TimeSpan TimeSpan
		{
			// Unlike Days, this includes time of day. A range whose start equals its end gives a
			// zero TimeSpan while Days is 1.
			get {return _end - _start;}
		}

		/// <summary>指定された文字列から<see cref="DateSpan" />型のインスタンスを生成します。</summary>
		/// <param name="s">DateSpanを表す文字列(DateTimeでパース可能なもの)</param>
		/// <returns>指定された文字列が表すDateSpanを格納したDateSpanインスタンスを初期化します。</returns>
		/// <remarks><paramref name="s">は日付文字で指定します。開始日と終了日が異なる場合は"文字列1-文字列2"の書式で指定してください。</remarks>
		/// <example>
		/// [C#]
		/// <code>
		/// DateSpan d = DateSpan.Parse("2008/11/1-2008/11/30");
		/// </code>
		/// </example>
		public static DateSpan Parse(string s)
		{
			if(s == null || s.Trim().Length == 0)
				throw new ArgumentException("param requires valid date or dateSpan text", "s");

			// The dates themselves must not use hyphens, because the first hyphen is taken as the
			// range divider.
			int index = s.IndexOf('-');
			try
			{
				if(index < 0)
				{
					//開始日のみの場合は終了日も開始日と一緒
					DateTime start = DateTime.Parse(s);
					return new DateSpan(start, start);
				}

				System.DateTime from = DateTime.Parse(s.Substring(0, index));
				System.DateTime to = DateTime.Parse(s.Substring(index + 1, s.Length - (index + 1)));
				return new DateSpan(from, to);
			}
			catch(Exception ex)
			{
				throw new FormatException(s + "は正しいDateSpanを表す文字列ではありません。", ex);
			}
		}
	}
}
